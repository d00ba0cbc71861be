/*
 * Hosts three labelled settings tabs inside a TabsAreaControl and paints them over a stretched
 * background image. The constructor builds the tabs, passes them to the tabs area, and hooks each
 * tab's SelectedEvent so that choosing a tab updates CurrentTabIndex and CurrentTab and repaints.
 * The three public events forward subscriptions straight to the matching tab's SelectedEvent, so
 * they depend on the constructor having assigned the tab fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using AlriTia.Controls.Complex.Tabs;
using AlriTia.Properties;
using UIInfrastructure.Strategies;
using UIInfrastructure.StandAloneControls;

using Background=UIInfrastructure.Strategies.Background;

namespace AlriTia.Windows.GettingStarted.SettingsPage
{
    [ToolboxItem(false)]
    internal class WizardSettingsInnerTabs : LinkControlsContainerControl
    {
        private readonly TabsAreaControl tabsArea;

        private List<TabsAreaControl.ExTabControl> tabs;

        private TabsAreaControl.ExTabTextControl tabGeneral;

        public event EventHandler GeneralTabSelect
        {
            add { tabGeneral.SelectedEvent += value; }
            remove { tabGeneral.SelectedEvent -= value; }
        }

        private TabsAreaControl.ExTabTextControl tabOutlook;

        public event EventHandler OutlookTabSelect
        {
            add { tabOutlook.SelectedEvent += value; }
            remove { tabOutlook.SelectedEvent -= value; }
        }

        private TabsAreaControl.ExTabTextControl tabWindows;

        public event EventHandler WindowsTabSelect
        {
            add { tabWindows.SelectedEvent += value; }
            remove { tabWindows.SelectedEvent -= value; }
        }

        private readonly Background background =
            FactoryBackgrounds.StrechedImage(Resources.tabs_bkg);

        public WizardSettingsInnerTabs()
        {
            tabGeneral =
                new TabsAreaControl.ExTabTextControl(1,
                                                     new Rectangle(new Point(0, 0), new Size(130, 18)),
                                                     " General Settings")
                {
                    Description = "General Settings"
                };

            tabOutlook =
                new TabsAreaControl.ExTabTextControl(0,
                                                     new Rectangle(new Point(0, 0), new Size(130, 18)),
                                                     " Outlook Settings")
                {
                    Description = "Outlook Settings"
                };

            tabWindows =
                new TabsAreaControl.ExTabTextControl(0,
                                                     new Rectangle(new Point(0, 0), new Size(130, 18)),
                                                     " Windows Settings")
                {
                    Description = "Windows Settings"
                };

            // List order fixes each tab's index: General is 0, Outlook is 1 and Windows is 2.
            // These are the values CurrentTabIndex reports.
            tabs =
                new List<TabsAreaControl.ExTabControl>
                {
                    tabGeneral, tabOutlook, tabWindows
                };

            tabsArea = new TabsAreaControl(new Point(0, 0), tabs);

            controlsContainer.Add(tabsArea);

            {
                var i = 0;
                tabs.ForEach(tab =>
                {
                    // Each closure copies the counter into its own local. Capturing i directly
                    // would leave every handler reading 3, the counter's value once the loop ends.
                    var tabIndex = i;
                    tab.SelectedEvent += (a, b) =>
                    {
                        CurrentTabIndex = tabIndex;
                        CurrentTab = tab;
                        InvalidateDoubleBuffered();
                    };
                    i++;
                });
            }
            // Sets the starting tab without raising any event. CurrentTabIndex keeps its default
            // of 0, which matches General's position in the list.
            CurrentTab = tabGeneral;
        }

        public int CurrentTabIndex { get; private set; }

        public TabsAreaControl.ExTabControl CurrentTab { get; private set; }

        public System.Collections.ObjectModel.ReadOnlyCollection<TabsAreaControl.ExTabControl> Tabs
        {
            get
            {
                // Wraps the list so callers can read the tabs but cannot add, remove or reorder
                // them.
                return tabs.AsReadOnly();
            }
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The background is stretched to DisplayRectangle, so a resize needs a full repaint.
            InvalidateDoubleBuffered();
        }

        [System.Diagnostics.DebuggerStepThrough]
        public override void Draw(Graphics graphics)
        {
            // The background is drawn before base.Draw so that the content drawn by the base class
            // lands on top of it.
            background.Draw(graphics, DisplayRectangle);

            base.Draw(graphics);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The background is released only on an explicit Dispose call, not when disposing
                // is false.
                background.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleDimensions = new SizeF(6F, 13F);
            BackColor = Color.FromArgb(113, 149, 197);
            BorderStyle = BorderStyle.FixedSingle;
            Name = "WizardSettingsInnerTabs";
            Padding = new Padding(0, 0, 0, 3);
            Size = new Size(196, 25);
            ResumeLayout(false);
        }

        #endregion
    }
}
