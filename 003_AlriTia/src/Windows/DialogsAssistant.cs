/*
 * Builds and shows the selection, creation and management windows of the WinForms UI: tag and
 * workspace pickers, share-with pickers, filter pickers, workspace creation, member management,
 * and several single-instance windows. Most pickers follow one path: a private builder creates a
 * SmartDataItemsSelection control, loads it from the Tagging assistant and wires its create and
 * manage actions; a public opener wraps it with PutOnBackground and GetWindow and shows it owned
 * by a raw handle through DialogParent. Float-style windows share one static slot, lastFloatOpen:
 * each opener first closes the previous float through CloseLastFloatOpen and then stores its own
 * window there. Most instance methods return early once Dispose has begun. Controls copy the
 * UIFacade at build time, so SetUIFacade has to run before anything is built.
 */
namespace AlriTia.Windows {
    using QuariVia.Data;
    using QuariVia.Extentions;
    using AlriTia.Auxilliary;
    using AlriTia.Controls;
    using AlriTia.Controls.Complex;
    using AlriTia.Controls.Tagging;
    using AlriTia.Controls.Wall.Controls.WallNewItem;
    using AlriTia.Extra;
    using static AlriTia.Extra.More;
    using static AlriTia.Extra.More.Generics;
    using AlriTia.Proxies;
    using AlriTia.SimpleControls;
    using AlriTia.Windows.Abstracts;
    using AlriTia.Windows.Documents;
    using AlriTia.Windows.GettingStarted;
    using AlriTia.Windows.Manage;
    using AlriTia.Windows.Tagging;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Errors = Diagnostic.Errors;

    /// <summary>
    /// Holds the UIFacade handed in through SetUIFacade and two dispose flags that guarded methods
    /// test first. The lastFloatOpen slot is static, so it is shared by every instance. Methods
    /// marked NoNeedForUIFacade are static or never read UIFacade, so they also work before
    /// SetUIFacade.
    /// </summary>
    public class DialogsAssistant : IDisposable {
        public UIFacade UIFacade { get; private set; }

        private bool disposing;
        private bool disposed;

        /// <summary>
        /// Call this before any method that builds a control or opens a manage dialog. Each
        /// SmartDataItemsSelection receives this.UIFacade at build time, so a later call does not
        /// reach controls that already exist.
        /// </summary>
        public void SetUIFacade(UIFacade facade) {
            UIFacade = facade;
        }

		#region Smart Selection Dialogs

		/// <summary>
		/// Height used for every float and resizable picker window and as its minimum height. The
		/// width is always raised to at least 230, or 250 for the filter float.
		/// </summary>
		internal const int SmartTagSelectionControlDefaultHeight = 217;

		#region Tagging Dialogs
		/// <summary>
		/// Opens a dialog which is designated to define tags.
		/// </summary>
		public void OpenTaggingTagsAndWorkspacesWindow(IntPtr parentHandle, Int64 objectID, Int64 itemID, bool showAsDialog)
		{
			// The single-item form fixes the link type at 1 and wraps the pair as objectID mapped
			// to a one-element list of itemID, which is the shape the list overload and
			// CollectElementsJoinOfTags expect.
			Int32 linkType = 1;
			Debug.WriteLine("Tagging dialog for ItemId " + itemID.ToString());
			var elements = new Dictionary<Int64, List<Int64>> { { objectID, new List<Int64> { itemID } } };

			OpenTaggingTagsAndWorkspacesWindow(parentHandle, elements, linkType, showAsDialog);
		}

		/// <summary>
		/// Opens a dialog which is designated to define tags and workspaces for a list of elements of the same kind.
		/// </summary>
		public void OpenTaggingTagsAndWorkspacesWindow(IntPtr parentHandle,
			Dictionary<Int64, List<Int64>> elements,
			int linkType,
			bool showAsDialog) {
			// The dispose guard: once Dispose has set disposing, this opener only logs and
			// returns, so no window is built against a UIFacade that is about to be cleared.
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			try {
				// The initially checked tags are what CollectElementsJoinOfTags returns for these
				// elements and this link type. The same dictionary and link type are captured by
				// the callback below, so the result is written back to exactly the elements it was
				// read from.
				var initialItems = MoreQuameLia.Data.CollectElementsJoinOfTags(elements, linkType);
				// Opens 300 wide, without folders and with no lock condition. Each time the
				// control reports a change, SetElementsTags receives checkedItemsList.Item, which
				// is the whole current checked list and not a difference.
				SelectTagsDialog(parentHandle,
					showAsDialog,
					300,
					initialItems,
					false,
					null,
					(sender, checkedItemsList) => AlriTia.Proxies.SideBarAssistant.SetElementsTags(elements, checkedItemsList.Item, linkType)
					);
			} catch (Exception ex) {
				// Any failure while collecting tags or building the window is reported through
				// Errors.OnError and does not reach the caller.
				Errors.OnError(this, ex);
			}
		}

		public void OpenWorkspacesFilterWindow(IntPtr parentHandle, Int64 objectID, Int64 itemID, bool showAsDialog, EventHandler<EventArgs<List<IData>>> callback) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			var elementsToCheck = new Dictionary<Int64, List<Int64>>();
			// The private overload builds and registers the window. This overload only picks modal
			// or modeless display, and in both cases parentHandle is the owner.
			var dialog = this.OpenWorkspacesFilterWindow(elementsToCheck, callback);
			if (showAsDialog)
				dialog.ShowDialog(new DialogParent(parentHandle));
			else
				dialog.Show(new DialogParent(parentHandle));
		}

		private DialogBase OpenWorkspacesFilterWindow(Dictionary<Int64, List<Int64>> elementsToCheck,
			EventHandler<EventArgs<List<IData>>> callback) {
			var initialItems = MoreQuameLia.Data.CollectElementsJoinOfTags(elementsToCheck);

			// The filter control works over IData, so the tag list is converted element by
			// element. ConvertAll returns a new list, and the result of CollectElementsJoinOfTags
			// is left as it was.
			var dialog = this.GetSmartFilterSelectionControl(initialItems.ConvertAll<IData>((item) => item), callback);
			dialog.Dock = DockStyle.Fill;
			var size = new Size(300, 310);
			var window = GetWindow<DialogBase>(
				PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackground),
				FormStartPosition.CenterScreen,
				size);
			// Every activation pushes focus into the selection control, so keystrokes go to its
			// input and not to the frame.
			window.Activated += (a, b) => { dialog.ForceFocus(); };

			window.Title = "Select Workspaces";
			window.Proxy = dialog;
			// Closes the previously tracked float under the rules of CloseLastFloatOpen and then
			// records this window. The order matters: if lastFloatOpen were assigned first,
			// CloseLastFloatOpen would compare the window with itself and close nothing.
			CloseLastFloatOpen(window);
			lastFloatOpen = window;

			Debug.WriteLine(String.Format("WorkspacesFilterWindow Open."));
			window.Closed +=
				(object a, EventArgs b) => {
					Debug.WriteLine(String.Format("WorkspacesFilterWindow Close."));
				};
			// Unlike the borderless floats, this dialog-style window gets its own taskbar button.
			window.ShowInTaskbar = true;
			return window;
		}

		public void OpenWorkspacesWindow(IntPtr parentHandle, Int64 objectID, Int64 itemID, bool showAsDialog) {
			var elements = new Dictionary<Int64, List<Int64>> { { objectID, new List<Int64> { itemID } } };
			OpenWorkspacesWindow(parentHandle, elements, showAsDialog);
		}


		public void OpenWorkspacesWindow(IntPtr parentHandle,
			Dictionary<Int64, List<Int64>> elements,
			bool showAsDialog) {
			// No link type is passed here. OpenMembersOfWindow is the variant that passes 2 to
			// both the read and the write.
			var initialItems = MoreQuameLia.Data.CollectElementsJoinOfTags(elements);
			bool onlyPublic = true;
			SelectWorkspacesDialog(parentHandle,
				showAsDialog,
				300,
				initialItems,
				(group) => {
					// Lock predicate: a workspace row is locked when IsShared reports that
					// workspace as shared for these elements.
					return QuariVia.Assistants.Tagging.Instance.IsShared(elements, group.ID);
				},
				onlyPublic,
				(sender, checkedItemsList) => {
					// The full checked list from the control replaces the workspaces of the
					// elements on each change notification.
					AlriTia.Proxies.SideBarAssistant.SetToWorkspaces(elements, checkedItemsList.Item);
				});
		}

		public void OpenMembersOfWindow(IntPtr parentHandle, Int64 objectID, Int64 itemID, bool showAsDialog) {
			var elements = new Dictionary<Int64, List<Int64>> { { objectID, new List<Int64> { itemID } } };
			OpenMembersOfWindow(parentHandle, elements, showAsDialog);
		}


		public void OpenMembersOfWindow(IntPtr parentHandle,
			Dictionary<Int64, List<Int64>> elements,
			bool showAsDialog) {
			// Same flow as OpenWorkspacesWindow, but link type 2 is passed both to
			// CollectElementsJoinOfTags and to SetToWorkspaces, so reads and writes use the same
			// link type.
			var initialItems = MoreQuameLia.Data.CollectElementsJoinOfTags(elements, 2);
			bool onlyPublic = true;
			SelectWorkspacesDialog(parentHandle,
				showAsDialog,
				300,
				initialItems,
				(group) => {
					return QuariVia.Assistants.Tagging.Instance.IsShared(elements, group.ID);
				},
				onlyPublic,
				(sender, checkedItemsList) => AlriTia.Proxies.SideBarAssistant.SetToWorkspaces(elements, checkedItemsList.Item, 2)
				);
		}

		[NoNeedForUIFacade]
		public static void CreateTagDialog(IntPtr parentHandle, Point location, List<string> names, EventHandler<CreateDataItemsEventArgs<ITag>> callbackMethod) {
			// Opens the creation window in Tags mode. CreateWorkspaceDialog below reaches the same
			// private method with Workspaces mode.
			CreateTagDialog(parentHandle, location, names, callbackMethod, ManageFacade.TagType.Tags);
		}

		[NoNeedForUIFacade]
		public static void CreateWorkspaceDialog(IntPtr parentHandle, Point location, string name, EventHandler<CreateDataItemEventArgs<ITag>> callbackMethod) {
			// The name becomes a one-element list. The plural CreateDataItemsEventArgs raised by
			// the window is turned into a single-item CreateDataItemEventArgs through
			// CreateDataItemEventArgs<ITag>.Create before the caller's handler runs.
			CreateTagDialog(parentHandle, location, new List<string> { name }, (sender, e) => callbackMethod(sender, CreateDataItemEventArgs<ITag>.Create(e)), ManageFacade.TagType.Workspaces);
		}

		[NoNeedForUIFacade]
		private static void CreateTagDialog(IntPtr parentHandle, Point location, List<string> names, EventHandler<CreateDataItemsEventArgs<ITag>> callbackMethod, ManageFacade.TagType mode) {
			// Places a FlatWindow at the given screen point, preloads a CreateTagsControl with the
			// names and shows it modeless. The window is not recorded in lastFloatOpen, so later
			// floats do not close it.
			var win = new FlatWindow() { Location = location };
			var control = new CreateTagsControl() { CallbackMethod = callbackMethod, Mode = mode };
			control.LoadListToCreate(names.ToArray());
			win.Controls.Add(control);
			win.Show(new DialogParent(parentHandle));
		}

		[NoNeedForUIFacade]
		public static BackgroundPanel PutOnBackground(Control control, UIInfrastructure.Strategies.Background backgroundStyle) {
			// The 1-pixel padding lets the themed background show as a thin frame around the
			// fill-docked child. Most window builders in this class pass their content through
			// here before GetWindow.
			BackgroundPanel backgroundPanel = new BackgroundPanel() { Dock = DockStyle.Fill, Padding = new Padding(1), Background = backgroundStyle };
			backgroundPanel.Controls.Add(control);
			return backgroundPanel;
		}

		[NoNeedForUIFacade]
		public class DialogParent : IWin32Window {
			private readonly IntPtr handle;

			public DialogParent(IntPtr handle) {
				this.handle = handle;
			}

			public IntPtr Handle {
				get {
					return handle;
				}
			}
		}

		#endregion

		#region windows managment

		/// <summary>
		/// The most recently opened float or picker window. It is shared by all instances. Openers
		/// set it right after CloseLastFloatOpen, so only one window is tracked at a time, and
		/// Dispose clears it.
		/// </summary>
		static Form lastFloatOpen = null;
		/// <summary>
		/// Closes the last opened float window, unless it is the current one
		/// or it is held open by its proxy pane.
		/// </summary>
		/// <param name="currentFloat">the window being opened</param>
		[NoNeedForUIFacade]
		public static void CloseLastFloatOpen<T>(T currentFloat) where T : Form, IContainDialogProxyPane {
			try {
				IContainDialogProxyPane proxier = lastFloatOpen as IContainDialogProxyPane;

				// The previous window may close only if it is not a proxy holder, or if its proxy
				// neither holds the window open nor forbids closing on deactivate, and it still
				// exists, is not disposed and is visible. Example: a manage action has set
				// HoldCloseOnDeactivate to true, so letGo is false and the old window stays.
				bool letGo =
					( proxier == null ||
						(proxier.Proxy.HoldCloseOnDeactivate == false && proxier.Proxy.CanParentCloseOnDeactivate == true))
					&&
						(lastFloatOpen != null &&
						!lastFloatOpen.IsDisposed &&
						lastFloatOpen.Visible);

				// Reopening the same window instance never closes it. The comparison uses Equals
				// against the stored form.
				var willClose = letGo && (false == currentFloat.Equals(lastFloatOpen));
				if (willClose)
					lastFloatOpen.Close();
			} catch (Exception exception) {
				// Exceptions during the close are only written to debug output, so a failing close
				// never stops the new window from opening.
				Debug.WriteLine(exception.Message);
				Debug.WriteLine(exception.StackTrace);
			}
		}

		#endregion

		[NoNeedForUIFacade]
		public static void SaveTagsFloatTreeState(NiceTree4 tree) {
			// Stores which tree nodes are open as a configuration string. The tag floats pass
			// UI_TaggingDropDownLastOpenedItems back as the load string, so the next float reopens
			// the same nodes.
			QuariVia.Assistants.Configuration.Instance.UI_TaggingDropDownLastOpenedItems = MoreQuameLia.Data.GenerateWallOpenItemsString(tree);
		}

		public void SelectTagsFloat(IntPtr parentHandle, Point location, int width, QuariVia.Assistants.TaggingScope scope, List<ITag> itemsToCheck, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// Short form: no lock predicate, and the create and manage actions are enabled.
			SelectTagsFloat(parentHandle, location, width, scope, itemsToCheck, null, true, callbackMethod);
		}

		public void SelectTagsFloat(IntPtr parentHandle, Point location, int width, QuariVia.Assistants.TaggingScope scope, List<ITag> itemsToCheck, Predicate<ITag> lockCondition, bool supportManage, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			try {
				// The requested width is only a lower bound. For example, width 180 gives a 230 by
				// 217 window and width 400 gives 400 by 217.
				var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
				// The tree state is loaded from configuration and saved back through
				// SaveTagsFloatTreeState when the control closes.
				var dialog = this.GetSmartTagSelectionControl(scope, itemsToCheck, lockCondition, QuariVia.Assistants.Configuration.Instance.UI_TaggingDropDownLastOpenedItems, true, DialogsAssistant.SaveTagsFloatTreeState, supportManage, callbackMethod);
				dialog.MinimumSize = size;


				var binderPanel = PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder);
				var window = GetWindow<FlatWindow>(binderPanel, location, size);
				window.Activated += (a, b) => { dialog.ForceFocus(); };
				// The window keeps its pane as Proxy, so CloseLastFloatOpen can read the pane's
				// hold and close flags later.
				window.Proxy = dialog;

				// Set on both the control and the window, so the float cannot be shrunk below its
				// opening size.
				window.MinimumSize = size;
				CloseLastFloatOpen(window);
				lastFloatOpen = window;
				window.Show(new DialogParent(parentHandle));
			} catch (Exception ex) {
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
				// Logs and rethrows, so callers of the floats see the failure. The tagging window
				// method above reports its errors and swallows them.
				throw;
			}
		}

		[QuariVia.Extentions.Updated("Robin","3/1/2013", Comment="Removed TaggingScope parameter. Added Parameter supportManage")]
		public void SelectWorkspacesAndFoldersFloat(IntPtr parentHandle, Point location, int width, List<ITag> itemsToCheck, bool includeFolders, Predicate<ITag> lockCondition, bool supportManage, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			try {
				var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
				// With these argument types, this call resolves to the public
				// GetSmartWorkspacesAndFoldersSelectionControl whose third parameter is the lock
				// predicate, and from there to GetBusinessTreeControl.
				var dialog = this.GetSmartWorkspacesAndFoldersSelectionControl(itemsToCheck,  includeFolders, lockCondition, QuariVia.Assistants.Configuration.Instance.UI_TaggingDropDownLastOpenedItems, true, DialogsAssistant.SaveTagsFloatTreeState, supportManage, callbackMethod);
				dialog.MinimumSize = size;


				var binderPanel = PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder);
				var window = GetWindow<FlatWindow>(binderPanel, location, size);
				window.Activated += (a, b) => { dialog.ForceFocus(); };
				window.Proxy = dialog;

				window.MinimumSize = size;
				CloseLastFloatOpen(window);
				lastFloatOpen = window;
				window.Show(new DialogParent(parentHandle));
			} catch(Exception ex) {
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
				throw;
			}
		}

		[Obsolete]
		public void SelectTagsResizableWindow(IntPtr parentHandle, Point location, int width, QuariVia.Assistants.TaggingScope scope, List<ITag> itemsToCheck, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
			// The three-argument builder turns off tree-state load and save and keeps create and
			// manage enabled.
			var dialog = this.GetSmartTagSelectionControl(scope, itemsToCheck, callbackMethod);
			dialog.MinimumSize = size;

			var binderPanel = PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder);
			// Same layout as the flat float, but hosted in a ResizableFloatWindow.
			var window = GetWindow<ResizableFloatWindow>(binderPanel, location, size);
			window.Activated += (a, b) => { dialog.ForceFocus(); };
			window.Proxy = dialog;

			window.MinimumSize = size;
			CloseLastFloatOpen(window);
			lastFloatOpen = window;
			window.Show(new DialogParent(parentHandle));
		}



		/// <summary>
		/// Opens a Dialog with the virtual tree control inorder to select Tags.
		/// all stock tags will appear in the control according to the specified scope
		/// </summary>
		/// <param name="parentHandle">Window handle of the parent, using main window is recommended</param>
		/// <param name="asDialog">Open as Modal</param>
		/// <param name="lockItemsMethod">Optional, lock items initialized as checked.</param>
		/// <param name="callbackMethod">Notification callback, the control dialog itself uses this function to notify changes</param>
		public void SelectTagsDialog(IntPtr parentHandle, bool asDialog, int width, List<ITag> itemsToCheck, bool includeFolders, Predicate<ITag> lockItemsMethod, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			// Builds a business-tree picker with create and manage enabled and no saved tree
			// state.
			var dialog = this.GetSmartTagAndWorkspacesSelectionControl(itemsToCheck, includeFolders, lockItemsMethod, true, callbackMethod);
			dialog.Dock = DockStyle.Fill;
			// The window is at least 200 wide and always 310 high, and it is centred on the
			// screen.
			var size = new Size(Math.Max(200, width), 310);

			var window = GetWindow<DialogBase>(
							PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackground), 
							FormStartPosition.CenterScreen, 
							size);
			window.Activated += (a, b) => { dialog.ForceFocus(); };

			window.Title = "Select Workspaces";
			window.Proxy = dialog;
			CloseLastFloatOpen(window);
			lastFloatOpen = window;

			// The handle text is captured once, so the Closed handler logs the same value after
			// the window has gone.
			var handleString =  parentHandle.ToString();
			Debug.WriteLine(String.Format("Select Tags Dialogs Open. Handle : {0}", handleString));
			window.Closed +=
				(object a, EventArgs b) => {
					Debug.WriteLine(String.Format("Select Tags Dialogs Close. Handle : {0}", handleString));
				};
			window.ShowInTaskbar = true;
			// As a modal it is made TopMost and shown without an owner. As a modeless window it is
			// owned by parentHandle through DialogParent.
			if (asDialog) {
				window.TopMost = true;
				window.ShowDialog();
			} else
				window.Show(new DialogParent(parentHandle));
		}

		private SmartDataItemsSelection<ITag> GetSmartTagSelectionControl(QuariVia.Assistants.TaggingScope scope, List<ITag> itemsToCheck, EventHandler<EventArgs<List<ITag>>> callbackMethod){
			// Short form with no lock predicate and no tree-state load or save, and with create
			// and manage enabled.
			return GetSmartTagSelectionControl(scope,
				itemsToCheck,
				lockItemsCondition: null,
				LoadTreeStateString: null,
				SaveTreeStateOnClose: false,
				SaveTreeStateMethod: null, 
				supportManage: true,
				callbackMethod: callbackMethod);
		}

		private SmartDataItemsSelection<ITag> GetSmartTagSelectionControl(QuariVia.Assistants.TaggingScope scope, List<ITag> itemsToCheck, string LoadTreeStateString, bool SaveTreeStateOnClose, Action<NiceTree4> SaveTreeStateMethod, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// Forwards the tree-state settings and leaves the lock predicate null and create and
			// manage enabled.
			return GetSmartTagSelectionControl(scope,
				itemsToCheck,
				lockItemsCondition: null,
				LoadTreeStateString: LoadTreeStateString,
				SaveTreeStateOnClose: SaveTreeStateOnClose,
				SaveTreeStateMethod: SaveTreeStateMethod,
				supportManage: true,
				callbackMethod: callbackMethod);
		}

		private SmartDataItemsSelection<ITag> GetSmartTagSelectionControl(QuariVia.Assistants.TaggingScope scope,
			List<ITag> itemsToCheck,
			Predicate<ITag> lockItemsCondition,
			string LoadTreeStateString,
			bool SaveTreeStateOnClose,
			Action<NiceTree4> SaveTreeStateMethod,
			bool supportManage,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			

			// SupportsCreateItem follows supportManage and SupportsManageItems stays false, so the
			// manage link depends on the ManageAction wiring below.
			var dialog = new SmartDataItemsSelection<ITag> {
				CallbackMethod = callbackMethod,
				Icon = More.GetImage("toolbar_icon_tag.png"),
				SupportsCreateItem = supportManage,
				SupportsManageItems = false,
				SaveTreeStateMethod = SaveTreeStateMethod,
				SaveTreeStateOnClose = SaveTreeStateOnClose,
				LoadTreeStateString = LoadTreeStateString,
				CreateLinkCaption = "Create Workspace",
				LockItemsCondition = lockItemsCondition
			};
			// The facade is set before the actions are wired because the manage handler reaches
			// dialog.UIFacade.Dialogs.
			dialog.SetUIFacade(this.UIFacade);
			// Back and Delete on the tree hide the selected tags. The handler is attached to
			// TreeKeyUp even though its name says KeyDown.
			dialog.Tree.TreeKeyUp += new KeyEventHandler(SmartTagsSelectionTree_KeyDown);

			// Both the create link and the manage action are wired only when supportManage is
			// true, and the create path is shared with the business-tree pickers.
			if (supportManage) {
				dialog.SetCreateAction((smartSelectionControl) => this.BusinessTreeCreateAction(smartSelectionControl, dialog));
				dialog.ManageAction +=
					(a, b) => {
						// While the modal manage window is open, the pane is marked held and not
						// closable, which are the flags CloseLastFloatOpen reads. The finally
						// block restores the earlier value whether the manage call succeeds or
						// throws.
						var canParentCloseOnDeactivatePrevValue = dialog.CanParentCloseOnDeactivate;
						dialog.HoldCloseOnDeactivate = true;
						dialog.CanParentCloseOnDeactivate = false;
						try {
							dialog.UIFacade.Dialogs.ManageBusinessTagsAndWorkspaces(asDialog: true, element: null, topMost: true, showInTaskBar: true);
							dialog.CanParentCloseOnDeactivate = true;

							// After management, the tree is reloaded with user-defined tags plus
							// workspaces, whatever scope first filled it, and the items checked
							// before the reload stay checked.
							List<ITag> reloadedItems = new List<ITag>();
							reloadedItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetTags(QuariVia.Assistants.TaggingScope.UserDefined));
							reloadedItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetWorkspaces());
							dialog.LoadAllTagsItems(reloadedItems, dialog.GetCheckedItems(), true, true);
						} catch (Exception ex) {
							Errors.OnError(dialog, ex);
						} finally {
							dialog.HoldCloseOnDeactivate = false;
							dialog.CanParentCloseOnDeactivate = canParentCloseOnDeactivatePrevValue;
						}
					};
			}
			var allItems = new List<ITag>();
			// The first load uses the caller's scope, which can differ from the reload scope used
			// by the manage action.
			allItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetTags(scope));
			dialog.LoadAllTagsItems(allItems, itemsToCheck, true, true);
			return dialog;
		}

		/// <summary>
		/// Opens a float window with the virtual tree control in order to select Tags.
		/// all stock tags will appear in the control including Workspaces.
		/// </summary>
		/// <param name="parentHandle">Window handle of the parent, using main window is recommended</param>
		/// <param name="lockItemCondition">Optional, lock items initialized as checked.</param>
		/// <param name="callbackMethod">Notification callback, the control dialog itself uses this function to notify changes</param> 
		public void SelectTagsAndWorkspacesFloat(IntPtr parentHandle, Point location, int width, List<ITag> itemsToCheck, bool includeFolders, Predicate<ITag> lockItemCondition, bool supportManage, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			try {
				// Same float pattern as SelectTagsFloat: width at least 230, height 217, tree
				// state loaded from and saved to configuration.
				var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
				var dialog = this.GetSmartTagAndWorkspacesSelectionControl(
					itemsToCheck, 
					includeFolders, 
					QuariVia.Assistants.Configuration.Instance.UI_TaggingDropDownLastOpenedItems, 
					true,
					DialogsAssistant.SaveTagsFloatTreeState,
					lockItemCondition,
					supportManage,
					callbackMethod);
				dialog.MinimumSize = size;

				var binderPanel = PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder);
				var window = GetWindow<FlatWindow>(binderPanel, location, size);
				window.Activated += (a, b) => { dialog.ForceFocus(); };
				window.Proxy = dialog;

				window.MinimumSize = size;
				CloseLastFloatOpen(window);
				lastFloatOpen = window;
				window.Show(new DialogParent(parentHandle));
			} catch(Exception ex) {
				Debug.WriteLine(ex.Message);
				Debug.WriteLine(ex.StackTrace);
				throw;
			}
		}
		private SmartDataItemsSelection<ITag> GetSmartTagAndWorkspacesSelectionControl(List<ITag> itemsToCheck,
			bool includeFolders,
			Predicate<ITag> lockItemCondition,
			bool supportManage,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// Picker with no saved tree state. It is used by SelectTagsDialog.
			return GetSmartTagAndWorkspacesSelectionControl(
				itemsToCheck,
				includeFolders,
				loadTreeStateString: null,
				saveTreeStateOnClose: false,
				saveTreeStateMethod: null,
				lockItemCondition: lockItemCondition,
				supportManage: supportManage,
				callbackMethod: callbackMethod);
		}

		private SmartDataItemsSelection<ITag> GetSmartTagAndWorkspacesSelectionControl(List<ITag> itemsToCheck,
			bool includeFolders,
			string loadTreeStateString, bool saveTreeStateOnClose,
			Action<NiceTree4> saveTreeStateMethod,
			Predicate<ITag> lockItemCondition,
			bool supportManage,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// Adds showTodoAndRequest as true and hands on to the nine-argument overload.
			return GetSmartTagAndWorkspacesSelectionControl(
				itemsToCheck,
				includeFolders,
				loadTreeStateString,
				saveTreeStateOnClose,
				true,
				saveTreeStateMethod, 
				lockItemCondition: lockItemCondition,
				supportManage: supportManage,
				callbackMethod: callbackMethod);
		}

		private SmartDataItemsSelection<ITag> GetSmartTagAndWorkspacesSelectionControl(List<ITag> itemsToCheck,
			bool includeFolders,
			string loadTreeStateString, bool saveTreeStateOnClose,
			bool showTodoAndRequest, 
			Action<NiceTree4> saveTreeStateMethod,
			Predicate<ITag> lockItemCondition,
			bool supportManage,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// The three GetSmartTagAndWorkspacesSelectionControl overloads all end in
			// GetBusinessTreeControl.
			return this.GetBusinessTreeControl(
				itemsToCheck,
				includeFolders,
				lockItemCondition,
				loadTreeStateString,
				saveTreeStateOnClose,
				saveTreeStateMethod, 
				supportManage,
				callbackMethod);
		}

		[QuariVia.Extentions.Updated("Robin", "3/1/2013", Comment="Change to GetSmartWorkspacesSelection")]
		private SmartDataItemsSelection<ITag> GetSmartWorkspacesSelectionControl(List<ITag> itemsToCheck,
			string LoadTreeStateString, bool SaveTreeStateOnClose,
			bool showTodoAndRequest,
			Action<NiceTree4> SaveTreeStateMethod,
			Predicate<ITag> lockItemCondition,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// The IDs come from four sources (favorite and recent tags, recent and favorite
			// workspaces) and may repeat. They limit what the partial view shows.
			var favoriteIDs = QuariVia.Assistants.Tagging.Instance.GetFavoriteTagsIDs();

			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetRecentTagsIDs());
			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetRecentWorkspacesIDs());
			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetFavoriteWorkspacesIDs());

			// ShowAllOnStart is the negation of the configuration flag, so the picker opens on the
			// full list unless configuration asks for the favorite and recent view.
			var dialog = new SmartDataItemsSelection<ITag> {
				CallbackMethod = callbackMethod,
				Icon = More.GetImage("toolbar_icon_tag.png"),
				SupportsCreateItem = true,
				SupportsManageItems = false,
				SaveTreeStateMethod = SaveTreeStateMethod,
				SaveTreeStateOnClose = SaveTreeStateOnClose,
				LoadTreeStateString = LoadTreeStateString,
				LockItemsCondition = lockItemCondition,
				CreateLinkCaption = "Create",
				ShowPartString = "Show Followed && Recent",
				VisibleIDsList = favoriteIDs,
				ShowAllOnStart = (!QuariVia.Assistants.Configuration.Instance.TagDialog_ShowOnlyFavoriteAndRecentDefault)
			};
			dialog.SetUIFacade(this.UIFacade);
			dialog.Tree.TreeKeyUp += new KeyEventHandler(SmartTagsSelectionTree_KeyDown);

			dialog.SetCreateAction(
				(smartSelectionControl) => {
					// The create window opens modal over the picker's parent. NewTagItemCreated
					// receives its result, and the input text is cleared after the modal returns.
					dialog.CanParentCloseOnDeactivate = false;
					var createTagDialog = dialog.UIFacade.ManageFacade.CreateTagDialog(
											smartSelectionControl.UserInputText,
											null,
											dialog.NewTagItemCreated);
					createTagDialog.ShowDialog(new DialogsAssistant.DialogParent(smartSelectionControl.Parent.Handle));
					smartSelectionControl.UserInputText = string.Empty;
				});
			dialog.ManageAction +=
				(a, b) =>
				{
					dialog.CanParentCloseOnDeactivate = false;
					dialog.UIFacade.Dialogs.ManageBusinessTagsAndWorkspaces(asDialog: true, element: null, topMost: true, showInTaskBar: true);
					dialog.CanParentCloseOnDeactivate = true;

					List<ITag> reloadedItems = new List<ITag>();
					// showTodoAndRequest picks the scope for both this reload and the first load:
					// UserDefined when true, UserDefinedNoTodoOrRequest when false.
					reloadedItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetTags(showTodoAndRequest ? QuariVia.Assistants.TaggingScope.UserDefined : QuariVia.Assistants.TaggingScope.UserDefinedNoTodoOrRequest));

					var checkedItems = dialog.GetCheckedItems();
					// The checks taken just before the reload are applied to the new item list, so
					// user choices survive the refresh.
					dialog.LoadWorkspacesAndFoldersItems(reloadedItems, checkedItems);
				};

			var allItems = new List<ITag>();
			allItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetTags(showTodoAndRequest ? QuariVia.Assistants.TaggingScope.UserDefined : QuariVia.Assistants.TaggingScope.UserDefinedNoTodoOrRequest));
			dialog.LoadWorkspacesAndFoldersItems(allItems, itemsToCheck);
			return dialog;
		}

		private SmartDataItemsSelection<ITag> GetSmartWorkspacesAndFoldersSelectionControl(List<ITag> itemsToCheck, bool includeFolders,
			string loadTreeStateString, bool saveTreeStateOnClose,
			bool showTodoAndRequest,
			Action<NiceTree4> saveTreeStateMethod,
			Predicate<ITag> lockItemCondition,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// Forwards to GetBusinessTreeControl with create and manage always enabled.
			return this.GetBusinessTreeControl(
				itemsToCheck,
				includeFolders,
				
				lockItemCondition,
				loadTreeStateString,
				saveTreeStateOnClose,
				saveTreeStateMethod,
				true,
				callbackMethod);
		}
		/// <summary>
		/// Gets the smart workspaces and folders selection control.
		/// </summary>
		/// <param name="itemsToCheck">The items to check.</param>
		/// <param name="includeFolders">if set to <c>true</c> [include folders].</param>
		/// <param name="lockItemsCondition">The lock items condition.</param>
		/// <param name="loadTreeStateString">The load tree state string.</param>
		/// <param name="saveTreeStateOnClose">Indicates if the tree should be saved on close, according to the isCheckedItemChanged flag.</param>
		/// <param name="saveTreeStateMethod">The save tree state method.</param>
		/// <param name="supportManage">if set to <c>true</c> [support manage].</param>
		/// <param name="callbackMethod">The callback method.</param>
		public SmartDataItemsSelection<ITag> GetSmartWorkspacesAndFoldersSelectionControl(List<ITag> itemsToCheck, bool includeFolders,
			Predicate<ITag> lockItemsCondition,
			string loadTreeStateString, bool saveTreeStateOnClose,
			Action<NiceTree4> saveTreeStateMethod,
			
			bool supportManage,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// Public entry that forwards unchanged to GetBusinessTreeControl.
			return this.GetBusinessTreeControl(
				itemsToCheck,
				includeFolders,
				lockItemsCondition,
				loadTreeStateString,
				saveTreeStateOnClose,
				saveTreeStateMethod,
				supportManage,
				callbackMethod);
		}

		[QuariVia.Extentions.UpdateNeeded("Robin", "14/1/2013", Comment="Convert Method to new method")]
		public SmartDataItemsSelection<ITag> GetBusinessTreeControl(List<ITag> itemsToCheck, bool includeFolders,
			Predicate<ITag> lockItemsCondition,
			string loadTreeStateString, bool saveTreeStateOnClose,
			Action<NiceTree4> saveTreeStateMethod,
			bool supportManage,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// Builds the business-tree picker. Its data comes from the BusinessTreeCache below and
			// not from a flat item list.
			var dialog = new SmartDataItemsSelection<ITag> {
				CallbackMethod = callbackMethod,
				Icon = More.GetImage("toolbar_icon_tag.png"),
				SupportsCreateItem = supportManage,
				SupportsManageItems = false,
				SaveTreeStateMethod = saveTreeStateMethod,
				SaveTreeStateOnClose = saveTreeStateOnClose,
				LoadTreeStateString = loadTreeStateString,
				CreateLinkCaption = "Create Workspace",
				LockItemsCondition = lockItemsCondition
			};

			dialog.SetUIFacade(this.UIFacade);
			dialog.Tree.TreeKeyUp += new KeyEventHandler(SmartTagsSelectionTree_KeyDown);
			

			List<ITag> allItems = new List<ITag>();
			// The cache is built from every category and every user-defined tag. FoldersIncluded
			// controls whether folders appear.
			allItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetTags(QuariVia.Assistants.TaggingScope.UserDefined));
			var allCategories = QuariVia.Assistants.Tagging.Instance.GetAllCategories();
			var btCache = new BusinessTreeCache(allCategories, allItems, null) {
				FoldersIncluded = includeFolders
			};
			// The checked items, saved tree state, save-on-close flag and lock predicate go into
			// the cache's builders, not into the control.
			btCache.LoadDefaultBuilders(itemsToCheck, loadTreeStateString, saveTreeStateOnClose, lockItemsCondition);
			if (supportManage) {
				// The create and manage actions capture this dialog and this cache, so the manage
				// path can rebuild the same cache in place.
				dialog.SetCreateAction((smartSelectionControl) => this.BusinessTreeCreateAction(smartSelectionControl, dialog));
				dialog.ManageAction +=
					(a, b) => {
						this.BusinessTreeManageAction(dialog, btCache);
					};
			}

			// The control is filled from the cache only after the actions are wired.
			dialog.LoadBusinessTreeWithCache(btCache);
			return dialog;
		}




		[QuariVia.Extentions.Updated("Robin", "14/1/2013")]
		private void BusinessTreeCreateAction(AlriTia.Controls.Complex.SmartSelectionControl smartSelectionControl,
			SmartDataItemsSelection<ITag> dialog) {
			// Saves the pane's close flag and marks it held while the modal create window is open.
			// Both values are put back in finally, including when the window throws.
			var canParentCloseOnDeactivatePrevValue = dialog.CanParentCloseOnDeactivate;
			dialog.CanParentCloseOnDeactivate = false;
			try {
				dialog.HoldCloseOnDeactivate = true;
				var createTagDialog = dialog.UIFacade.ManageFacade.CreateTagDialog(
										smartSelectionControl.UserInputText,
										null,
										dialog.NewTagItemCreated);

				// With no ParentForm, no window is shown, but the input is still cleared on the
				// next line.
				if (dialog.ParentForm != null)
					createTagDialog.ShowDialog(new DialogsAssistant.DialogParent(dialog.ParentForm.Handle));
				smartSelectionControl.ClearTextInput();
			} catch (Exception ex) {
				Errors.OnError(smartSelectionControl, ex);
			} finally {
				dialog.HoldCloseOnDeactivate = false;
				dialog.CanParentCloseOnDeactivate = canParentCloseOnDeactivatePrevValue;
			}
		}

		[QuariVia.Extentions.Updated("Robin", "10/2/2013")]
		private void BusinessTreeManageAction(SmartDataItemsSelection<ITag> dialog, BusinessTreeCache btCache) {
			// The same hold pattern as the create action: held and not closable during the modal
			// manage window, then restored in finally.
			var parentWindowCanCloseOnDeactivate = dialog.CanParentCloseOnDeactivate;
			dialog.HoldCloseOnDeactivate = true;
			dialog.CanParentCloseOnDeactivate = false;
			try {
				dialog.UIFacade.Dialogs.ManageBusinessTagsAndWorkspaces(
					asDialog: true, 
					element: null,
					topMost: true,
					showInTaskBar: true);
				dialog.CanParentCloseOnDeactivate = true;

				List<ITag> allItems = new List<ITag>();
				allItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetTags(QuariVia.Assistants.TaggingScope.UserDefined));
				var allCategories = QuariVia.Assistants.Tagging.Instance.GetAllCategories();
				// The checked items are read from the control before the cache is rebuilt, so
				// UpdateBuilders can carry them into the reload.
				var checkedItems = dialog.GetCheckedItems();
				
				

				// The builders are updated before Reload, so the rebuilt tree uses the current
				// checks and not the ones the picker opened with.
				btCache.UpdateBuilders(checkedItems, null);
				btCache.Reload(allCategories, allItems, null);
				
				dialog.LoadBusinessTreeWithCache(btCache);

				// After the reload the first level of the tree is expanded.
				dialog.Tree.ExpandFirstLevel();
				
			} catch (Exception ex) {
				Errors.OnError(dialog, ex);
			} finally {
				dialog.HoldCloseOnDeactivate = false;
				dialog.CanParentCloseOnDeactivate = parentWindowCanCloseOnDeactivate;
			}
		}

		private static void SmartTagsSelectionTree_KeyDown(object sender, KeyEventArgs e) {
			// Only NiceTree senders are handled, and only Back and Delete do anything.
			var tree = sender as NiceTree;
			if (tree == null) return;

			switch (e.KeyCode) {
				case Keys.Back:
				case Keys.Delete:
					{
						// Works on the tree's SelectedItems list in place. The index advances only
						// when an item is kept, because RemoveAt shifts the next item into
						// position i. Example: selection [tag A, folder, tag B] removes A, skips
						// the folder at index 0, then removes B.
						var selected = tree.SelectedItems;
						int i = 0;
						while (i < selected.Count) {
							NiceItem currentNiceItem = selected[i];
							var tag = currentNiceItem.Inst.Tag as ITag;
							if (tag != null) {
								currentNiceItem.Remove();
								tree.Invalidate();
								selected.RemoveAt(i);
								// The tag is hidden in the Tagging store after its node is
								// removed, so it does not come back when the tree reloads.
								QuariVia.Assistants.Tagging.Instance.HideTag(tag.ID);
							} else {
								i++;
							}
						}
					}
					break;
			}
		}

		[UsingUIFacade(true)]
		public void SelectShareWithFloat(IntPtr parentHandle, Point location, int width, List<IShareWith> itemsToCheck,
				Predicate<IShareWith> LockItemsCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			// Share-with float: width at least 230 and height 217, built from workspaces and
			// contacts through GetSmartShareWithSelectionControl.
			var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
			var dialog = this.GetSmartShareWithSelectionControl<QuariVia.Data.IShareWith>(itemsToCheck, LockItemsCondition, callbackMethod);

			dialog.MinimumSize = size;

			var binderPanel = PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder);
			var window = GetWindow<FlatWindow>(binderPanel, location, size);
			window.MinimumSize = size;

			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };

			CloseLastFloatOpen(window);
			lastFloatOpen = window;
			window.Show(new DialogParent(parentHandle));
		}

		[UsingUIFacade(true)]
		public void SelectShareWithResizableWindow(IntPtr parentHandle, Point location, int width, List<IShareWith> itemsToCheck,
			Predicate<IShareWith> LockItemsCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
			var dialog = this.GetSmartShareWithSelectionControl<IShareWith>(itemsToCheck, LockItemsCondition, callbackMethod);

			dialog.MinimumSize = size;

			var binderPanel = PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder);
			// Same as the share-with float, but in a ResizableFloatWindow.
			var window = GetWindow<ResizableFloatWindow>(binderPanel, location, size);
			window.MinimumSize = size;

			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };

			CloseLastFloatOpen(window);
			lastFloatOpen = window;
			window.Show(new DialogParent(parentHandle));
		}

		[UsingUIFacade(true)]
		public void SelectShareWithDialog(IntPtr parentHandle, bool asDialog, int width, List<IShareWith> itemsToCheck,
			Predicate<IShareWith> LockItemsCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			var dialog = this.GetSmartShareWithSelectionControl<IShareWith>(itemsToCheck, LockItemsCondition, callbackMethod);
			dialog.Dock = DockStyle.Fill;

			// Centred window at least 200 wide and 310 high, titled like the tag picker.
			var window = GetWindow<DialogBase>(
								PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackground),
								FormStartPosition.CenterScreen,
								new Size(Math.Max(200, width), 310));
			window.Title = "Select Workspaces";
			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };

			CloseLastFloatOpen(window);
			lastFloatOpen = window;

			if (asDialog)
				window.ShowDialog(new DialogParent(parentHandle));
			else
				window.Show(new DialogParent(parentHandle));
		}

		#region WorkspacesPanel
		#region Shared With Dialog
		[UsingUIFacade(true)]
		[Obsolete]
		private SmartDataItemsSelection<T> GetSmartShareWithSelectionControl<T>(List<T> itemsToCheck, Predicate<T> LockItemsCheckedCondition, EventHandler<EventArgs<List<T>>> callbackMethod)
			where T : class, IData {
			// Both create and manage are enabled, and the lock predicate decides which checked
			// rows are fixed.
			var dialog = new SmartDataItemsSelection<T> {
				CallbackMethod = callbackMethod,
				Icon = More.GetImage("toolbar_icon_shar.png"),
				SupportsCreateItem = true,
				SupportsManageItems = true,
				LockItemsCondition = LockItemsCheckedCondition
			};

			dialog.SetUIFacade(this.UIFacade);
			dialog.SetCreateAction(
				(smartSelectionControl) => {
					dialog.CanParentCloseOnDeactivate = false;
					// Creation opens a modal workspace window seeded with the typed text and the
					// currently checked non-null items as contacts.
					dialog.UIFacade.Dialogs.CreateWorkspaceDialog(smartSelectionControl.Parent.Handle, asDialog: true, name: smartSelectionControl.UserInputText,
						contacts: smartSelectionControl.GetCheckedItems<IShareWith>().FindAll(item => (item != null)),
						callbackMethod: (sender, e) => dialog.NewTagItemCreated(sender, new CreateDataItemEventArgs<T> { CreatedItem = (T)(e.CreatedItem as object), DialogResult = e.DialogResult }));
				});
			dialog.ManageAction +=
				(a, b) => {
					// The manage window opens modal. Workspaces and contacts are then reloaded and
					// the current checks are kept.
					dialog.CanParentCloseOnDeactivate = false;
					dialog.UIFacade.Dialogs.ManageWorkspacesAndContacts(true);
					dialog.CanParentCloseOnDeactivate = true;

					List<T> reloadedItems = new List<T>();
					reloadedItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetWorkspaces().ConvertAll<T>(obj => (obj as T)));
					reloadedItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetAllContacts().ConvertAll<T>(obj => (obj as T)));
					var checkedItems = dialog.GetCheckedItems();
					dialog.LoadAllTagsItems(reloadedItems, checkedItems, true, true);
				};

			var allItems = new List<T>();
			// Workspaces are added first, then contacts, each converted to T with as.
			allItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetWorkspaces().ConvertAll<T>(ws => ws as T));
			allItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetAllContacts().ConvertAll<T>(contact => contact as T));
			dialog.LoadAllTagsItems(allItems, itemsToCheck, true, true);
			return dialog;
		}
		#endregion

		#region AdvansedTagSelection
		public void SelectWorkspacesDialog(IntPtr parentHandle, bool asDialog, int width, List<ITag> itemsToCheck, Predicate<ITag> LockItemsCondition, bool onlyPublic, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			// Passes onlyPublic on to GetSmartWorkspacesSelectionControl.
			var dialog = GetSmartWorkspacesSelectionControl(itemsToCheck, LockItemsCondition, onlyPublic, callbackMethod);
			dialog.Dock = DockStyle.Fill;

			var window = GetWindow<DialogBase>(
				PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackground), 
				FormStartPosition.CenterScreen,
				new Size(Math.Max(200, width), 310));
			// The title differs from the other pickers, though the control is the same business
			// tree.
			window.Title = "Select Shared Workspaces";
			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };
			CloseLastFloatOpen(window);
			lastFloatOpen = window;

			if (asDialog)
				window.ShowDialog(new DialogParent(parentHandle));
			else
				window.Show(new DialogParent(parentHandle));
		}

		/// <summary>
		/// Gets the smart workspaces selection control. 
		/// All the controls that support this method are based on businessTree and support filtering and searching.
		/// </summary>
		/// <param name="itemsToCheck">The items to check.</param>
		/// <param name="LockItemsCheckedCondition">The lock items checked condition.</param>
		/// <param name="callbackMethod">The callback method.</param>
		/// <returns></returns>
		private SmartDataItemsSelection<ITag> GetSmartWorkspacesSelectionControl(List<ITag> itemsToCheck, Predicate<ITag> LockItemsCheckedCondition, bool onlyPublic, EventHandler<EventArgs<List<ITag>>> callbackMethod) {
			// Fixed settings: no folders, no tree-state load or save, create and manage enabled.
			return this.GetBusinessTreeControl(itemsToCheck, false, LockItemsCheckedCondition, null, false, null, true, callbackMethod);
		}
		/// <summary>
		/// Generates a NiceTree Control with ToolStrit buttons inorder to select desierd legacy elements and their sub-labels(not nessasery)
		/// </summary>
		/// <typeparam name="T">force caller to notify interfance of type</typeparam>
		/// <param name="parentHandle">Window handle of the parent, using main window is recommended</param>
		/// <param name="location">Over all control location </param>
		/// <param name="width">The desired width of the control</param>
		/// <param name="itemsToCheck">List of items that needs to be marked as checked</param>
		/// <param name="LockItemsCondition"></param>
		/// <param name="callbackMethod">Notification callback, the control dialog itself uses this function to notify changes</param>
		/// <param name="elementsList">optional elements to display as checkable-items.</param>
		/// <param name="multiSelect">Allowes checking multiple checkbox elements</param>
		/// <param name="haveCategories">optional to treat elements as category elements</param>
		/// <param name="showCheckboxes">Toogle checkable icon </param>
		[Obsolete]
		public void SelectElementsFloat<T>(IntPtr parentHandle, Point location, int width,
			List<T> itemsToCheck, Predicate<T> LockItemsCondition, EventHandler<EventArgs<List<T>>> callbackMethod, List<T> elementsList, bool multiSelect, bool haveCategories, bool showCheckboxes)
			where T : class, IData {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
			// Generic list picker: the caller supplies elementsList, and the multi-select,
			// category and checkbox options are passed through.
			var dialog = this.GetSmartDataItemsSelectionControl<T>(itemsToCheck, LockItemsCondition, callbackMethod, elementsList, multiSelect, haveCategories, showCheckboxes);
			dialog.MinimumSize = size;

			var window = GetWindow<FlatWindow>(PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder), location, size);
			window.MinimumSize = size;
			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };
			CloseLastFloatOpen(window);
			lastFloatOpen = window;
			window.Show(new DialogParent(parentHandle));
		}
		[Obsolete]
		private SmartDataItemsSelection<T> GetSmartDataItemsSelectionControl<T>(List<T> itemsToCheck, Predicate<T> LockItemsCheckedCondition, EventHandler<EventArgs<List<T>>> callbackMethod, List<T> items, bool multiSelect, bool haveCategories, bool showCheckboxes)
			where T : class, IData {
			// No create or manage, and the execute button is hidden. The control only reports
			// checks through the callback.
			var dialog = new SmartDataItemsSelection<T> {
				CallbackMethod = callbackMethod,
				SupportsCreateItem = false,
				SupportsManageItems = false,
				LockItemsCondition = LockItemsCheckedCondition,
				MultiSelect = multiSelect,
				ExecuteButtonVisible = false
			};
			dialog.SetUIFacade(this.UIFacade);
			// haveCategories and showCheckboxes go straight to LoadAllTagsItems.
			dialog.LoadAllTagsItems(items, itemsToCheck, haveCategories, showCheckboxes);
			return dialog;
		}
		#endregion
		#region ShareWith old code

		public void SelectWorkspacesAndContactsFloat(IntPtr parentHandle, Point location, int width,
			List<IShareWith> itemsToCheck, Predicate<IShareWith> LockItemsCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			// No itemsToLoad, so the picker loads public workspaces and all contacts.
			SelectWorkspacesAndContactsFloat(parentHandle, location, width, itemsToCheck, null, LockItemsCondition, callbackMethod);
		}


		public void SelectWorkspacesAndContactsFloat(IntPtr parentHandle, Point location, int width,
			List<IShareWith> itemsToCheck, List<IShareWith> itemsToLoad, Predicate<IShareWith> LockItemsCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			// No initial input string.
			SelectWorkspacesAndContactsFloat(parentHandle, location, width, itemsToCheck, itemsToLoad, LockItemsCondition, null, callbackMethod);
		}
		public void SelectWorkspacesAndContactsFloat(IntPtr parentHandle, Point location, int width,
			List<IShareWith> itemsToCheck, List<IShareWith> itemsToLoad, Predicate<IShareWith> LockItemsCondition, string initialString, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
			var dialog = this.GetSmartWorkspacesAndContactsSelectionControl(itemsToCheck, itemsToLoad, LockItemsCondition, callbackMethod);
			dialog.MinimumSize = size;

			var window = GetWindow<FlatWindow>(PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder), location, size);
			window.MinimumSize = size;
			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };
			CloseLastFloatOpen(window);
			lastFloatOpen = window;

			// The initial input is set after the window is built and before it is shown, so the
			// control opens with the text already in place.
			dialog.SetInitialString(initialString);

			window.Show(new DialogParent(parentHandle));
		}


		public void SelectWorkspacesAndContactsResizableWindow(IntPtr parentHandle, Point location, int width,
			List<IShareWith> itemsToCheck, Predicate<IShareWith> LockItemsCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
			// This form has no itemsToLoad, so the default workspace and contact set is loaded.
			var dialog = this.GetSmartWorkspacesAndContactsSelectionControl(itemsToCheck, LockItemsCondition, callbackMethod);
			dialog.MinimumSize = size;

			var window = GetWindow<ResizableFloatWindow>(PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder), location, size);
			window.MinimumSize = size;
			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };
			CloseLastFloatOpen(window);
			lastFloatOpen = window;
			window.Show(new DialogParent(parentHandle));
		}
		public void SelectWorkspacesAndContactsDialog(IntPtr parentHandle, bool asDialog, int width, List<IShareWith> itemsToCheck, Predicate<IShareWith> LockItemsCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			var dialog = this.GetSmartWorkspacesAndContactsSelectionControl(itemsToCheck, LockItemsCondition, callbackMethod);
			dialog.Dock = DockStyle.Fill;

			// Centred window at least 200 wide and 310 high.
			var window = GetWindow<DialogBase>(PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackground), FormStartPosition.CenterScreen, new Size(Math.Max(200, width), 310));
			window.Title = "Select Workspaces";
			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };
			CloseLastFloatOpen(window);
			lastFloatOpen = window;

			if (asDialog)
				window.ShowDialog(new DialogParent(parentHandle));
			else
				window.Show(new DialogParent(parentHandle));
		}

		/// <summary>
		/// Gets the smart workspaces and contacts selection control.
		/// </summary>
		/// <param name="itemsToCheck">The items to check.</param>
		/// <param name="LockItemsCheckedCondition">The lock items checked condition.</param>
		/// <param name="callbackMethod">The callback method.</param>
		/// <returns></returns>
		private SmartDataItemsSelection<IShareWith> GetSmartWorkspacesAndContactsSelectionControl(List<IShareWith> itemsToCheck, Predicate<IShareWith> LockItemsCheckedCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			// A null itemsToLoad selects the default set: public workspaces and all contacts.
			return GetSmartWorkspacesAndContactsSelectionControl(itemsToCheck, null, LockItemsCheckedCondition, callbackMethod);
		}

		internal SmartDataItemsSelection<IShareWith> GetSmartWorkspacesAndContactsSelectionControl(List<IShareWith> itemsToCheck, List<IShareWith> itemsToLoad, Predicate<IShareWith> LockItemsCheckedCondition, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {
			// The visible IDs for the partial view combine recent and favorite workspaces and
			// contacts and may repeat.
			var favoriteIDs = QuariVia.Assistants.Tagging.Instance.GetRecentWorkspacesIDs();

			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetRecentContactsIDs());
			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetFavoriteWorkspacesIDs());
			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetFavoriteContactsIDs());

			// ShowAllOnStart follows ShareDialog_ShowOnlyFavoriteAndRecentDefault inverted, which
			// is a different flag from the tag pickers' flag.
			var dialog = new SmartDataItemsSelection<IShareWith> {
				CallbackMethod = callbackMethod,
				Icon = More.GetImage("toolbar_icon_shar.png"),
				SupportsCreateItem = true,
				SupportsManageItems = true,
				LockItemsCondition = LockItemsCheckedCondition,
				ShowPartString = "Show followed and recent Workspaces and Contacts",
				VisibleIDsList = favoriteIDs,
				ShowAllOnStart = (!QuariVia.Assistants.Configuration.Instance.ShareDialog_ShowOnlyFavoriteAndRecentDefault)
			};
			dialog.SetUIFacade(this.UIFacade);
			dialog.SetCreateAction(
				(smartSelectionControl) => {
					char[] seperator = new char[] { ',', ';' };
					dialog.CanParentCloseOnDeactivate = false;
					var emails = smartSelectionControl.UserInputText.Split(seperator);
					// CloseRequested is held false for the whole loop and set back to the caller's
					// value at the end, so each created item is added with the flag cleared.
					var closeRequested = dialog.CloseRequested;
					dialog.CloseRequested = false;
					foreach (var email in emails) {
						if (TextTransformer.IsInputValidEmail(email)) {
							// A piece accepted by IsInputValidEmail becomes a person, which is
							// added to the tree as a single created item.
							var shareWith = QuariVia.Assistants.General.Instance.CreatePerson(email);
							var createdArgs = new CreateDataItemsEventArgs<IShareWith> { CreatedItems = new List<IShareWith> { shareWith } };
							dialog.NewTagItemCreated(null, CreateDataItemEventArgs<IShareWith>.Create(createdArgs));
						} else {
							// A piece that is not an email opens a modal workspace window named
							// after it. The members are the currently checked non-null items, read
							// again for each piece.
							var withSelected = smartSelectionControl.GetCheckedItems<IShareWith>();
							withSelected = withSelected.FindAll(item => (item != null));
							dialog.UIFacade.Dialogs.CreateWorkspaceDialog(
								smartSelectionControl.Parent.Handle,
								asDialog: true,
								name: email,
								contacts: withSelected,
								callbackMethod: (sender, e) => dialog.NewTagItemCreated(sender, CreateDataItemEventArgs<IShareWith>.Create(e)));
						}
					}
					dialog.CloseRequested = closeRequested;
				});
			dialog.ManageAction +=
				(a, b) => {
					dialog.CanParentCloseOnDeactivate = false;
					dialog.UIFacade.Dialogs.ManageWorkspacesAndContacts(true);
					dialog.CanParentCloseOnDeactivate = true;

					var reloadedItems = new List<IShareWith>(10);
					// The reload follows the same rule as the first load: with itemsToLoad null it
					// takes public workspaces plus all contacts, otherwise exactly itemsToLoad.
					if (itemsToLoad == null) {
						reloadedItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetWorkspaces().FindAll(workspace => workspace.IsPublic == true).ConvertAll<IShareWith>(obj => (obj)));
						reloadedItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetAllContacts().ConvertAll<IShareWith>(obj => (obj)));
					} else {
						reloadedItems.AddRange(itemsToLoad);
					}
					// The builder receives the checks taken just before the reload and the same
					// lock predicate, so locked and checked rows stay as they were.
					dialog.LoadAllTagsItems(
						reloadedItems,
						true,
						new AlriTia.Controls.General.NiceTreeFormats.ShareWithBuilder(
							AlriTia.Controls.General.NiceTreeFormats.ShareWithDefaultFormat.Instance,
							dialog.GetCheckedItems()) {
							LockItemsCondition = LockItemsCheckedCondition
						});
				};

			var allItems = new List<IShareWith>(10);
			if (itemsToLoad == null) {
				allItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetWorkspaces().FindAll(workspace => workspace.IsPublic == true).ConvertAll<IShareWith>(obj => (obj)));
				allItems.AddRange(QuariVia.Assistants.Tagging.Instance.GetAllContacts().ConvertAll<IShareWith>(obj => (obj)));
			} else {
				allItems.AddRange(itemsToLoad);
			}
			// The first load uses the caller's itemsToCheck in a ShareWithBuilder.
			// ShareWithDefaultFormat.Instance sets the row format.
			dialog.LoadAllTagsItems(
				allItems,
				true,
				new AlriTia.Controls.General.NiceTreeFormats.ShareWithBuilder(
					AlriTia.Controls.General.NiceTreeFormats.ShareWithDefaultFormat.Instance,
					itemsToCheck) {
					LockItemsCondition = LockItemsCheckedCondition
				});
			// The create link caption is recomputed on each text change by counting pieces that
			// pass as emails and pieces that do not.
			dialog.UserInputTextChanged += (a, b) => {
				char[] seperator = new char[] { ',', ';' };
				var texts = dialog.UserInputText.Split(seperator);
				int emails = 0;
				int workspaces = 0;
				foreach (var text in texts) {
					if (TextTransformer.IsInputValidEmail(text))
						++emails;
					else
						++workspaces;

				}

				if (emails > 0 && workspaces == 0) {
					dialog.CreateLinkCaption = "Create Contact";
					if (emails > 1) {
						dialog.CreateLinkCaption += "s";
					}
				}
				if (workspaces > 0 && emails == 0) {
					dialog.CreateLinkCaption = "Create Workspace";
					if (workspaces > 1) {
						dialog.CreateLinkCaption += "s";
					}
				}
				if (emails > 0 && workspaces > 0)
					dialog.CreateLinkCaption = "Create Contacts And Workspaces";
			};

			return dialog;
		}
		#endregion
		#endregion

		#region Filter
		internal static void SaveFilterFloatTreeState(NiceTree4 tree) {
			// The filter keeps its own saved tree state in UI_FilterDropDownLastOpenedItems,
			// separate from the tag floats.
			QuariVia.Assistants.Configuration.Instance.UI_FilterDropDownLastOpenedItems = MoreQuameLia.Data.GenerateWallOpenItemsString(tree);
		}

		public void SelectFilterFloat(IntPtr parentHandle, Point location, int width, List<IData> itemsToCheck, EventHandler<EventArgs<List<IData>>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			// The filter float is at least 250 wide, where the other floats use 230.
			var size = new Size(Math.Max(250, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
			var dialog = this.GetSmartFilterSelectionControl(itemsToCheck, QuariVia.Assistants.Configuration.Instance.UI_FilterDropDownLastOpenedItems, true, DialogsAssistant.SaveFilterFloatTreeState, callbackMethod);
			dialog.MinimumSize = size;

			// The window is created 200 high, but the 217 minimum set next raises it, so it shows
			// at the minimum height.
			var window = GetWindow<FlatWindow>(PutOnBackground(dialog, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder), location, new Size(Math.Max(250, width), 200));
			window.MinimumSize = size;
			window.Proxy = dialog;
			window.Activated += (a, b) => { dialog.ForceFocus(); };
			CloseLastFloatOpen(window);
			lastFloatOpen = window;
			window.Show(new DialogParent(parentHandle));
		}

		public SmartDataItemsSelection<IData> GetSmartFilterSelectionControl(List<IData> itemsToCheck, EventHandler<EventArgs<List<IData>>> callbackMethod) {
			// Short form: no saved tree state.
			return GetSmartFilterSelectionControl(itemsToCheck, null, false, null, callbackMethod);
		}

		internal SmartDataItemsSelection<IData> GetSmartFilterSelectionControl(List<IData> itemsToCheck,
			string LoadTreeStateString, bool SaveTreeStateOnClose, Action<NiceTree4> SaveTreeStateMethod,
			EventHandler<EventArgs<List<IData>>> callbackMethod) {
			var favoriteIDs = QuariVia.Assistants.Tagging.Instance.GetFavoriteTagsIDs();

			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetRecentTagsIDs());
			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetRecentWorkspacesIDs());
			favoriteIDs.AddRange(QuariVia.Assistants.Tagging.Instance.GetFavoriteWorkspacesIDs());
			// The list is built from favorite and recent tags and workspaces, and one further
			// fixed ID is appended.
			favoriteIDs.Add(1);

			// Categories can be checked here as filter entries, and creation and management are
			// off.
			var dialog = new SmartDataItemsSelection<IData> {
				CallbackMethod = callbackMethod,
				Icon = More.GetImage("toolbar_icon_filter.png"),
				SupportsCreateItem = false,
				SupportsManageItems = false,
				CategoriesAreSelectable = true,
				SaveTreeStateOnClose = SaveTreeStateOnClose,
				SaveTreeStateMethod = SaveTreeStateMethod,
				LoadTreeStateString = LoadTreeStateString,
				ShowPartString = "Show Favorites && Recent",
				VisibleIDsList = favoriteIDs,
				ShowAllOnStart = (!QuariVia.Assistants.Configuration.Instance.TagDialog_ShowOnlyFavoriteAndRecentDefault)
			};
			dialog.SetUIFacade(this.UIFacade);
			dialog.Tree.TreeKeyUp += new KeyEventHandler(SmartFilterSelectionTree_KeyDown);
			// All workspace-scope tags go in as a single group inside a list of lists, the form
			// this LoadAllTagsItems overload takes.
			var allItemsList = new List<List<IData>> { QuariVia.Assistants.Tagging.Instance.GetTags(QuariVia.Assistants.TaggingScope.AllWorkspaces).ConvertAll<IData>(obj => (obj)) };
			dialog.LoadAllTagsItems(allItemsList, itemsToCheck, true);
			return dialog;
		}

		/// <summary>
		/// Same removal loop as the tag handler, but it acts on ContactClass nodes and hides the
		/// contact through the General assistant.
		/// </summary>
		private static void SmartFilterSelectionTree_KeyDown(object sender, KeyEventArgs e) {
			var tree = sender as NiceTree;
			if (tree == null) return;

			switch (e.KeyCode) {
				case Keys.Back:
				case Keys.Delete:
					{
						var selected = tree.SelectedItems;
						int i = 0;
						while (i < selected.Count) {
							NiceItem currentNiceItem = selected[i];
							var contact = currentNiceItem.Inst.Tag as ContactClass;
							if (contact != null) {
								currentNiceItem.Remove();
								tree.Invalidate();
								selected.RemoveAt(i);
								QuariVia.Assistants.General.Instance.HideContact(contact.ID);
							} else {
								i++;
							}
						}
					}
					break;
			}
		}
		#endregion
		#endregion
		#region Write Window
		public void MakeItAWorkspace(IntPtr parentHandle, Int64 objectID, Int64 itemID, bool showAsDialog) {
			// Overload with the argument order of the other single-item openers. It only reorders
			// the arguments.
			MakeItAWorkspace(parentHandle, showAsDialog, objectID, itemID);
		}

		public void MakeItAWorkspace(IntPtr parentHandle, bool asDialog, Int64 objectID, Int64 itemID) {
			// The workspace name comes from the item's subject with the discussion prefix removed.
			var name = QuariVia.Assistants.General.Instance.GetContentSubject(itemID);
			name = QuariVia.Assistants.General.RemoveDiscussionPrefix(name);
			// No contacts are preloaded. A successful create links the new workspace back to the
			// item.
			this.CreateWorkspaceDialog(
				parentHandle,
				asDialog,
				name,
				null,
				(sender, e) => OnShadowWorkspaceCreated(sender, e, objectID, itemID));
		}

		public void MakeItATopic(IntPtr parentHandle, Int64 objectID, Int64 itemID, bool showAsDialog) {
			MakeItATopic(parentHandle, showAsDialog, objectID, itemID);
		}

		public void MakeItATopic(IntPtr parentHandle, bool asDialog, Int64 objectID, Int64 itemID) {
			var name = QuariVia.Assistants.General.Instance.GetContentSubject(itemID);
			name = QuariVia.Assistants.General.RemoveDiscussionPrefix(name);
			this.CreateWorkspaceTopicDialog(
				parentHandle,
				asDialog,
				name,
				null,
				(sender, e) => OnShadowWorkspaceCreated(sender, e, objectID, itemID));
		}

		private static void OnShadowWorkspaceCreated(object sender, AlriTia.Windows.Tagging.CreateDataItemEventArgs<QuariVia.Data.ITag> e, Int64 objectID, Int64 itemID) {
			// Only an OK result with a created item goes on. Cancel, any other result or a null
			// item leaves everything unchanged.
			if (e.DialogResult != DialogResult.OK)
				return;

			Int64 workspaceID = 0;
			if (e.CreatedItem != null)
				workspaceID = e.CreatedItem.ID;
			else
				return;

			// The item is tagged with the new workspace through the Outlook gateway first, and
			// then the workspace is connected to the item as its shadow workspace.
			QuariVia.Outlook.OutlookRequestsGateway.Instance.FireDoTag(objectID, itemID, workspaceID, 0);
			QuariVia.Assistants.ActionItems.Instance.ConnectShadowWorkspace(workspaceID, objectID, itemID);
		}

		public void CreateWorkspaceDialog(IntPtr parentHandle, bool asDialog, string name, List<IShareWith> contacts, EventHandler<CreateDataItemEventArgs<ITag>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			// A missing callback throws ApplicationException before anything is built, unlike the
			// disposed state, which only returns.
			if (callbackMethod == null) {
				throw new ApplicationException("DialogsAssitant.CreateWorkspaceDialog cannot open dialog without callback method. (callbackMethod == null)");
			}
			// The contacts list goes to LoadContacts as given, and MakeItAWorkspace passes null.
			var dialog = UIFacade.ManageFacade.CreateTagDialog(name, null, callbackMethod);
			dialog.LoadContacts(contacts);
			if (asDialog)
				dialog.ShowDialog(new DialogParent(parentHandle));
			else
				dialog.Show(new DialogParent(parentHandle));
		}

		public void CreateWorkspaceTopicDialog(IntPtr parentHandle, bool asDialog, string name, List<IShareWith> contacts, EventHandler<CreateDataItemEventArgs<ITag>> callbackMethod) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			if (callbackMethod == null) {
				throw new ApplicationException("DialogsAssitant.CreateWorkspaceTopicDialog cannot open dialog without callback method. (callbackMethod == null)");
			}
			// The Topics system category is looked up first, because it is passed both to the
			// create window and to LoadCategory.
			var topic = QuariVia.Assistants.Tagging.Instance.GetCategory((long)QuariVia.Assistants.SystemObjects.Topics);
			var dialog = UIFacade.ManageFacade.CreateTagDialog(name, topic, callbackMethod);
			dialog.LoadContacts(contacts);

			// The title and category are set after creation, so the window opens as a topic
			// creator.
			dialog.Title = "Make it a Topic";
			dialog.LoadCategory(topic, false);

			if (asDialog)
				dialog.ShowDialog(new DialogParent(parentHandle));
			else
				dialog.Show(new DialogParent(parentHandle));
		}
		#endregion
		#region AllaVel explorer
		/// <summary>
		/// Lets GetWindow add content to its generic window types without knowing their layout.
		/// </summary>
		public interface IAddControl {
			void AddControl(Control control);
		}

		/// <summary>
		/// Creates the window type, applies start position and size, and adds the control. Nothing
		/// is shown, so the caller picks Show or ShowDialog.
		/// </summary>
		[NoNeedForUIFacade]
		public static T GetWindow<T>(Control control, FormStartPosition startPosition, Size size)
			where T : Form, IAddControl, IContainDialogProxyPane, new() {
			var window = new T() {
				StartPosition = startPosition,
				Size = size
			};
			window.AddControl(control);
			return window;
		}

		/// <summary>
		/// StartPosition is set to Manual because WinForms only honours Location with a Manual
		/// start position.
		/// </summary>
		[NoNeedForUIFacade]
		public static T GetWindow<T>(Control control, Point location, Size size)
			where T : Form, IAddControl, IContainDialogProxyPane, new() {
			var window = new T() {
				StartPosition = FormStartPosition.Manual,
				Location = location,
				Size = size
			};
			window.AddControl(control);
			return window;
		}

		[NoNeedForUIFacade]
		public static DialogResult SaveAsDialog(string defaultValue, string extention, out string filename) {
			SaveFileDialog saveFileDialog = new SaveFileDialog() {
				OverwritePrompt = true,
				CheckFileExists = false,
				CheckPathExists = true,
				CreatePrompt = false,
				Filter = (String.IsNullOrEmpty(extention) ? "(*.*)All files|*.*" : extention + "|*" + extention),
				FileName = defaultValue
			};
			var dr = saveFileDialog.ShowDialog();
			filename = saveFileDialog.FileName;
			return dr;
		}

		[NoNeedForUIFacade]
		public static void ManageMembersDialog(IntPtr parentHandle, ITag workspace, EventHandler<AlriTia.Extra.More.Generics.EventArgs<List<IShareWith>>> callbackMethod) { ManageMembersDialog(parentHandle, workspace, callbackMethod, true); }

		[NoNeedForUIFacade]
		public static void ManageMembersDialog(IntPtr parentHandle, ITag workspace, EventHandler<AlriTia.Extra.More.Generics.EventArgs<List<IShareWith>>> callbackMethod, bool showAsDialog) {
			// The member list is read from the workspace's contacts and teams, and workspace must
			// not be null.
			List<IShareWith> members = QuariVia.Assistants.Tagging.Instance.GetContactsAndTeamsOf(workspace.ID);
			ManageMembersDialog(parentHandle, members, callbackMethod, showAsDialog);
		}

		[NoNeedForUIFacade]
		public static void ManageMembersDialog(IntPtr parentHandle, List<IShareWith> members, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) { ManageMembersDialog(parentHandle, members, callbackMethod, true); }

		[NoNeedForUIFacade]
		public static void ManageMembersDialog(IntPtr parentHandle, List<IShareWith> members, EventHandler<EventArgs<List<IShareWith>>> callbackMethod, bool showAsDialog) {
			// Failures while building or showing the window are reported through Errors.OnError
			// with the class type as source.
			try {
				var dialog = new ManageMembersDialog() {
					CallbackMethod = callbackMethod,
					StartPosition = FormStartPosition.CenterScreen,
				};
				List<IShareWith> all_contacts = new List<IShareWith>();
				// The candidate list is all contacts, excluding any entry for which
				// UIConfigurationProxy.IsItNotMe returns false.
				all_contacts.AddRange(QuariVia.Assistants.Tagging.Instance.GetAllContacts().ConvertAll<IShareWith>(contact => contact as IShareWith).FindAll(UIConfigurationProxy.IsItNotMe));
				dialog.PopulateAllContactsList(all_contacts);
				dialog.PopulateMembersList(members);

				if (showAsDialog) {
					dialog.ShowDialog(new DialogParent(parentHandle));
				} else {
					dialog.Show(new DialogParent(parentHandle));
				}
			} catch (Exception ex) {
				Errors.OnError(typeof(DialogsAssistant), ex);
			}
		}

		[NoNeedForUIFacade]
		public static ManageMembersDialog GetManageMembersDialog(IntPtr parentHandle, ITag workspace, EventHandler<EventArgs<List<IShareWith>>> callbackMethod) { return GetManageMembersDialog(parentHandle, workspace, callbackMethod, true); }

		[NoNeedForUIFacade]
		public static ManageMembersDialog GetManageMembersDialog(IntPtr parentHandle, ITag workspace, EventHandler<EventArgs<List<IShareWith>>> callbackMethod, bool showAsDialog) {
			// Same member lookup as ManageMembersDialog, but the window is returned without being
			// shown.
			List<IShareWith> members = QuariVia.Assistants.Tagging.Instance.GetContactsAndTeamsOf(workspace.ID);
			return GetManageMembersDialog(parentHandle, members, callbackMethod, showAsDialog);
		}

		public static ManageMembersDialog GetManageMembersDialog(IntPtr parentHandle, List<IShareWith> members, EventHandler<EventArgs<List<IShareWith>>> callbackMethod, bool showAsDialog) {
			// Builds the same window as ManageMembersDialog and returns it unshown, so the caller
			// decides how and where to show it.
			var dialog = new ManageMembersDialog() {
				CallbackMethod = callbackMethod,
				StartPosition = FormStartPosition.CenterScreen,
			};
			List<IShareWith> all_contacts = new List<IShareWith>();
			all_contacts.AddRange(QuariVia.Assistants.Tagging.Instance.GetAllContacts().ConvertAll<IShareWith>(contact => contact as IShareWith).FindAll(UIConfigurationProxy.IsItNotMe));
			dialog.PopulateAllContactsList(all_contacts);
			dialog.PopulateMembersList(members);
			return dialog;
		}

		[Obsolete("Use method ManageBusinessTagsAndWorkspaces instead.")]
		public void ManageTagsAndWorkspaces(bool asDialog = false, QuariVia.Data.IData element = null, bool topMost = false) {
			// Forwards with showInTaskBar true.
			ManageBusinessTagsAndWorkspaces(asDialog, element, topMost, true);
		}

		[QuariVia.Extentions.Updated("Robin", "16/1/2013")]
		public void ManageBusinessTagsAndWorkspaces(bool asDialog = false, QuariVia.Data.IData element = null, bool topMost = false, bool showInTaskBar = true) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			// The gateway is told a manage window is opening for this UIFacade ID before the
			// window is built.
			QuariVia.Outlook.OutlookRequestsGateway.Instance.FireOpenManageWorkspaceDialog(UIFacade.ID);
			var dialog = this.UIFacade.ManageFacade.ManageBusinessTagsAndWorkspaces(element, topMost, showInTaskBar);
			// Both modes use the side bar as owner, so UIFacade.SideBar must already exist.
			if (asDialog)
				dialog.ShowDialog(new DialogParent(UIFacade.SideBar.Handle));
			else
				dialog.Show(new DialogParent(UIFacade.SideBar.Handle));
		}

		public void ManageWorkspacesAndContacts(bool asDialog = false) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}

			// A manage window already open makes this a no-op. The flag is static on ManageFacade,
			// so it covers windows opened from anywhere.
			if (ManageFacade.ManageTagsDialogActive)
				return;
			ManageTagsDialog dialog = this.UIFacade.ManageFacade.ManageWorkspacesAndContacts();
			dialog.StartPosition = FormStartPosition.CenterScreen;
			if (asDialog)
				dialog.ShowDialog(new DialogParent(UIFacade.SideBar.Handle));
			else
				dialog.Show(new DialogParent(UIFacade.SideBar.Handle));
		}


		public void ManageTagsWizard() {
			ManageTagsWizard(false);
		}

		public void ManageTagsWizard(bool asDialog) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			if (ManageFacade.ManageTagsDialogActive)
				return;

			// The five suggestion strategies are given to the simple window, and the same array
			// feeds the composite strategy used by the full window.
			var strategies = new QuariVia.Assistants.Suggestion.ITagSuggestionsStrategy[] {
				new QuariVia.Assistants.Suggestion.Strategies.TagSuggestionsStrategyCompanies(),
				new QuariVia.Assistants.Suggestion.Strategies.TagSuggestionsStrategyTopics(),
				new QuariVia.Assistants.Suggestion.Strategies.TagSuggestionsStrategyRoles(),
				new QuariVia.Assistants.Suggestion.Strategies.TagSuggestionsStrategyWorkspaces(),
				new QuariVia.Assistants.Suggestion.Strategies.TagSuggestionsStrategyTeams(),
			};
			var compositeStrategy = new QuariVia.Assistants.Suggestion.TagSuggestionsCompositeStrategy(strategies);


			var simpleDialog = new ManageTagSuggestionsSimple();
			simpleDialog.LoadTagSuggestions(strategies);
			var dr = simpleDialog.ShowDialog();
			// OK or Cancel from the simple window ends the wizard. Only other results open the
			// full suggested-tags window.
			if (dr == DialogResult.OK || dr == DialogResult.Cancel) {
				return;
			}

			// The full window uses the composite of all strategies in Tags mode and loads its
			// items before it is shown.
			var dialog = new ManageSuggestedTagsDialog();
			dialog.TagSuggestionsStrategy = compositeStrategy;
			dialog.StartPosition = FormStartPosition.CenterScreen;
			dialog.Mode = ManageFacade.TagType.Tags;
			dialog.LoadItems();

			if (asDialog)
				dialog.ShowDialog(new DialogParent(UIFacade.SideBar.Handle));
			else
				dialog.Show(new DialogParent(UIFacade.SideBar.Handle));
		}
		#endregion
		#region Write message windows
		[Obsolete]
		internal void OpenWriteDiscussionWindow(IntPtr parentHandle, IContent item, string subject, string body, List<IShareWith> sharedWith, List<AttachmentControl.AddedAttachment> attachments, List<ITag> tags, FollowUpClass followUp) {
			// No window is opened here. Subject, body, attachment file paths, members, tags and
			// follow-up go straight to Discussions.DetachItem.
			QuariVia.Assistants.Discussions.Instance.DetachItem(
						subject,
						body,
						attachments.ConvertAll<string>(att => att.FilePath),
						sharedWith,
						null,
						tags,
						followUp);
		}
		[Obsolete]
		internal void OpenWriteCommentWindow(BaseContentClass item, List<IShareWith> sharedWith, string body, List<string> attachments) {
			// Forwards the comment straight to Discussions.DetachComment without opening a window.
			QuariVia.Assistants.Discussions.Instance.DetachComment(item, body, attachments, sharedWith);
		}
		#endregion

		#region DialogResultEventArgs
		[NoNeedForUIFacade]
		public class DialogResultEventArgs : System.EventArgs {
			private System.Windows.Forms.DialogResult _DialogResult;

			public System.Windows.Forms.DialogResult DialogResult { get => _DialogResult; set => _DialogResult = value; }
		}
		#endregion
		#region decision Windows
		[NoNeedForUIFacade]
		public static void DecisionDialog(IntPtr parentHandle, QuariVia.Data.BaseContentClass element, string choice) {
			// The window is shown first and then loaded with the element and the choice, so
			// LoadExternal runs against a window that is already on screen.
			var dialog = new AlriTia.Windows.Discussion.WriteDecisionWindow() { StartPosition = FormStartPosition.CenterScreen, Size = new Size(450, 300), MinimumSize = new Size(440, 300) };
			dialog.Show(new DialogParent(parentHandle));
			dialog.LoadExternal(element, choice);
		}
		#endregion

		#region CreateContact
		[NoNeedForUIFacade]
		public static DialogResult CreateContactSimple(IntPtr parentHandle, out bool isNew, out ContactClass contactCreated) {
			// Uses the default title.
			return CreateContactSimple(parentHandle, "Create Contact", out isNew, out contactCreated);
		}

		[NoNeedForUIFacade]
		public static DialogResult CreateContactSimple(IntPtr parentHandle, string title, out bool isNew, out ContactClass contactCreated) {
			CreateSimpleContactControl contactControl = new CreateSimpleContactControl();
			// A 302 by 86 centred window. Mapping AcceptButton and CancelButton to the control's
			// buttons makes Enter and Escape trigger them.
			var window = GetWindow<DialogBase>(contactControl, FormStartPosition.CenterScreen, new Size(302, 86));
			window.Title = title;
			window.AcceptButton = contactControl.exOKButton1;
			window.CancelButton = contactControl.exCancelButton;


			// Modal: the out values are read from the control only after the window closes.
			DialogResult dr = window.ShowDialog(new DialogParent(parentHandle));

			contactCreated = contactControl.ContactCreated;
			isNew = contactControl.IsNew;
			return dr;
		}
		#endregion
		#region Form handling Methods
		[NoNeedForUIFacade]
		internal static Point ScreenOverflowFix(Point pointOnScreen, Size size, ContentAlignment alignment) {
			// Uses the working area of the screen containing the point, so a taskbar or second
			// monitor is taken into account.
			var screen = Screen.FromPoint(pointOnScreen);
			var workingArea = screen.WorkingArea;
			var ret = new Point(pointOnScreen.X, pointOnScreen.Y);
			switch (alignment) {
				case ContentAlignment.TopLeft: {
					// Shifts the point left or up by the amount that would run past the right or
					// bottom edge. Example: working area X 0, width 1920, point X 1800 and width
					// 300 give overflow 180, so X becomes 1620. A point already inside gives
					// overflow 0.
					int overflowX = Math.Max(0, ret.X + size.Width - workingArea.Width - workingArea.X),
						overflowY =  Math.Max(0, ret.Y + size.Height - workingArea.Height - workingArea.Y);
					ret.Offset(overflowX * -1, overflowY * -1);
				}
					break;
				default:
					// Only TopLeft is handled. Any other alignment is reported as
					// NotImplementedException and the point is returned unchanged.
					Errors.OnError(null, new NotImplementedException("DialogsAssistnant: ScreenOverflowFix."));
					break;
			}
			return ret;
		}

		[NoNeedForUIFacade]
		internal static Point CalcPosition(Control control, ContentAlignment alignment) {
			Point clientPoint;
			switch (alignment) {
				case ContentAlignment.TopLeft:
					clientPoint = new Point(0, 0);
					break;
				case ContentAlignment.TopRight:
					clientPoint = new Point(control.Width, 0);
					break;
				case ContentAlignment.TopCenter:
					clientPoint = new Point((int)(control.Width / 2f), 0);
					break;
				case ContentAlignment.MiddleLeft:
					clientPoint = new Point(0, (int)(control.Height / 2f));
					break;
				case ContentAlignment.MiddleRight:
					clientPoint = new Point(control.Width, (int)(control.Height / 2f));
					break;
				case ContentAlignment.MiddleCenter:
					clientPoint = new Point((int)(control.Width / 2f), (int)(control.Height / 2f));
					break;
				case ContentAlignment.BottomLeft:
					clientPoint = new Point(0, control.Height);
					break;
				case ContentAlignment.BottomCenter:
					clientPoint = new Point((int)(control.Width / 2f), control.Height);
					break;
				default:
					// Alignments without a case, BottomRight among them, fall here and use the
					// bottom-right corner, control.Size taken as a point.
					clientPoint = new Point(control.Size);
					break;
			}

			// PointToScreen needs the control's handle, so the control should already be on
			// screen.
			return control.PointToScreen(clientPoint);
		}
		#endregion
		#region WellcomeWindow
		public void WelcomeWindow() {
			// No owner and modeless.
			WelcomeWindow(IntPtr.Zero, false);
		}

		public void WelcomeWindow(IntPtr parentHandle, bool showAsDialog) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			try {
				// When configuration sets SkipWelcome, nothing is built or shown.
				if (QuariVia.Assistants.Configuration.Instance.SkipWelcome)
					return;
				var wizard = new AlriTia.Windows.GettingStarted.WizardFacade();
				wizard.SetUIFacade(this.UIFacade);
				var window = wizard.GettingStartedWizard();
				window.StartPosition = FormStartPosition.CenterScreen;
				if (showAsDialog)
					window.ShowDialog(new DialogParent(parentHandle));
				else
					window.Show(new DialogParent(parentHandle));
			} catch (Exception ex) {
				Errors.OnError(typeof(DialogsAssistant), ex);
			}
		}

		#endregion

		/// <summary>
		/// Set when the document selection window opens and cleared by its Closed handler or by a
		/// failed open. It keeps the window single-instance.
		/// </summary>
		private bool IsDocumentSelectionDialogInUse = false;

		#region AllaVel Explorer window

		public void OpenQuameLiaExplorer() { OpenQuameLiaExplorer(IntPtr.Zero, false); }

		/// <summary>
		/// The one explorer window. It stays set after closing until Dispose, and
		/// QuameLiaExplorerIsOpen tells a live window from a disposed one.
		/// </summary>
		private AllaVelExplorerWindow AllaVelExplorer { get; set; }

		/// <summary>
		/// True for any non-disposed window, including a hidden one, which OpenQuameLiaExplorer
		/// then shows again.
		/// </summary>
		public bool QuameLiaExplorerIsOpen {
			get {
				return (((AllaVelExplorer != null) && (!AllaVelExplorer.IsDisposed)));
			}
		}

		private EventHandler quameLiaExplorerClosed;

		public event EventHandler QuameLiaExplorerClosed {
			add { this.quameLiaExplorerClosed += value; }
			remove { this.quameLiaExplorerClosed -= value; }
		}

		private void InvokeQuameLiaExplorerClosed(object sender, EventArgs e) {
			// The delegate is copied to a local first, so a handler removed between the null check
			// and the call cannot cause a null invocation.
			EventHandler handler = this.quameLiaExplorerClosed;
			if (handler != null) {
				handler(sender, e);
			}
		}
		public void OpenQuameLiaExplorer(IntPtr parentHandle, bool showAsDialog) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			try {
				// An existing window is reused: restored if minimized, raised, and shown again
				// only when hidden.
				if (QuameLiaExplorerIsOpen) {
					if (AllaVelExplorer.WindowState == FormWindowState.Minimized) { AllaVelExplorer.WindowState = FormWindowState.Normal; }			// restore if minimized
					AllaVelExplorer.BringToFront();																	// bring to front if already visible
					if (!AllaVelExplorer.Visible)
						if (showAsDialog) AllaVelExplorer.ShowDialog(new DialogParent(parentHandle)); else AllaVelExplorer.Show(new DialogParent(parentHandle));	// show window if not already visible
					return;
				}
				// A new window is created only when none exists or the old one is disposed. Its
				// Closed event is relayed to QuameLiaExplorerClosed subscribers.
				AllaVelExplorer = new AlriTia.Windows.Documents.AllaVelExplorerWindow();
				AllaVelExplorer.SetUIFacade(this.UIFacade);
				AllaVelExplorer.StartPosition = FormStartPosition.CenterScreen;
				AllaVelExplorer.Closed += InvokeQuameLiaExplorerClosed;
				if (showAsDialog) {
					// A zero handle means no owner, so the plain Show or ShowDialog overload is
					// used.
					if (parentHandle.ToInt32() == 0) AllaVelExplorer.ShowDialog(); else AllaVelExplorer.ShowDialog(new DialogParent(parentHandle));
				} else {
					if (parentHandle.ToInt32() == 0) AllaVelExplorer.Show(); else AllaVelExplorer.Show(new DialogParent(parentHandle));
				}
			} catch (Exception ex) {
				Errors.OnError(typeof(DialogsAssistant), ex);
			}
		}
		#endregion
		#region ImperaInvitationForm
		/// <summary>
		/// Show ImperaInvitationForm dialog. 
		/// </summary>
		public void ImperaInvitationForm(IntPtr parentHandle, bool showAsDialog) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			try {
				// A static Active flag on the form keeps a second invitation window from opening.
				if (AlriTia.Windows.ImperaInvitationForm.Active)
					return;
				var win = new ImperaInvitationForm();
				win.SetUIFacade(this.UIFacade);
				win.StartPosition = FormStartPosition.CenterScreen;
				if (showAsDialog) {
					win.ShowDialog(new DialogParent(parentHandle));
				} else {
					win.Show(new DialogParent(parentHandle));
				}
			} catch (Exception ex) {
				Errors.OnError(typeof(DialogsAssistant), ex);
			}
		}
		#endregion


		/// <summary>
		/// Builds and returns the share-with picker without a window, so the caller hosts it. The
		/// initial text is applied before return.
		/// </summary>
		public SmartDataItemsSelection<IShareWith> SelectWorkspacesAndContacts(IntPtr parentHandle, Point location, int width,
			List<IShareWith> itemsToCheck, List<IShareWith> itemsToLoad, Predicate<IShareWith> LockItemsCondition, string initialString,
			EventHandler<EventArgs<List<IShareWith>>> callbackMethod) {

			var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
			var dialog = this.GetSmartWorkspacesAndContactsSelectionControl(itemsToCheck, itemsToLoad, LockItemsCondition, callbackMethod);
			dialog.MinimumSize = size;

			dialog.SetInitialString(initialString);
			return dialog;
		}

		/// <summary>
		/// Wraps a pane in a float sized to the pane and records it as the tracked float, but does
		/// not show it. The caller has to call Show.
		/// </summary>
		public static FlatWindow WrapControlFloat<T>(T control, Point location) where T : Control, IDialogPaneProxy {
			var window = GetWindow<FlatWindow>(PutOnBackground(control, MoreQuameLia.Theme.Backgrounds.DialogBackgroundWithBorder), location, control.Size);
			window.MinimumSize = control.Size;
			window.Proxy = control;
			CloseLastFloatOpen(window);
			lastFloatOpen = window;
			return window;
		}

		/// <summary>
		/// As below, with no item locked.
		/// </summary>
		public SmartDataItemsSelection<ITag> SelectWorkspacesControl(int width,
			List<ITag> itemsToCheck, bool includeFolders, bool showTodoAndRequest,
			EventHandler<EventArgs<List<ITag>>> del) {
			// Form with no lock predicate.
			return SelectWorkspacesControl(width, itemsToCheck, includeFolders, showTodoAndRequest, null, del);
		}

		public SmartDataItemsSelection<ITag> SelectWorkspacesControl(int width,
			List<ITag> itemsToCheck, bool includeFolders, bool showTodoAndRequest,
			Predicate<ITag> lockItemCondition,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {

			try {
				var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
				// The saved tag tree state is loaded and saved, and create and manage are always
				// enabled.
				var dialog = this.GetSmartTagAndWorkspacesSelectionControl(
										itemsToCheck,
										includeFolders,
										QuariVia.Assistants.Configuration.Instance.UI_TaggingDropDownLastOpenedItems,
										true,
										showTodoAndRequest,
										DialogsAssistant.SaveTagsFloatTreeState,
										lockItemCondition,
										true,
										callbackMethod);
				dialog.MinimumSize = size;
				return dialog;
			} catch (Exception ex) {
				Errors.OnError(typeof(DialogsAssistant), ex);
				// Reported and then rethrown, so the caller still sees the failure.
				throw;
			}
		}

		public SmartDataItemsSelection<ITag> SelectWorkspacesAndFoldersControl(int width,
			List<ITag> itemsToCheck, bool includeFolders, bool showTodoAndRequest,
			Predicate<ITag> lockItemCondition,
			EventHandler<EventArgs<List<ITag>>> callbackMethod) {

			try {
				var size = new Size(Math.Max(230, width), DialogsAssistant.SmartTagSelectionControlDefaultHeight);
				// Uses the private eight-argument overload, which enables create and manage.
				var dialog = this.GetSmartWorkspacesAndFoldersSelectionControl(
										itemsToCheck,
										includeFolders,
										QuariVia.Assistants.Configuration.Instance.UI_TaggingDropDownLastOpenedItems,
										true,
										showTodoAndRequest,
										DialogsAssistant.SaveTagsFloatTreeState,
										lockItemCondition,
										callbackMethod);
				dialog.MinimumSize = size;
				return dialog;
			} catch (Exception ex) {
				Errors.OnError(typeof(DialogsAssistant), ex);
				throw;
			}
		}

		#region Document Selection window

		#region DocumentSelectionDialog
		/// <summary>
		/// The disposed check here returns without logging. objectID and itemID are not passed on.
		/// </summary>
		public void DocumentSelectionDialog(IntPtr parentHandle, Int64 objectID, Int64 itemID, bool showAsDialog) {
			if (disposed || disposing) {
				return;
			}
			try {
				DocumentSelectionDialog(parentHandle, showAsDialog);
			} catch (Exception ex) {
				Errors.OnError(this, ex);
			}
		}

		/// <summary>
		/// The open document selection window, cleared by its Closed handler.
		/// </summary>
		private AlriTia.Windows.Documents.DocumentSelectionDialog documentSelectionDialog;

		public void DocumentSelectionDialog(IntPtr parentHandle, bool showAsDialog) {
			if (disposed || disposing) {
				Debug.WriteLine("Allavel UI: DialogsAssistant already disposed.");
				return;
			}
			// A second request restores and raises the open window and does not create another
			// one.
			if ((IsDocumentSelectionDialogInUse) && (documentSelectionDialog != null)) {
				documentSelectionDialog.WindowState = System.Windows.Forms.FormWindowState.Normal;
				documentSelectionDialog.BringToFront();
				return;
			}
			// The flag is set before the window is created, so a re-entrant call during
			// construction also finds it set.
			IsDocumentSelectionDialogInUse = true; // ensure that this dialog is opened one at a time
			try {
				documentSelectionDialog = new AlriTia.Windows.Documents.DocumentSelectionDialog();
				documentSelectionDialog.SetUIFacade(this.UIFacade);
				documentSelectionDialog.Closed += new EventHandler(documentSelectionDialog_Closed);
				if (showAsDialog) documentSelectionDialog.ShowDialog(new DialogParent(parentHandle)); else documentSelectionDialog.Show(new DialogParent(parentHandle));

			} catch (Exception ex) {
				Errors.OnError(this, ex);
				// A failed open clears the flag, so a later call can try again.
				IsDocumentSelectionDialogInUse = false;
			}
		}

		private void documentSelectionDialog_Closed(object sender, EventArgs e) {
			// Clearing both fields lets the next call create a fresh window.
			IsDocumentSelectionDialogInUse = false;
			documentSelectionDialog = null;
		}
		#endregion
		#endregion

		#region IDisposable Members

		public void Dispose() {
			// disposing is set first, so any guarded method called during teardown returns early.
			// The static lastFloatOpen is cleared for every instance.
			disposing = true;
			lastFloatOpen = null;
			try {
				if (AllaVelExplorer != null) {
					// Windows are closed only when visible or when a handle exists. The explorer
					// reference is then dropped, while the document window's reference is left for
					// its Closed handler to clear.
					if (AllaVelExplorer.Visible || AllaVelExplorer.IsHandleCreated) AllaVelExplorer.Close();
					AllaVelExplorer = null;
				}
				if (documentSelectionDialog != null) {
					if (documentSelectionDialog.Visible || documentSelectionDialog.IsHandleCreated) documentSelectionDialog.Close();
				}

			} catch (Exception ex) {
				Errors.OnError(this, ex);
			}

			// UIFacade is released after the windows that use it are closed, and disposed is set
			// last.
			UIFacade = null;
			disposed = true;
		}
		#endregion
		public DialogsAssistant() { }
	}
}
