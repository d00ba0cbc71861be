/*
 * Hosts the sidebar's content view together with lazily built stand-by, help, getting-started and
 * workspaces-feed panels layered over it. Data reaches the view either as a ready data provider
 * through LoadDataproviderUi, which queues LoadDataproviderUiImpl on the UI thread, or as object
 * and item IDs through the ProcessDataProviderBaseWorker overloads, whose shared BackgroundWorker
 * builds a provider via UIFacade and hands it to Ondatachanged. LoadUI then either shows the
 * content control or hides it and may fall back to the stand-by panel. The flags standByMode,
 * FLAG_UPDATING and _workspacesFeedControlOpened carry state between these paths.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

using QuariVia.Assistants;
using AlriTia.Auxilliary;
using AlriTia.SideBar.WorkspacesFeed;
using QuariVia.Data;
using QuariVia.Data.Classes;
using QuariVia.Extentions;
using QuariVia.Presentations;
using QuariVia.Widgets;
using AlriTia.Controls.Indi.Extra;
using AlriTia.Extra;
using AlriTia.Proxies;
using AlriTia.SideBar.ContentSidebar;
using Microsoft.Win32;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Runtime;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using AlriTia.SideBar;
using veltatra.Windows.Remote;
using Errors = Diagnostic.Errors;

namespace AlriTia.Controls.SideBar
{
   // Besides being a user control, the class serves ISideBarControl through the explicit members
   // at its end and takes its UIFacade through SetUIFacade.
   [UsingUIFacade(true)]
   [ToolboxItem(false)]
   [UIFacadeAssigned(false)]
    #region SideBarInterface
   public class SideBarControl : UserControl, ISideBarControl, IUseUIFacade
   {
      const bool SideBarDebugging = false; 
      const string StandByText = "";
      #region Member Variables

      #region UI Controls

      // parts
      private bool sidebarLoaded;
      /// <summary>
      /// Null until WorkspacesFeedControl first builds it; the handlers that may run before that
      /// read this field and check it for null.
      /// </summary>
      private SidebarInnerWorkspacesFeed workspacesFeedControl;
      /// <summary>
      /// Built on the first read of StandByPanel and then kept for reuse, since hiding it never
      /// disposes it.
      /// </summary>
      private SideBarStandByControl standByPanel;
      /// <summary>
      /// Built by HelpPanel, then disposed and reset to null when the panel closes, so each later
      /// request builds a new one.
      /// </summary>
      private SidebarHelpPanel helpPanel;
      /// <summary>
      /// Created by ShowGettingStartedPanel and, like the help panel, disposed and nulled again on
      /// close.
      /// </summary>
      private GettingStartedActionsPanel gettingStartedPanel;

      private Dictionary<long, int> _contactsToInvite;
      private FooterSyncControl footerControl1;
      private InviteControl inviteControl1;
      private SidebarContentControl sidebarContentControl1;
      #endregion
      #endregion

      #region SideBar Interface

      private UIFacade uiFacade;
      /// <summary>
      /// Set only through SetUIFacade; read by the panel getters and by worker_DoWork to build
      /// providers.
      /// </summary>
      public UIFacade UIFacade
      {
         get
         {
            return uiFacade;
         }
         private set
         {
            uiFacade = value;
         }
      }

      /// <summary>
      /// Passes the facade on to each child that already exists; the stand-by and help panels built
      /// later read UIFacade in their getters, so they receive whichever facade is current when
      /// they are created.
      /// </summary>
      public void SetUIFacade(UIFacade facade)
      {
         this.UIFacade = facade;
         if (sidebarContentControl1 != null) sidebarContentControl1.SetUIFacade(facade);
         if (footerControl1 != null) footerControl1.SetUIFacade(facade);
         if (standByPanel != null) standByPanel.SetUIFacade(UIFacade);
         if (helpPanel != null) helpPanel.SetUIFacade(UIFacade);
      }

      ~SideBarControl()
      {
         Debug.WriteLine("QuameLiaUI: SideBarControl: Finalize.");
      }

      /// <summary>
      /// Null when no provider has been stored yet or the stored one is null, as the worker's
      /// completion stores when creation produced nothing.
      /// </summary>
      public IBaseData LastHeaderElement
      {
         get
         {
            if (null != LastElementData)
               return LastElementData.CurrentElement;
            return null;
         }
      }

      #endregion

      #region SideBar AddIn

      //// Methods
      /// <summary>
      /// Member variable holding the last data provider received.
      /// </summary>
      private IQuameLiaCoreDataProvider lastElementData;
      /// <summary>
      /// Member variable holding the last data provider received.
      /// </summary>
      public IQuameLiaCoreDataProvider LastElementData
      {
         get { return lastElementData; }
         set { lastElementData = value; }
      }

      bool showMainMenu;
      public bool ShowMainMenu
      {
         get { return showMainMenu; }
         set { showMainMenu = value; }
      }

      bool showHistoryButtons;
      public bool ShowHistoryButtons
      {
         get { return showHistoryButtons; }
         set { showHistoryButtons = value; }
      }


      /// <summary>
      /// Providers that are null or have no element are ignored and leave LastElementData
      /// untouched; a disconnected one is still recorded as the last provider but is not loaded
      /// into the content control.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      void DoProcessDataProviderBase(IQuameLiaCoreDataProvider data)
      {
         if (data == null || data.ElementIsNull)
            return;
         LastElementData = data;
         if (data.IsCurrentElementDisconnected)
            return;
         ProcessDataProvider(data);
      }

      delegate void _Ondatachanged(IQuameLiaCoreDataProvider e);

      /// <summary>
      /// Signature used to queue LoadDataproviderUiImpl through BeginInvoke.
      /// </summary>
      delegate void _Ondatachanged2(IQuameLiaCoreDataProvider e, bool va);

      /// <summary>
      /// Runs on the UI thread from the BeginInvoke queue, so disposal is checked again: the
      /// control may have been disposed between queuing and running. Errors go to Errors.OnError
      /// instead of propagating out of the queued call.
      /// </summary>
      void LoadDataproviderUiImpl(IQuameLiaCoreDataProvider data, bool fCallLoadUi)
      {
         if (IsDisposed || Disposing)
         {
            return;
         }
         try
         {
            DoProcessDataProviderBase(data);
            if (fCallLoadUi)
               LoadUI(data);
         }
         catch (Exception ex)
         {
            Errors.OnError(this, ex);
         }
         finally
         {
         }
      }


      /// <summary>
      /// Always asynchronous, even on the UI thread, so the UI is not yet updated when this
      /// returns. BeginInvoke needs a window handle; before one exists the request is not queued at
      /// all and only a debug line is written.
      /// </summary>
      public void LoadDataproviderUi(IQuameLiaCoreDataProvider data, bool fCallLoadUi)
      {
         if (IsDisposed || Disposing) return;
         if (IsHandleCreated)
            BeginInvoke(new _Ondatachanged2(LoadDataproviderUiImpl), new object[] {data, fCallLoadUi});
         else
            Debug.WriteLine("control is not created yet, user interface unavailable");
      }

      /// <summary>
      /// Loads the provider into the content control and records its current element's ID as the
      /// selected header in WidgetPopulationAssistantClass.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      private void ProcessDataProvider(IQuameLiaCoreDataProvider data)
      {
         if (IsDisposed || Disposing)
            return;

         if (null != data)
            sidebarContentControl1.LoadDataProvider(data, true);

         if (data != null && null != data.CurrentElement)
            WidgetPopulationAssistantClass.Instance.SelectedHeaderID = data.CurrentElement.ID;
      }


      /// <summary>
      /// Stores the provider as the last one and on the content control before choosing between the
      /// content view and stand-by.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      [Updated("Dana", "30/12/2012", Comment = "Added disposed check.")]
      public void LoadUI(IQuameLiaCoreDataProvider data)
      {
         if (Disposing || IsDisposed)
            return;

         try
         {
            if (null == data)
               return;

            BaseContentClass header = data.CurrentElement;
            LastElementData = data;
            sidebarContentControl1.DataProvider = data;

            // A disconnected or empty element always hides the content control, but the stand-by
            // panel is shown only when the provider cannot connect; otherwise whatever panel is
            // already up stays as it is.
            if (data.IsCurrentElementDisconnected || data.ElementIsNull)
            {
               if (!data.CanConnect)
                  StandBy();
               if (sidebarContentControl1.Visible)
                  sidebarContentControl1.Visible = false;
               return;
            }

            // Hides a stand-by panel left from an earlier disconnected provider before the content
            // is loaded and shown.
            WakeUp();
            sidebarContentControl1.LoadUI(data);

            if (sidebarContentControl1.Visible == false)
               sidebarContentControl1.Visible = true;
            // Visible reads back false while the sidebar or a parent is hidden, because WinForms
            // reports effective visibility, so BringToFront runs only when the content is really
            // shown; it lifts the content above the lazily added panels.
            if (sidebarContentControl1.Visible == true)
               sidebarContentControl1.BringToFront();
         }
         catch (Exception ex)
         {
            Errors.OnError(this, ex);
         }
      }
      #endregion

      #region Content panel

      #region WorkspacesFeed feed control
      /// <summary>
      /// Flipped only by workspacesFeedTransition_Callback when an animation ends, so during an
      /// animation it still holds the state from before the toggle.
      /// </summary>
      bool _workspacesFeedControlOpened = false;

      /// <summary>
      /// Built on first use to fill the space between header and footer; for example, a 395-pixel
      /// sidebar with a 25-pixel footer and a 40-pixel header gives 330. It is anchored to the
      /// bottom and sides, starts hidden, and is positioned by the opening animation.
      /// </summary>
      private SidebarInnerWorkspacesFeed WorkspacesFeedControl
      {
         get
         {
            if (workspacesFeedControl == null)
            {
               workspacesFeedControl = new SidebarInnerWorkspacesFeed
                                          {
                                             Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right),
                                             Dock = DockStyle.None,
                                             Location = new Point(0, 0),
                                             Visible = false,
                                             Size = new Size(Width, Height - sidebarContentControl1.HeaderControlHeight - footerControl1.Height),
                                             CloseButtonVisible =  true
                                          };

               workspacesFeedControl.VisibleChanged += workspacesFeedControl_VisibleChanged;
               workspacesFeedControl.CloseClick += new EventHandler(workspacesFeedControl_CloseClick);
               Controls.Add(workspacesFeedControl);

            }
            return workspacesFeedControl;
         }
      }


      /// <summary>
      /// Routes the feed's own close button through the same animated toggle as the footer buttons.
      /// </summary>
      private void workspacesFeedControl_CloseClick(object sender, EventArgs e)
      {        
         ToggleWorkspacesFeedControl(); 
      }



      /// <summary>
      /// Stops/Starts Workspaces feed synchronization triggering by changes in its visibility.
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      void workspacesFeedControl_VisibleChanged(object sender, EventArgs e)
      {
         // Marshals to the UI thread with a blocking Invoke, then starts or stops feed
         // synchronization to match visibility and saves that state in Configuration.Instance. The
         // opening path in ToggleWorkspacesFeedControl also calls StartSync itself before setting
         // Visible.
         if(workspacesFeedControl == null || workspacesFeedControl.Disposing || workspacesFeedControl.IsDisposed) return;

         if(InvokeRequired)
         {
            EventHandler handler = workspacesFeedControl_VisibleChanged;
            Invoke(handler,new object[]{sender, e});
         } else
         {
            if(workspacesFeedControl.Visible)
            {
               workspacesFeedControl.StartSync();
               Configuration.Instance.LastWorkspaceFeedState = true;
            }
            else
            {
               workspacesFeedControl.StopStync();
               Configuration.Instance.LastWorkspaceFeedState = false;
            }
         }
      }

      public int HeaderControlHeight
      {
         get { return sidebarContentControl1.HeaderControlHeight; }
      }

      public int FooterControlHeight
      {
         get { return footerControl1.Height; }
      }


      /// <summary>
      /// Each call builds a fresh ControlTransition. Closing animates Height to zero and leaves
      /// hiding to the callback; opening keeps the bottom edge on the footer's top while the feed
      /// grows upward, e.g. footer Top 370 and DesiredHeight 200 move Top from 370 to 170 while
      /// Height goes from 0 to 200.
      /// </summary>
      public void ToggleWorkspacesFeedControl()
      {
         ControlTransition transition = new ControlTransition();

         var transitionsList = new List<ControlTransition.TransitionedPropertyInfo>(2);
         if(_workspacesFeedControlOpened)
         {
            // DesiredHeight is listed with equal start and end values, so it is carried through
            // the animation unchanged.
            transitionsList.Add(new ControlTransition.TransitionedPropertyInfo() {Target = WorkspacesFeedControl, PropertyName = "DesiredHeight", InitialValue = WorkspacesFeedControl.DesiredHeight, EndValue = WorkspacesFeedControl.DesiredHeight});
            transitionsList.Add(new ControlTransition.TransitionedPropertyInfo() {Target = WorkspacesFeedControl, PropertyName = "Height", InitialValue = WorkspacesFeedControl.Height, EndValue = 0});
         }
         else
         {
            // On the first opening the designed Height becomes DesiredHeight and the control
            // collapses to zero so it can grow from nothing.
            if(WorkspacesFeedControl.DesiredHeight == 0)
            {
               WorkspacesFeedControl.DesiredHeight = WorkspacesFeedControl.Height;
               WorkspacesFeedControl.Height = 0;
            }

            transitionsList.Add(new ControlTransition.TransitionedPropertyInfo() { Target = WorkspacesFeedControl, PropertyName = "DesiredHeight", InitialValue = WorkspacesFeedControl.DesiredHeight, EndValue = WorkspacesFeedControl.DesiredHeight });
            transitionsList.Add(new ControlTransition.TransitionedPropertyInfo() { Target = WorkspacesFeedControl, PropertyName = "Top", InitialValue = footerControl1.Top, EndValue = footerControl1.Top - Convert.ToInt32(WorkspacesFeedControl.DesiredHeight) });
            transitionsList.Add(new ControlTransition.TransitionedPropertyInfo() { Target = WorkspacesFeedControl, PropertyName = "Height", InitialValue = WorkspacesFeedControl.Height, EndValue = Convert.ToInt32(WorkspacesFeedControl.DesiredHeight) });


            // Sync starts and the feed becomes visible before the animation begins, so it is on
            // screen and on top while it grows.
            WorkspacesFeedControl.StartSync();
            WorkspacesFeedControl.Visible = true;
            WorkspacesFeedControl.BringToFront(); 
         }

         transition.PropertiesChanges = transitionsList;
         transition.Callback += workspacesFeedTransition_Callback;
         transition.Start();
         
      }

      /// <summary>
      /// When called off the UI thread, the work is re-run there through Invoke. Only here does the
      /// open flag flip; after a closing animation the feed is hidden, and the handler detaches
      /// from this transition because every toggle subscribes to a new one.
      /// </summary>
      private void workspacesFeedTransition_Callback(object sender, EventArgs e)
      {
         // If the feed control is gone, the open flag is left unchanged.
         if (workspacesFeedControl == null || workspacesFeedControl.Disposing || workspacesFeedControl.IsDisposed) return;
         if(InvokeRequired)
         {
            EventHandler handler = workspacesFeedTransition_Callback;
            Invoke(handler,new object[]{sender, e});
         } else
         {
            if (_workspacesFeedControlOpened)
               WorkspacesFeedControl.Visible = false;

               _workspacesFeedControlOpened = !_workspacesFeedControlOpened;

                ControlTransition transition = (ControlTransition) sender;
                transition.Callback -= workspacesFeedTransition_Callback;
            }
         }


      #endregion

      #endregion

      #region Buttons

      /// <summary>
      /// When SwitchToRecentChangesMode returns true the click can only open the feed; when it
      /// returns false the click toggles it, closing an open feed. The property call builds the
      /// control if needed, so the field read after it is not null.
      /// </summary>
      private void footerControl1_OpenCloseFeedClick(object sender, EventArgs e)
      {
         if (WorkspacesFeedControl.SwitchToRecentChangesMode())
         {
            if (!workspacesFeedControl.Visible)
               ToggleWorkspacesFeedControl();
         }
         else
         {
            ToggleWorkspacesFeedControl();
         }
      }

      /// <summary>
      /// Same rule as the recent-changes button, using SwitchToMostUsedWorkspaces.
      /// </summary>
      private void footerControl1_OpenCloseMostUsedWorkspacesFeedClick(object sender, EventArgs e)
      {
         if (WorkspacesFeedControl.SwitchToMostUsedWorkspaces())
         {
            if (!workspacesFeedControl.Visible)
               ToggleWorkspacesFeedControl();
         }
         else
         {
            ToggleWorkspacesFeedControl();
         }
      }      

      #endregion


      #region Variables
      /// <summary>
      /// True while the stand-by panel has been put up by StandBy, StandByDisconnected or
      /// SetNotRegisteredMode; WakeUp hides the panel only when this is set.
      /// </summary>
      bool standByMode = false;
      bool showingHelp = false;
      bool showingGettingStarted = false;
      long _contactsToInviteForElementId = -1;

      /// <summary>
      /// One worker is shared by every ProcessDataProviderBaseWorker overload, so at most one
      /// provider load runs at a time; a new request while it is busy only asks for cancellation.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      private readonly BackgroundWorker worker = new BackgroundWorker { WorkerSupportsCancellation = true };

      /// <summary>
      /// The worker handlers are attached once here; the getting-started panel appears unless
      /// Configuration hides it.
      /// </summary>
      public SideBarControl()
      {
         InitializeComponent();
         StandByAsWorkspacesFeed = true;
         if (!DesignMode)
         {
            if (!Configuration.Instance.HideGettingStarted)
               ShowGettingStartedPanel();
         }

         worker.DoWork += worker_DoWork;
         worker.RunWorkerCompleted += worker_RunWorkerCompleted;
      }

      /// <summary>
      /// Guards against a repeated Load; it only records that loading happened.
      /// </summary>
      void SideBarControl_Load(object sender, EventArgs e)
      {
         if (sidebarLoaded) return;
         sidebarLoaded = true;
      }

      [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "LockWindowUpdate")]
      private static extern bool LockWindowUpdate(IntPtr H);
      #endregion

      #region StandByMode

      /// <summary>
      /// Does nothing outside stand-by mode; otherwise it clears the flag and hides the reusable
      /// stand-by panel.
      /// </summary>
      public void WakeUp()
      {
         if (!standByMode)
            return;
         standByMode = false;
         HideStandByPanel();
      }

      /// <summary>
      /// Built on first read and sized to everything above the footer less one pixel, e.g. 395
      /// minus 25 minus 1 gives 369, the content control's designed height. Anchoring on all sides
      /// keeps it matched when the sidebar resizes; its help link opens the help panel.
      /// </summary>
      [Browsable(false)]
      public SideBarStandByControl StandByPanel
      {
         get
         {
            if (standByPanel == null)
            {
               SuspendLayout();
               standByPanel = new SideBarStandByControl();
               standByPanel.SetUIFacade(UIFacade);
               standByPanel.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
               standByPanel.BackColor = Color.Transparent;
               standByPanel.Name = "standByPanel";
               standByPanel.Location = new System.Drawing.Point(0, 0);
               standByPanel.Size = new Size(Width, Height - footerControl1.Height - 1);
               standByPanel.TabIndex = 4;
               standByPanel.HelpClick += standByPanel_HelpClick;
               Controls.Add(standByPanel);
               standByPanel.BringToFront();
               ResumeLayout(true);
            }
            return standByPanel;
         }
      }


      void standByPanel_HelpClick(object sender, EventArgs e)
      {
         ShowHelpPanel();
      }

      /// <summary>
      /// Hides the panel and sends it behind the content instead of disposing it, so the next
      /// StandBy reuses it.
      /// </summary>
      void HideStandByPanel()
      {
         if (standByPanel == null)
            return;
         standByPanel.Visible = false;
         standByPanel.SendToBack();
      }
      #endregion

      #region Public methods

      bool standByAsWorkspacesFeed;
      public bool StandByAsWorkspacesFeed
      {
         get { return standByAsWorkspacesFeed; }
         set { standByAsWorkspacesFeed = value; }
      }


      /// <summary>
      /// Event-handler form; like the parameterless and bool overloads below, it ends in
      /// StandBy(string, string) with empty title and text.
      /// </summary>
      public void StandBy(object sender, EventArgs e)
      {
         StandBy();
      }

      public void StandBy()
      {
         StandBy(false);
      }

      public void StandBy(bool force)
      {
         StandBy(string.Empty, "");
      }


      /// <summary>
      /// Hides the content and shows the stand-by panel with the content control's current
      /// provider; a null text falls back to the TextsResources empty-sidebar text, and the whole
      /// sidebar is then brought in front of its siblings.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      public void StandBy(string title, string standByText)
      {
         sidebarContentControl1.Visible = false;
         SuspendLayout();
         // Reading StandByPanel builds the panel if needed, so the standByPanel field used on the
         // following lines is not null.
         StandByPanel.LoadDataProvider(sidebarContentControl1.DataProvider);
         standByPanel.LoadUI(false);

         standByMode = true;
         standByPanel.Visible = true;
         standByPanel.BringToFront();
         standByPanel.StandBy();

         standByPanel.StandByText = standByText ?? TextsResources.Instance.GetEmptySidebarText();
         ResumeLayout(false);
         BringToFront();
      }

       /// <summary>
       /// Differs from StandBy in order and loading: the panel is shown first and then loaded with
       /// LoadUI(true), and its StandBy method is not called.
       /// </summary>
       [Updated("Alex", "24/10/2012")]
      public void StandByDisconnected(string title, string standByText)
      {
         sidebarContentControl1.Visible = false;
         SuspendLayout();
         StandByPanel.LoadDataProvider(sidebarContentControl1.DataProvider);

         standByMode = true;
         standByPanel.Visible = true;
         standByPanel.BringToFront();
         standByPanel.LoadUI(true);
         standByPanel.StandByText = standByText ?? TextsResources.Instance.GetEmptySidebarText();
         ResumeLayout(false);
         BringToFront();
      }

      #endregion

      #region HelpPanel

      /// <summary>
      /// Built on first read and sized to the whole control, footer included, unlike the stand-by
      /// panel; it is added last and brought to the front.
      /// </summary>
      [Browsable(false)]
      public SidebarHelpPanel HelpPanel
      {
         get
         {
            if (helpPanel == null)
            {
               SuspendLayout();
               helpPanel = new SidebarHelpPanel();
               helpPanel.SetUIFacade(UIFacade);
               helpPanel.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
               helpPanel.BackColor = Color.Transparent;
               helpPanel.Name = "helpPanel";
               helpPanel.Location = new System.Drawing.Point(0, 0);
               helpPanel.Size = Size;
               helpPanel.TabIndex = 4;
               Controls.Add(helpPanel);
               helpPanel.BringToFront();
               helpPanel.Close += helpPanel_Close;
               ResumeLayout(true);
            }
            return helpPanel;
         }
      }


      /// <summary>
      /// The panel is removed and disposed rather than hidden, so the next ShowHelpPanel builds a
      /// fresh one that takes the facade current at that time.
      /// </summary>
      void helpPanel_Close(object sender, EventArgs e)
      {
         showingHelp = false;
         HelpPanel.Visible = false;
         Controls.Remove(helpPanel);
         helpPanel.Dispose();
         helpPanel = null;
      }

      void sidebarContentControl1_HelpPanelRequest(object sender, EventArgs e)
      {
         ShowHelpPanel();
      }

      /// <summary>
      /// Reading HelpPanel creates the panel on first use, which already brings it to the front.
      /// </summary>
      void ShowHelpPanel()
      {
         HelpPanel.Visible = true;
         showingHelp = true;
      }
      #endregion

      #region GettingStarted

      /// <summary>
      /// Does nothing when the panel exists and is marked as showing; an existing panel is simply
      /// made visible again, and a new one is docked to the top at 96 pixels high.
      /// </summary>
      void ShowGettingStartedPanel()
      {
         if (gettingStartedPanel != null)
         {
            if (showingGettingStarted)
               return;
            gettingStartedPanel.Visible = true;
         }
         else
         {
            gettingStartedPanel = new GettingStartedActionsPanel();
            gettingStartedPanel.Dock = DockStyle.Top;
            gettingStartedPanel.Name = "gettingStartedActionsPanel";
            gettingStartedPanel.Size = new Size(200, 96);
            gettingStartedPanel.TabIndex = 0;
            gettingStartedPanel.Close += gettingStatrtedPanel_Close;
            gettingStartedPanel.ShowMoreLinkClicked += gettingStartedActionsPanel_ShowMoreLinkClicked;
            SuspendLayout();
            Controls.Add(gettingStartedPanel);
            gettingStartedPanel.BringToFront();
            ResumeLayout(true);
         }
      }

      void gettingStartedActionsPanel_ShowMoreLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
      {
         ShowHelpPanel();
      }

      /// <summary>
      /// Disposes the panel and drops the field so a later ShowGettingStartedPanel creates a new
      /// one; layout stays suspended until the control is removed.
      /// </summary>
      void gettingStatrtedPanel_Close(object sender, EventArgs e)
      {
         SuspendLayout();
         showingGettingStarted = false;
         gettingStartedPanel.Visible = false;
         Controls.Remove(gettingStartedPanel);
         gettingStartedPanel.Dispose();
         gettingStartedPanel = null;
         ResumeLayout();
      }
      #endregion

      #region Methods

      public void InitSideBar()
      {
         DebugT.WriteLine("SideBarControlInit : Side Bar");
      }

      /// <summary>
      /// Clearing the flag and then queuing StandBy refreshes the stand-by panel on the UI thread,
      /// and StandBy sets the flag again. Without a window handle nothing is queued.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      public void AfterRegistration(object sender, EventArgs e)
      {
         if (IsHandleCreated)
         {
            standByMode = false;
            BeginInvoke(new MethodInvoker(StandBy));
         }
      }

      /// <summary>
      /// Runs synchronously and has to be called on the UI thread; it puts the stand-by panel in
      /// its not-registered state but, unlike StandBy, leaves the content control's visibility
      /// alone.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      public void SetNotRegisteredMode()
      {
         SuspendLayout();
         standByMode = true;
         StandByPanel.Visible = true;
         StandByPanel.StandByNotRegistered();
         ResumeLayout(true);
      }

      #endregion


      #region Invite Control Methods

      void OnInviteCloseMouseClick(object sender, EventArgs e)
      {
      }

      KeyValuePair<long, int>? GetNextContactToInvite(BaseContentClass element)
      {

         return null;
      }

      [Conditional("INVITATION_ENABLED")]
      void ReloadOrHideInvitePanel()
      {
      }

      /// <summary>
      /// Set while an update-driven load from ProcessDataProviderBaseUpdatedWorker is pending;
      /// worker_DoWork reads it to pick the longer delay, and the ElementID overload reads it to
      /// avoid cancelling such a load.
      /// </summary>
      bool flagUpdating;
      bool FLAG_UPDATING
      {
         get { return flagUpdating; }
         set
         {
            flagUpdating = value;
         }
      }

      #endregion

      #region Background worker

      /// <summary>
      /// FLAG_UPDATING blocks further update events until the update ends: it is cleared at once
      /// when no load runs, otherwise in worker_RunWorkerCompleted.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      public void ProcessDataProviderBaseUpdatedWorker(DataUpdateEventsArgs data)
      {
         if (null == data) return;
         if (FLAG_UPDATING)
         {
            return;
         }
         FLAG_UPDATING = true;
         ProcessDataProviderBaseWorker(data.ObjectID, data.ItemID);
         // Right after a load starts, IsBusy is true, so the flag stays set until completion. When
         // the call only cancelled a running load, IsBusy is also still true and the flag is
         // cleared by that load's cancelled completion; these IDs are not queued again.
         if (!worker.IsBusy)
            FLAG_UPDATING = false;

      }


      /// <summary>
      /// Unpacks the package and applies the same filtering as the ID overload.
      /// </summary>
      [Updated("Alex", "22/10/2012")]
      public void ProcessDataProviderBaseWorker(SidebarDataPackage data)
      {
         if (null == data) return;
         ProcessDataProviderBaseWorker(data.ObjectID, data.ItemID);
      }


      /// <summary>
      /// A busy worker is only asked to cancel, and this request's own IDs are dropped; an idle
      /// worker starts only for non-zero IDs whose object is a document, task, e-mail or meeting.
      /// The setProp call before starting is reset to false in the non-cancelled completion.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      public void ProcessDataProviderBaseWorker(long objectId, long itemId)
      {
         if (worker.CancellationPending == true) return;
         if (worker.IsBusy == true)
         {
            worker.CancelAsync();
         }
         else
         {
            if (objectId == 0 || itemId == 0)
            {
               return;
            }

            switch (objectId)
            {
               case (long)SystemObjects.Documents:
               case (long)SystemObjects.Tasks:
               case (long)SystemObjects.EMails:
               case (long)SystemObjects.Meetings:
                  break;
               default:
                  return;
            }
            CCHRNServer.ESource32.setProp(17, true);
            worker.RunWorkerAsync(new ElementID { objectId = objectId, itemId = itemId });
         }
      }

      /// <summary>
      /// Skips the ID checks and setProp of the other overload; while an update-driven load runs, a
      /// busy worker is left alone instead of cancelled.
      /// </summary>
      [Updated("Alex", "22/10/2012")]
      public void ProcessDataProviderBaseWorker(ElementID data)
      {
         if (worker.CancellationPending == true) return;
         if (worker.IsBusy == true)
         {
            if (!FLAG_UPDATING)
            {
               worker.CancelAsync();
            }
         } else worker.RunWorkerAsync(data);
      }

      #region struct ElementID
      /// <summary>
      /// Passed boxed as the worker argument; worker_DoWork ignores any other argument type.
      /// </summary>
      public struct ElementID
      {
         public long itemId;
         public long objectId;
      }
      #endregion

      // here is where all the updating actually happens
      [Updated("Alex", "24/10/2012")]
      void worker_DoWork(object sender, DoWorkEventArgs e)
      {
         if (e.Argument is ElementID)
         {
            System.Threading.Thread.Sleep(FLAG_UPDATING ? 1000 : 200);
            var elementId = (ElementID)e.Argument;


            bool cancelled = worker.CancellationPending;
            
            if (cancelled == false)
            {
               try
               {
                 e.Result = UIFacade.CreateDataProviderInstance(elementId.objectId, elementId.itemId);
               }
               catch (Exception ex)
               {
                  Debug.WriteLine(ex.Message);
               }
            }
         }
         // Reporting cancellation makes the completion handler see Cancelled and return before
         // reading Result, which throws for a cancelled run.
         e.Cancel = worker.CancellationPending;
      }

      /// <summary>
      /// Raised on the thread that started the worker. Cancelled runs only clear FLAG_UPDATING;
      /// otherwise the result, possibly null, becomes LastElementData and is passed on.
      /// </summary>
      [Updated("Alex", "24/10/2012")]
      void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
      {

         IntPtr ptr = IntPtr.Zero;
         if (e.Cancelled == true)
         {
            FLAG_UPDATING = false;
            return;
         }
         if (IsDisposed || Disposing)
         return;
         // Reading Handle creates the window handle if it is missing, so the IsHandleCreated check
         // in LoadDataproviderUi passes and the load is queued.
         if (!IsHandleCreated)
            ptr = Handle;
         var data = e.Result as IQuameLiaCoreDataProvider;
         LastElementData = data;
         Ondatachanged(data);
         // Cleared once the UI load is queued, before that load runs.
         FLAG_UPDATING = false;
         CCHRNServer.ESource32.setProp(17, false);
      }
      #endregion

      /// <summary>
      /// Null providers are dropped here, so a creation that produced nothing changes nothing on
      /// screen.
      /// </summary>
      void Ondatachanged(IQuameLiaCoreDataProvider e)
      {
         if (null == e)
         {
            return;
         }
         try
         {
            LoadDataproviderUi(e, true);
         }
         catch (Exception ex)
         {
            Errors.OnError(this, ex);
         }
      }
    #endregion

      #region Component Designer generated code
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         Debug.WriteLine(">>>>>>>> NEW SIDEBAR <<<<<<<<<<");
         this.footerControl1 = new AlriTia.SideBar.FooterSyncControl();
         this.inviteControl1 = new InviteControl();
         this.sidebarContentControl1 = new AlriTia.SideBar.ContentSidebar.SidebarContentControl();
         this.SuspendLayout();
         //
         // footerControl1
         //
         this.footerControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.footerControl1.Location = new System.Drawing.Point(0, 370);
         this.footerControl1.MinimumSize = new System.Drawing.Size(235, 25);
         this.footerControl1.Name = "footerControl1";
         this.footerControl1.Size = new System.Drawing.Size(235, 25);
         this.footerControl1.TabIndex = 3;
         this.footerControl1.OpenCloseNotificationsFeedClick += new System.EventHandler(this.footerControl1_OpenCloseFeedClick);
         this.footerControl1.OpenCloseMostUsedWorkspacesFeedClick += new System.EventHandler(this.footerControl1_OpenCloseMostUsedWorkspacesFeedClick);
         //
         // inviteControl1
         //
         this.inviteControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
         this.inviteControl1.Location = new System.Drawing.Point(0, 338);
         this.inviteControl1.BackColor = System.Drawing.Color.White;
         this.inviteControl1.MinimumSize = new System.Drawing.Size(235, 37);
         this.inviteControl1.Name = "inviteControl1";
         this.inviteControl1.Size = new System.Drawing.Size(235, 37);
         this.inviteControl1.TabIndex = 2;
         this.inviteControl1.CloseRequest += new System.EventHandler(this.OnInviteCloseMouseClick);
         //
         // sidebarContentControl1
         //
         this.sidebarContentControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                     | System.Windows.Forms.AnchorStyles.Left)
                     | System.Windows.Forms.AnchorStyles.Right)));
         this.sidebarContentControl1.Location = new System.Drawing.Point(0, 0);
         this.sidebarContentControl1.Name = "sidebarContentControl1";
         this.sidebarContentControl1.Size = new System.Drawing.Size(235, 369);
         this.sidebarContentControl1.TabIndex = 5;
         this.sidebarContentControl1.Visible = false;
         this.sidebarContentControl1.HelpPanelRequest += new System.EventHandler(this.sidebarContentControl1_HelpPanelRequest);
         //
         // SideBarControl
         //
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.footerControl1);
         this.Controls.Add(this.sidebarContentControl1);
         this.Cursor = System.Windows.Forms.Cursors.Arrow;
         this.MinimumSize = new System.Drawing.Size(235, 350);
         this.Name = "SideBarControl";
         this.Size = new System.Drawing.Size(235, 395);
         this.Load += new System.EventHandler(this.SideBarControl_Load);
         this.ResumeLayout(false);
      }
      #endregion


      #endregion

      /// <summary>
      /// The explicit ISideBarControl members forward to the control's own Location, Width and
      /// PointToScreen.
      /// </summary>
      System.Drawing.Point ISideBarControl.Location
      {
         get { return Location; }
      }
      int ISideBarControl.Width
      {
         get { return Width; }
      }
      System.Drawing.Point ISideBarControl.PointToScreen(System.Drawing.Point a) => PointToScreen(a);
   }
}
