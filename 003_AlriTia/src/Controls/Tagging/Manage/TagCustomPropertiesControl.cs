/*
 * A WinForms user control that edits the extra properties of a tag: privacy, the share-with list,
 * restricted admins, keywords, the hidden flag and a redirect target. LoadTag and LoadSuggestedTag
 * fill the redirect combo box, build a SnapShot from the tag, and Restore it onto the child
 * controls. TakeSnapShot reads the controls back into a SnapShot. The notifyUpdateEnabled flag is
 * cleared while a tag loads and is checked by InvokeUpdateNofity. The member and admin dialogs
 * call back into AfterManageMembers and OnSelectAdmins, which update the list, selectedAdmins and
 * the tooltip on the private-distribution radio button.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Presentations;
using AlriTia.Auxilliary;
using AlriTia.Controls.Tagging.Categories;
using AlriTia.Extra;
using static AlriTia.Extra.More.Forms;
using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia.MetaData;
using AlriTia.Proxies;
using AlriTia.Windows;
using AlriTia.Windows.Abstracts;
using AlriTia.Windows.Parts;
using AlriTia.Windows.Tagging;

using TaggingAssistant = QuariVia.Assistants.Tagging;
using Diagnostic;

namespace AlriTia.Controls.Tagging.Manage
{
	[UsingUIFacade(true)]
	[UIFacadeAssigned(true)]
	[ToolboxItem(false)]
	public class TagCustomPropertiesControl : UserControl, IUseUIFacade
	{
		#region UIFacade property
		private UIFacade uiFacade;
		public UIFacade UIFacade
		{
			get => this.uiFacade;
			private set => this.uiFacade = value;
		}

		/// <summary>
		/// Passes the same facade on to the embedded privacy control, so both controls use it.
		/// </summary>
		public void SetUIFacade(UIFacade facade)
		{
			UIFacade = facade;
			this.tagPrivacyControl1.SetUIFacade(facade);
		}

		#endregion

		#region SnapShot

		/// <summary>
		/// Holds the state of the control as plain values. The constructor is private, so instances
		/// come only from TakeSnapShot or CreateSnapShot.
		/// </summary>
		public class SnapShot : ISnapShot
		{
			public bool IsSharingContent { get; set; }
			public bool IsFake { get; set; }
			public ITag Tag { get; set; }
			public TagPrivacyControl.SnapShot TagPrivacySnapShot { get; set; }
			public bool IsRestricted { get; set; }
			public CategoriesComboBox.SnapShot categoryField { get; set; }
			public List<IShareWith> workspaceContactsField { get; set; }
			public List<long> CollaborationToolIDs { get; set; }
			public string CollaborationKey { get; set; }
			public string Description { get; set; }
			public string Keywords { get; set; }
			public bool UseKeywords { get; set; }
			public long Redirect { get; set; }
			public bool Hidden { get; set; }
			public bool Locked { get; set; }
			public long CreatorID { get; set; }
			public List<ContactClass> Admins { get; set; }
			public bool IsNew { get; set; }

			private SnapShot()
			{

			}

			/// <summary>
			/// Default means one share-with entry, no description, and default privacy and category
			/// states. This throws if the privacy snapshot is null; a missing category snapshot
			/// counts as default.
			/// </summary>
			public bool IsDefaultState()
			{
				return TagPrivacySnapShot.IsDefaultState() &&
						workspaceContactsField != null &&
						workspaceContactsField.Count == 1 &&
						string.IsNullOrEmpty(Description) &&
						(categoryField == null || categoryField.IsDefaultState());
			}

			/// <summary>
			/// Writes this snapshot onto the target and sets target.currentLoadedTag first.
			/// Failures are logged through Errors.OnError rather than thrown, so ResumeLayout after
			/// the catch still runs.
			/// </summary>
			public void Restore(TagCustomPropertiesControl target)
			{
				target.SuspendLayout();
				target.currentLoadedTag = Tag;

				// Because this is the constant true, checkBoxRestricted is always made visible,
				// and the creator half of isLocalChangesAllowed depends only on whether the
				// current user is CreatorID.
				const bool isCreationMode = true;

				try
				{
					TagPrivacySnapShot.Restore(target.tagPrivacyControl1);

					// The redirect panel and the combo box are enabled only when the current user
					// is not the creator.
					target.panelRedirect.Enabled = !UIConfigurationProxy.IsItMe(CreatorID);
					if (Redirect > 0)
					{
						target.labelRedirectTo.Text = TaggingAssistant.Instance.GetTagName(Redirect);
						target.labelRedirectTo.Visible = Redirect > 0;
					}
					else
					{
						target.labelRedirectTo.Visible = false;
					}
					target.comboBoxRedirect.Enabled = !UIConfigurationProxy.IsItMe(CreatorID);
					target.comboBoxRedirect.SelectedIndex = target.comboBoxRedirect.IndexOf(new PreTagDataContainer() { ID = Redirect }, (value, comboItem) => value.ID == comboItem.ID);

					target.exTextBoxKeywords.Enabled = !Locked;
					target.checkboxKeywords.Enabled = !Locked;

					target.checkboxKeywords.Checked = UseKeywords;
					target.exTextBoxKeywords.Text = Keywords;

					target.checkBoxHidden.Checked = Hidden;

					try
					{
						// This inner try lets a failure while populating contacts be logged
						// without skipping the settings that follow.
						target.contactsListBox1.PopulateSortAndAddMeFirst(workspaceContactsField);
					}
					catch (Exception ex)
					{
						Errors.OnError(this, ex);
					}

					target.checkBoxRestricted.Visible = isCreationMode;
					target.checkBoxRestricted.Checked = IsRestricted;

					// True when the current user created the tag or is one of Admins. For example,
					// if someone else created the tag but Admins contains the current user, local
					// changes are still allowed.
					var isLocalChangesAllowed = (isCreationMode && UIConfigurationProxy.IsItMe(CreatorID))
												|| (Admins != null && Admins.Exists(UIConfigurationProxy.IsItMe));
					
					target.checkboxShareContent.Checked = IsSharingContent;
					target.checkboxShareContent.Enabled = !Locked;

					// The Restricted link and checkbox are available only when local changes are
					// allowed and the private distribution option in the privacy snapshot is not
					// set.
					target.linkLabelRestricted.Visible = isLocalChangesAllowed && !TagPrivacySnapShot.distributionPrivateRadio;
					target.checkBoxRestricted.Enabled = isLocalChangesAllowed && !TagPrivacySnapShot.distributionPrivateRadio;

					target.linkLabelEditMembers.Visible = isLocalChangesAllowed && IsSharingContent;
					target.contactsListBox1.Enabled = IsSharingContent;

					target.collaborationToolsStrip.Enabled = isLocalChangesAllowed;

					target.quickHelpRestricted.Visible = isCreationMode && !target.checkBoxRestricted.Enabled;

					// When the Restricted checkbox is disabled, the help tooltip names who can
					// change it. With 3 admins it reads "Workspace Admins: A, B, C." With null, 0
					// or 1 admin it falls back to the creator's caption, or to "unknown" if no
					// contact is produced.
					if (!target.checkBoxRestricted.Enabled)
					{
						var creatorContact = ElementsFactory.Instance.GenerateContact(CreatorID);
						var creator = creatorContact == null ? "unknown" : creatorContact.Caption;
						var admins = (Admins != null && Admins.Count > 1) ? $"Workspace Admins: {string.Join(", ", Admins.ConvertAll(contact => contact.Caption).ToArray())}." : $"Workspace Admin is {creator}";
						target.quickHelpRestricted.ToolTip = admins;
					}

				}
				catch (Exception ex)
				{
					Errors.OnError(this, ex);
				}

				target.ResumeLayout();
			}

			/// <summary>
			/// Redirect is 0 when checkBoxRedirect is checked, the combo box is empty, or nothing
			/// is selected; otherwise it is the ID of the selected tag. The contact list excludes
			/// the current user. UseKeywords and Hidden count only when their checkboxes are both
			/// checked and enabled. Description, Locked and CreatorID are not read here and keep
			/// their defaults.
			/// </summary>
			public static SnapShot TakeSnapShot(TagCustomPropertiesControl host)
			{
				var redirect = (host.checkBoxRedirect.Checked || (host.comboBoxRedirect.Items.Count == 0 || host.comboBoxRedirect.SelectedIndex == -1)) ? 0 : host.comboBoxRedirect.GetSelectedValue<ITag>().ID;
				var tagPrivacySnapShot = TagPrivacyControl.SnapShot.TakeSnapShot(host.tagPrivacyControl1);

				var snapShot = new SnapShot
				{
					Tag = host.currentLoadedTag,
					TagPrivacySnapShot = tagPrivacySnapShot,
					Redirect = redirect,
					IsRestricted = host.checkBoxRestricted.Checked,
					workspaceContactsField = host.contactsListBox1.Items.FindAll(UIConfigurationProxy.IsItNotMe),
					Admins = host.selectedAdmins,
					Keywords = host.exTextBoxKeywords.Text,
					UseKeywords = host.checkboxKeywords.Checked && host.checkboxKeywords.Enabled,
					Hidden = host.checkBoxHidden.Checked && host.checkBoxHidden.Enabled,
					IsSharingContent = host.checkboxShareContent.Checked
				};

				return snapShot;
			}

			public static SnapShot CreateSnapShot(ITag values)
			{
				return CreateSnapShot(values, false);
			}

			/// <summary>
			/// Copies the tag's fields. Keywords are blanked for workspace tags, and IsNew takes
			/// the tag's IsFake value.
			/// </summary>
			public static SnapShot CreateSnapShot(ITag values, bool isSuggested)
			{
				var snapShot = new SnapShot
				{
					Tag = values,
					TagPrivacySnapShot = TagPrivacyControl.SnapShot.CreateSnapShot(values),
					Redirect = values.ReDirect,
					workspaceContactsField = values.ShareWith,
					Description = values.Details,
					Locked = values.Locked,
					CreatorID = values.Creator,
					IsRestricted = values.IsRestricted,
					Admins = values.Owners,
					IsNew = values.IsFake,
					Keywords = values.IsWorkspace ? string.Empty : values.Keywords,
					UseKeywords = values.UseKeywords,
					Hidden = values.Hidden
				};

				return snapShot;
			}
		}

		#endregion

		/// <summary>
		/// The tag whose values are shown. It is set by Restore and at the end of both load
		/// methods, and it is read by the admin selection and by LockedAdminsPredicate.
		/// </summary>
		private ITag currentLoadedTag;
		public event EventHandler UpdateNofity;
		/// <summary>
		/// False while a tag is loading, so InvokeUpdateNofity raises nothing during that time.
		/// </summary>
		private bool notifyUpdateEnabled = true;
		private bool _loaded;
		/// <summary>
		/// Set from the loaded tag's owners when the Restricted link opens, or from the admin
		/// selection callback. TakeSnapShot copies it into Admins.
		/// </summary>
		private List<ContactClass> selectedAdmins;

		private System.ComponentModel.IContainer components = null;
		private AlriTia.SimpleControls.BackgroundPanel backgroundWorkspace;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox checkboxShareContent;
		private System.Windows.Forms.LinkLabel linkLabelEditMembers;
		private ShareWithListBox contactsListBox1;
		private System.Windows.Forms.CheckBox checkBoxRestricted;
		private System.Windows.Forms.LinkLabel linkLabelRestricted;
		private System.Windows.Forms.ToolTip toolTip1;
		private AlriTia.Controls.Simple.Buttons.QuickHelp quickHelpRestricted;
		private AlriTia.Controls.Complex.Tags.TagsToolStrip collaborationToolsStrip;
		private AlriTia.SimpleControls.ExTextBox exTextBoxKeywords;
		private System.Windows.Forms.CheckBox checkboxKeywords;
		private System.Windows.Forms.Panel panelKeywords;
		private System.Windows.Forms.Panel panelRedirect;
		private System.Windows.Forms.ComboBox comboBoxRedirect;
		public System.Windows.Forms.CheckBox checkBoxHidden;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.LinkLabel linkRedirect;
		private System.Windows.Forms.CheckBox checkBoxRedirect;
		private System.Windows.Forms.Label labelRedirectTo;
		private System.Windows.Forms.LinkLabel linkBoxesHelp;
		private TagPrivacyControl tagPrivacyControl1;

		public TagCustomPropertiesControl()
		{
			InitializeComponent();

			backgroundWorkspace.Background = UIInfrastructure.Strategies.FactoryBackgrounds.NoBackground;

		}

		public TagCollaboration CollaborationState
		{
			get
			{
				return tagPrivacyControl1.CollaborationState;
			}
			set
			{
				tagPrivacyControl1.CollaborationState = value;
			}
		}

		/// <summary>
		/// Responds to changes in the privacy control. Only the Me state needs the tooltip rebuilt.
		/// </summary>
		private void tagPropertiesControl1_UpdateNofity(object sender, System.EventArgs e)
		{
			SuspendLayout();

			switch (CollaborationState)
			{
				case TagCollaboration.Me:
					UpdateLimitedToolTip();
					break;
				case TagCollaboration.Teams:
					break;
				case TagCollaboration.Everyone:
					break;
			}

			ResumeLayout();
		}

		/// <summary>
		/// Clears the tooltip when the private radio button is unchecked. If content is shared and
		/// the list has more than one item, it names entries from the first five, skipping null
		/// entries and the current user. For example, 7 items with the current user first give 4
		/// names plus " and 2 more.", while 3 items give the names plus ".". Otherwise the tooltip
		/// reads "Private Workspace.".
		/// </summary>
		private void UpdateLimitedToolTip()
		{
			if (!tagPrivacyControl1.distributionPrivateRadio.Checked)
			{
				toolTip1.SetToolTip(tagPrivacyControl1.distributionPrivateRadio, null);
				return;
			}

			var resultToolTip = new StringBuilder();
			var itemsCount = contactsListBox1.Items.Count;
			if (checkboxShareContent.Checked && itemsCount > 1)
			{
				var items = contactsListBox1.Items;
				var maxCount = Math.Min(itemsCount, 5);
				resultToolTip.Append("Content Shared With:\n");
				if (maxCount > 1)
				{
					for (var i = 0; i < maxCount; i++)
					{
						var item = items[i];
						if(item == null || UIConfigurationProxy.IsItMe(item)) continue;
						resultToolTip.AppendFormat("'{0}'", item.Caption);
						resultToolTip.Append(", ");
					}
					// Strips the ", " that follows the last name.
					resultToolTip.Remove(resultToolTip.Length - 2, 2);
				}

				// Counts items beyond the first five, which are not named.
				if (itemsCount - maxCount > 0)
				{
					resultToolTip.AppendFormat(" and {0} more.", itemsCount - maxCount);
				}
				else
				{
					resultToolTip.Append(".");
				}
			}
			else
			{
				resultToolTip.Append("Private Workspace.");
			}

			toolTip1.SetToolTip(tagPrivacyControl1.distributionPrivateRadio, resultToolTip.ToString());
		}

		/// <summary>
		/// A null tag is logged and ignored. The redirect panel appears only for public tags that
		/// can redirect. The combo box is filled before Restore runs, because Restore selects the
		/// redirect entry in it.
		/// </summary>
		public void LoadTag(ITag tag)
		{
			if (tag == null)
			{
				DebugT.WriteLine("TagPropertiesControl LoadTag(tag) : parameter was null");
				return;
			}

			notifyUpdateEnabled = false;

			tagPrivacyControl1.LoadTag(tag);

			comboBoxRedirect.Items.Clear();
			if (!tag.IsPublic || !tag.CanRedirect)
			{
				panelRedirect.Visible = false;
			}
			else
			{
				var data = TaggingAssistant.Instance.GetTags(TaggingScope.Public);
				// Offers only tags that are not hidden, do not redirect themselves, and are not
				// this tag.
				var filterRoots = data.FindAll(item => !item.Hidden && item.ReDirect == 0 && !(item.ID == tag.ID));

				// The blank first entry with ID 0 stands for "no redirect", matching the 0 that
				// TakeSnapShot produces.
				filterRoots.Insert(
					0,
					new PreTagDataContainer()
					{
						Caption = " ",
						ID = 0
					}
				);

				comboBoxRedirect.LoadList(filterRoots.ConvertAll(element => new ListItem<ITag>(element, element.Caption)));

				// Math.Max turns a negative not-found index into the blank entry at 0.
				comboBoxRedirect.SelectedIndex = Math.Max(0, comboBoxRedirect.IndexOf(tag, (comboItem, value) => value.ReDirect == comboItem.ID));

				panelRedirect.Visible = true;
			}

			TagCustomPropertiesControl.SnapShot.CreateSnapShot(tag).Restore(this);

			notifyUpdateEnabled = true;
			currentLoadedTag = tag;
		}

		/// <summary>
		/// Unlike LoadTag, this does not require the tag to be public. It also restores before
		/// refilling the combo box, so the redirect selection comes from the IndexOf below and not
		/// from Restore.
		/// </summary>
		public void LoadSuggestedTag(ITag tag)
		{
			if (tag == null)
			{
				DebugT.WriteLine("TagPropertiesControl LoadTag(tag) : parameter was null");
				return;
			}

			notifyUpdateEnabled = false;
			SuspendLayout();

			TagCustomPropertiesControl.SnapShot.CreateSnapShot(tag, true).Restore(this);

			comboBoxRedirect.Items.Clear();
			if (!tag.CanRedirect)
			{
				panelRedirect.Visible = false;

			}
			else
			{
				var data = TaggingAssistant.Instance.GetTags(TaggingScope.Public);
				var filterRoots = data.FindAll(item => !item.Hidden && item.ReDirect == 0 && !(item.ID == tag.ID));

				filterRoots.Insert(
					0,
					new PreTagDataContainer()
					{
						Caption = " ",
						ID = 0
					}
				);
				comboBoxRedirect.LoadList(filterRoots.ConvertAll(element => new ListItem<ITag>(element, element.Caption)));

				comboBoxRedirect.SelectedIndex = Math.Max(0, comboBoxRedirect.IndexOf(tag, (comboItem, value) => value.ReDirect == comboItem.ID));

				panelRedirect.Visible = true;
			}

			ResumeLayout();

			notifyUpdateEnabled = true;
			currentLoadedTag = tag;
		}

		/// <summary>
		/// Copies the handler to a local before the null check, so an unsubscribe between the check
		/// and the call cannot null it.
		/// </summary>
		private void InvokeUpdateNofity()
		{
			if (!notifyUpdateEnabled) return;

			var handler = UpdateNofity;
			if (handler != null)
				handler(this, System.EventArgs.Empty);
		}

		private void TagExPropertiesControl_Load(object sender, System.EventArgs e)
		{
			if (_loaded) return;

			_loaded = true;
		}

		#region Members

		/// <summary>
		/// Both entry points into member editing do nothing while the Restricted checkbox is
		/// disabled.
		/// </summary>
		private void linkLabelEditMembers_Click(object sender, System.EventArgs e)
		{
			if (!checkBoxRestricted.Enabled) return;

			ManageMembers();
		}

		private void contactsListBox1_DoubleClick(object sender, System.EventArgs e)
		{
			if (!checkBoxRestricted.Enabled) return;

			ManageMembers();
		}

		/// <summary>
		/// Removes the current user from the items handed to the members dialog. AfterManageMembers
		/// rebuilds the list from the dialog's result.
		/// </summary>
		private void ManageMembers()
		{
			var allItemsShared = contactsListBox1.Items;
			allItemsShared.RemoveAll(UIConfigurationProxy.IsItMe);

			DialogsAssistant.ManageMembersDialog(Handle, allItemsShared, AfterManageMembers);
		}

		/// <summary>
		/// Repopulates the list from the dialog's result and sorts it A to Z. If the result lacks
		/// the current user, they are put back first. The tooltip is then rebuilt to match.
		/// </summary>
		private void AfterManageMembers(object sender, EventArgs<List<IShareWith>> e)
		{
			contactsListBox1.SuspendLayout();

			var element = new ShareWithListBox.FormatTemplate();
			contactsListBox1.PopulateAllItemsList(e.Item, element);
			contactsListBox1.SortAtoZ();

			if (!e.Item.Exists(UIConfigurationProxy.IsItMe))
				contactsListBox1.AddItemFirst(element.CreateInstance(UIConfigurationProxy.Me));

			contactsListBox1.ResumeLayout();

			UpdateLimitedToolTip();
		}

		/// <summary>
		/// A null list is ignored. Workspace entries are filtered out, but the check for the
		/// current user runs on the unfiltered list.
		/// </summary>
		public void LoadContacts(List<IShareWith> contactsAndTeams)
		{
			if (contactsAndTeams == null) return;

			var element = new ShareWithListBox.FormatTemplate();
			contactsListBox1.PopulateAllItemsList(contactsAndTeams.FindAll(item => !item.IsWorkspace), element);
			contactsListBox1.SortAtoZ();

			if (!contactsAndTeams.Exists(UIConfigurationProxy.IsItMe))
				contactsListBox1.AddItemFirst(element.CreateInstance(UIConfigurationProxy.Me));
		}
		#endregion

		#region Restricted
		/// <summary>
		/// When a tag is loaded, its owners replace selectedAdmins; if that leaves null, only the
		/// current user is preselected. Candidate admins are only the ContactClass entries in the
		/// list. The floating window opens below the link, and the choice arrives in
		/// OnSelectAdmins.
		/// </summary>
		private void linkLabelRestricted_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			var selectionAdmins = new TagAdminsSelection();

			if (currentLoadedTag != null)
				selectedAdmins = currentLoadedTag.Owners;

			selectedAdmins = selectedAdmins ?? new List<ContactClass> { UIConfigurationProxy.Me };

			var admins = selectedAdmins
						.ConvertAll(contact => (IShareWith)contact);

			var localUsers = contactsListBox1
							.Items
							.FindAll(contact => contact is ContactClass);

			selectionAdmins.LoadData(admins, localUsers, LockedAdminsPredicate);

			selectionAdmins.Callback = OnSelectAdmins;
			var window = DialogsAssistant
						.WrapControlFloat(selectionAdmins, DialogsAssistant.CalcPosition(linkLabelRestricted, ContentAlignment.BottomLeft));
			window.Show();
		}

		/// <summary>
		/// The current user and the creator of the loaded tag stay locked as admins in the
		/// selection.
		/// </summary>
		private bool LockedAdminsPredicate(IShareWith contact)
		{
			return UIConfigurationProxy.IsItMe(contact.ID) || (currentLoadedTag != null && currentLoadedTag.Creator == contact.ID);
		}

		/// <summary>
		/// Entries that are not ContactClass become null through "as". Picking admins also checks
		/// the Restricted box.
		/// </summary>
		private void OnSelectAdmins(object sender, EventArgs<List<IShareWith>> e)
		{
			selectedAdmins = e.Item.ConvertAll(contact => contact as ContactClass);
			checkBoxRestricted.Checked = true;
		}
		#endregion

		/// <summary>
		/// An index above 0 is a real tag and is shown in the label; index 0 is the blank "no
		/// redirect" entry. Either way the combo box hides again and the link returns, the reverse
		/// of linkRedirect_MouseUp.
		/// </summary>
		private void comboBoxRedirect_DropDownClosed(object sender, System.EventArgs e)
		{
			if (comboBoxRedirect.SelectedIndex > 0)
			{
				var selectedElement = comboBoxRedirect.GetSelectedValue<ITag>();
				labelRedirectTo.Text = selectedElement.Caption;
				labelRedirectTo.Visible = true;
			}
			else
			{
				labelRedirectTo.Visible = false;
			}

			comboBoxRedirect.Visible = false;
			linkRedirect.Visible = true;
		}

		private void linkRedirect_MouseUp(object sender, MouseEventArgs e)
		{
			linkRedirect.Visible = false;

			comboBoxRedirect.Visible = true;
			comboBoxRedirect.BringToFront();
			comboBoxRedirect.DroppedDown = true;
		}

		private void linkBoxesHelp_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			ProcessAssistant.Instance.Start(TextsResources.Instance.GetHelp(HelpTextENUM.ConnectedBoxes));
		}

		/// <summary>
		/// The list, the Restricted link, the Edit List link and the Restricted checkbox are
		/// switched together with the share checkbox, and then the tooltip is rebuilt.
		/// </summary>
		private void checkboxShareContent_CheckedChanged(object sender, System.EventArgs e)
		{
			SuspendLayout();
			if (!checkboxShareContent.Checked)
			{
				contactsListBox1.Enabled = false;
				linkLabelRestricted.Enabled = false;
				linkLabelEditMembers.Visible = false;
				checkBoxRestricted.Enabled = false;
			}
			else
			{
				contactsListBox1.Enabled = true;
				linkLabelRestricted.Enabled = true;
				linkLabelEditMembers.Visible = true;
				checkBoxRestricted.Enabled = true;
			}
			UpdateLimitedToolTip();
			ResumeLayout();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Builds the child controls and wires their events: the privacy control's UpdateNofity,
		/// the share checkbox, the member and admin links, and the redirect link and combo box. The
		/// redirect combo box starts hidden behind linkRedirect.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			UIInfrastructure.Strategies.BackgroundEmpty backgroundEmpty1 = new UIInfrastructure.Strategies.BackgroundEmpty();
			this.backgroundWorkspace = new AlriTia.SimpleControls.BackgroundPanel();
			this.linkBoxesHelp = new System.Windows.Forms.LinkLabel();
			this.panelKeywords = new System.Windows.Forms.Panel();
			this.checkboxKeywords = new System.Windows.Forms.CheckBox();
			this.exTextBoxKeywords = new AlriTia.SimpleControls.ExTextBox();
			this.collaborationToolsStrip = new AlriTia.Controls.Complex.Tags.TagsToolStrip();
			this.quickHelpRestricted = new AlriTia.Controls.Simple.Buttons.QuickHelp();
			this.linkLabelRestricted = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.checkboxShareContent = new System.Windows.Forms.CheckBox();
			this.linkLabelEditMembers = new System.Windows.Forms.LinkLabel();
			this.contactsListBox1 = new ShareWithListBox();
			this.checkBoxRestricted = new System.Windows.Forms.CheckBox();
			this.panelBottom = new System.Windows.Forms.Panel();
			this.panelRedirect = new System.Windows.Forms.Panel();
			this.labelRedirectTo = new System.Windows.Forms.Label();
			this.linkRedirect = new System.Windows.Forms.LinkLabel();
			this.checkBoxRedirect = new System.Windows.Forms.CheckBox();
			this.comboBoxRedirect = new System.Windows.Forms.ComboBox();
			this.checkBoxHidden = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tagPrivacyControl1 = new TagPrivacyControl();
			this.backgroundWorkspace.SuspendLayout();
			this.panelKeywords.SuspendLayout();
			this.panelBottom.SuspendLayout();
			this.panelRedirect.SuspendLayout();
			this.SuspendLayout();
			// 
			// backgroundWorkspace
			// 
			this.backgroundWorkspace.BackColor = System.Drawing.Color.Transparent;
			this.backgroundWorkspace.Controls.Add(this.linkBoxesHelp);
			this.backgroundWorkspace.Controls.Add(this.panelKeywords);
			this.backgroundWorkspace.Controls.Add(this.collaborationToolsStrip);
			this.backgroundWorkspace.Controls.Add(this.quickHelpRestricted);
			this.backgroundWorkspace.Controls.Add(this.linkLabelRestricted);
			this.backgroundWorkspace.Controls.Add(this.label2);
			this.backgroundWorkspace.Controls.Add(this.checkboxShareContent);
			this.backgroundWorkspace.Controls.Add(this.linkLabelEditMembers);
			this.backgroundWorkspace.Controls.Add(this.contactsListBox1);
			this.backgroundWorkspace.Controls.Add(this.checkBoxRestricted);
			this.backgroundWorkspace.Controls.Add(this.panelBottom);
			this.backgroundWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundWorkspace.Location = new System.Drawing.Point(0, 38);
			this.backgroundWorkspace.Name = "backgroundWorkspace";
			this.backgroundWorkspace.Size = new System.Drawing.Size(202, 217);
			this.backgroundWorkspace.TabIndex = 0;
			this.backgroundWorkspace.Text = "backgroundPanel1";
			// 
			// linkBoxesHelp
			// 
			this.linkBoxesHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkBoxesHelp.AutoSize = true;
			this.linkBoxesHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.linkBoxesHelp.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkBoxesHelp.Location = new System.Drawing.Point(131, 3);
			this.linkBoxesHelp.Name = "linkBoxesHelp";
			this.linkBoxesHelp.Size = new System.Drawing.Size(68, 13);
			this.linkBoxesHelp.TabIndex = 34;
			this.linkBoxesHelp.TabStop = true;
			this.linkBoxesHelp.Text = "(what's this?)";
			this.linkBoxesHelp.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkBoxesHelp_LinkClicked);
			// 
			// panelKeywords
			// 
			this.panelKeywords.Controls.Add(this.checkboxKeywords);
			this.panelKeywords.Controls.Add(this.exTextBoxKeywords);
			this.panelKeywords.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelKeywords.Location = new System.Drawing.Point(0, 142);
			this.panelKeywords.Name = "panelKeywords";
			this.panelKeywords.Size = new System.Drawing.Size(202, 44);
			this.panelKeywords.TabIndex = 23;
			// 
			// checkboxKeywords
			// 
			this.checkboxKeywords.AutoEllipsis = true;
			this.checkboxKeywords.Dock = System.Windows.Forms.DockStyle.Top;
			this.checkboxKeywords.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.checkboxKeywords.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.checkboxKeywords.Location = new System.Drawing.Point(0, 0);
			this.checkboxKeywords.Name = "checkboxKeywords";
			this.checkboxKeywords.Padding = new System.Windows.Forms.Padding(5, 2, 5, 0);
			this.checkboxKeywords.Size = new System.Drawing.Size(202, 19);
			this.checkboxKeywords.TabIndex = 21;
			this.checkboxKeywords.Text = "Tag E-mails Containing Keywords:";
			// 
			// exTextBoxKeywords
			// 
			this.exTextBoxKeywords.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.exTextBoxKeywords.AutoStandBy = false;
			this.exTextBoxKeywords.BackColor = System.Drawing.Color.Transparent;
			this.exTextBoxKeywords.Location = new System.Drawing.Point(5, 19);
			this.exTextBoxKeywords.MinimumSize = new System.Drawing.Size(20, 20);
			this.exTextBoxKeywords.Multiline = false;
			this.exTextBoxKeywords.Name = "exTextBoxKeywords";
			this.exTextBoxKeywords.ReadOnly = false;
			this.exTextBoxKeywords.SelectedText = "";
			this.exTextBoxKeywords.SelectionLength = 0;
			this.exTextBoxKeywords.SelectionStart = 0;
			this.exTextBoxKeywords.Size = new System.Drawing.Size(192, 20);
			this.exTextBoxKeywords.StandByText = null;
			this.exTextBoxKeywords.TabIndex = 22;
			// 
			// collaborationToolsStrip
			// 
			this.collaborationToolsStrip.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.collaborationToolsStrip.BackColor = System.Drawing.Color.Transparent;
			this.collaborationToolsStrip.EmptyGroupLinkAction = null;
			this.collaborationToolsStrip.EmptyTagCaption = "Click Here To Tag";
			this.collaborationToolsStrip.EmptyTagLinkAction = null;
			this.collaborationToolsStrip.FirstLineVisible = true;
			this.collaborationToolsStrip.Font = new System.Drawing.Font("Tahoma", 8F);
			this.collaborationToolsStrip.Location = new System.Drawing.Point(0, 18);
			this.collaborationToolsStrip.Name = "collaborationToolsStrip";
			this.collaborationToolsStrip.Size = new System.Drawing.Size(202, 24);
			this.collaborationToolsStrip.TabIndex = 31;
			// 
			// quickHelpRestricted
			// 
			this.quickHelpRestricted.BackColor = System.Drawing.Color.Transparent;
			this.quickHelpRestricted.Location = new System.Drawing.Point(74, 123);
			this.quickHelpRestricted.Name = "quickHelpRestricted";
			this.quickHelpRestricted.ShowFocus = false;
			this.quickHelpRestricted.Size = new System.Drawing.Size(14, 14);
			this.quickHelpRestricted.TabIndex = 28;
			this.quickHelpRestricted.TabStop = false;
			this.quickHelpRestricted.ToolTip = "Help";
			this.quickHelpRestricted.Visible = false;
			// 
			// linkLabelRestricted
			// 
			this.linkLabelRestricted.AutoSize = true;
			this.linkLabelRestricted.Font = new System.Drawing.Font("Tahoma", 8F);
			this.linkLabelRestricted.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkLabelRestricted.Location = new System.Drawing.Point(20, 124);
			this.linkLabelRestricted.Name = "linkLabelRestricted";
			this.linkLabelRestricted.Size = new System.Drawing.Size(56, 13);
			this.linkLabelRestricted.TabIndex = 27;
			this.linkLabelRestricted.TabStop = true;
			this.linkLabelRestricted.Text = "Restricted";
			this.toolTip1.SetToolTip(this.linkLabelRestricted, "Click here to select the admins");
			this.linkLabelRestricted.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRestricted_LinkClicked);
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.label2.Location = new System.Drawing.Point(3, 3);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(113, 13);
			this.label2.TabIndex = 18;
			this.label2.Text = "Connected &Boxes:";
			// 
			// checkboxShareContent
			// 
			this.checkboxShareContent.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.checkboxShareContent.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.checkboxShareContent.Location = new System.Drawing.Point(6, 40);
			this.checkboxShareContent.Name = "checkboxShareContent";
			this.checkboxShareContent.Size = new System.Drawing.Size(124, 18);
			this.checkboxShareContent.TabIndex = 22;
			this.checkboxShareContent.Text = "&Share Content With";
			this.checkboxShareContent.CheckedChanged += new System.EventHandler(this.checkboxShareContent_CheckedChanged);
			// 
			// linkLabelEditMembers
			// 
			this.linkLabelEditMembers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabelEditMembers.AutoSize = true;
			this.linkLabelEditMembers.Font = new System.Drawing.Font("Tahoma", 8F);
			this.linkLabelEditMembers.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkLabelEditMembers.Location = new System.Drawing.Point(151, 124);
			this.linkLabelEditMembers.Name = "linkLabelEditMembers";
			this.linkLabelEditMembers.Size = new System.Drawing.Size(44, 13);
			this.linkLabelEditMembers.TabIndex = 24;
			this.linkLabelEditMembers.TabStop = true;
			this.linkLabelEditMembers.Text = "Edit List";
			this.linkLabelEditMembers.Click += new System.EventHandler(this.linkLabelEditMembers_Click);
			// 
			// contactsListBox1
			// 
			this.contactsListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.contactsListBox1.Background = backgroundEmpty1;
			this.contactsListBox1.Location = new System.Drawing.Point(6, 59);
			this.contactsListBox1.MultiSelect = true;
			this.contactsListBox1.Name = "contactsListBox1";
			this.contactsListBox1.RegisterControl = true;
			this.contactsListBox1.SelectedIndex = -1;
			this.contactsListBox1.ShowFilter = false;
			this.contactsListBox1.Size = new System.Drawing.Size(190, 62);
			this.contactsListBox1.TabIndex = 26;
			this.contactsListBox1.TabStop = false;
			this.contactsListBox1.TopIndex = 0;
			this.contactsListBox1.DoubleClickList += new System.EventHandler(this.contactsListBox1_DoubleClick);
			// 
			// checkBoxRestricted
			// 
			this.checkBoxRestricted.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.checkBoxRestricted.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkBoxRestricted.Font = new System.Drawing.Font("Tahoma", 8F);
			this.checkBoxRestricted.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.checkBoxRestricted.Location = new System.Drawing.Point(6, 120);
			this.checkBoxRestricted.Name = "checkBoxRestricted";
			this.checkBoxRestricted.Size = new System.Drawing.Size(69, 22);
			this.checkBoxRestricted.TabIndex = 23;
			this.checkBoxRestricted.Text = "&Restricted";
			this.checkBoxRestricted.UseVisualStyleBackColor = true;
			// 
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.panelRedirect);
			this.panelBottom.Controls.Add(this.checkBoxHidden);
			this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panelBottom.Location = new System.Drawing.Point(0, 186);
			this.panelBottom.Name = "panelBottom";
			this.panelBottom.Size = new System.Drawing.Size(202, 31);
			this.panelBottom.TabIndex = 33;
			// 
			// panelRedirect
			// 
			this.panelRedirect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.panelRedirect.Controls.Add(this.labelRedirectTo);
			this.panelRedirect.Controls.Add(this.linkRedirect);
			this.panelRedirect.Controls.Add(this.checkBoxRedirect);
			this.panelRedirect.Controls.Add(this.comboBoxRedirect);
			this.panelRedirect.Location = new System.Drawing.Point(58, 0);
			this.panelRedirect.Name = "panelRedirect";
			this.panelRedirect.Size = new System.Drawing.Size(144, 31);
			this.panelRedirect.TabIndex = 25;
			// 
			// labelRedirectTo
			// 
			this.labelRedirectTo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.labelRedirectTo.AutoEllipsis = true;
			this.labelRedirectTo.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelRedirectTo.Location = new System.Drawing.Point(78, 8);
			this.labelRedirectTo.Name = "labelRedirectTo";
			this.labelRedirectTo.Size = new System.Drawing.Size(56, 13);
			this.labelRedirectTo.TabIndex = 29;
			this.labelRedirectTo.TabStop = true;
			this.labelRedirectTo.Text = "tag to";
			this.toolTip1.SetToolTip(this.labelRedirectTo, "Click here to select the admins");
			this.labelRedirectTo.Visible = false;
			// 
			// linkRedirect
			// 
			this.linkRedirect.AutoSize = true;
			this.linkRedirect.Font = new System.Drawing.Font("Tahoma", 8F);
			this.linkRedirect.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
			this.linkRedirect.Location = new System.Drawing.Point(23, 8);
			this.linkRedirect.Name = "linkRedirect";
			this.linkRedirect.Size = new System.Drawing.Size(47, 13);
			this.linkRedirect.TabIndex = 28;
			this.linkRedirect.TabStop = true;
			this.linkRedirect.Text = "Redirect";
			this.toolTip1.SetToolTip(this.linkRedirect, "Click here to select the admins");
			this.linkRedirect.MouseUp += new System.Windows.Forms.MouseEventHandler(this.linkRedirect_MouseUp);
			// 
			// checkBoxRedirect
			// 
			this.checkBoxRedirect.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkBoxRedirect.Font = new System.Drawing.Font("Tahoma", 8F);
			this.checkBoxRedirect.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.checkBoxRedirect.Location = new System.Drawing.Point(9, 4);
			this.checkBoxRedirect.Name = "checkBoxRedirect";
			this.checkBoxRedirect.Size = new System.Drawing.Size(63, 22);
			this.checkBoxRedirect.TabIndex = 25;
			this.checkBoxRedirect.Text = "&Redirect";
			this.checkBoxRedirect.UseVisualStyleBackColor = true;
			// 
			// comboBoxRedirect
			// 
			this.comboBoxRedirect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.comboBoxRedirect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRedirect.FormattingEnabled = true;
			this.comboBoxRedirect.Location = new System.Drawing.Point(9, 5);
			this.comboBoxRedirect.Name = "comboBoxRedirect";
			this.comboBoxRedirect.Size = new System.Drawing.Size(130, 21);
			this.comboBoxRedirect.TabIndex = 16;
			this.comboBoxRedirect.Visible = false;
			this.comboBoxRedirect.DropDownClosed += new System.EventHandler(this.comboBoxRedirect_DropDownClosed);
			// 
			// checkBoxHidden
			// 
			this.checkBoxHidden.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.checkBoxHidden.Font = new System.Drawing.Font("Tahoma", 8F);
			this.checkBoxHidden.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.checkBoxHidden.Location = new System.Drawing.Point(6, 3);
			this.checkBoxHidden.Name = "checkBoxHidden";
			this.checkBoxHidden.Size = new System.Drawing.Size(61, 22);
			this.checkBoxHidden.TabIndex = 24;
			this.checkBoxHidden.Text = "&Hidden";
			this.checkBoxHidden.UseVisualStyleBackColor = true;
			// 
			// tagPrivacyControl1
			// 
			this.tagPrivacyControl1.CollaborationState = TagCollaboration.Me;
			this.tagPrivacyControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.tagPrivacyControl1.Location = new System.Drawing.Point(0, 0);
			this.tagPrivacyControl1.MinimumSize = new System.Drawing.Size(200, 38);
			this.tagPrivacyControl1.Name = "tagPrivacyControl1";
			this.tagPrivacyControl1.Size = new System.Drawing.Size(202, 38);
			this.tagPrivacyControl1.TabIndex = 1;
			this.tagPrivacyControl1.UpdateNofity += new System.EventHandler(this.tagPropertiesControl1_UpdateNofity);
			// 
			// TagCustomPropertiesControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.backgroundWorkspace);
			this.Controls.Add(this.tagPrivacyControl1);
			this.Name = "TagCustomPropertiesControl";
			this.Size = new System.Drawing.Size(202, 255);
			this.Load += new System.EventHandler(this.TagExPropertiesControl_Load);
			this.backgroundWorkspace.ResumeLayout(false);
			this.backgroundWorkspace.PerformLayout();
			this.panelKeywords.ResumeLayout(false);
			this.panelBottom.ResumeLayout(false);
			this.panelRedirect.ResumeLayout(false);
			this.panelRedirect.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
