/*
 * Draws a two-tab strip (mail and document icons) as a custom control and reports tab changes.
 * OnPaint rebuilds an off-screen bitmap only when the control was invalidated or its client size
 * changed, and otherwise copies the cached bitmap to the screen. The tab strip is built left to
 * right by tiling background images up to a fixed width, adding edge images and drawing each tab's
 * icon. A click is mapped to a tab by fixed 44-pixel slots. Changing the selection raises
 * TabChangedEvent, whose public accessor records each handler in a list and forwards it to the
 * backing event that OnTabChangedEvent raises.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AlriTia.Extra;

namespace AlriTia.SideBar.ContentSidebar
{
    public class SidebarContentTabs : Control
    {

        #region Tabs Logic

        #region Events
        #region Private

        /// <summary>
        /// Bounds both the drawing loop and the click slots. tabImages and TabsEnum each have
        /// exactly this many entries.
        /// </summary>
        private const int numberOfTabs = 2;
        /// <summary>
        /// Minimum width tiled with background before a tab's right-edge image is drawn. Tiling
        /// stops at the first step that reaches or passes it, so a 12-pixel tile gives 0, 12, 24,
        /// 36 and ends at 48.
        /// </summary>
        private const int tabWidth = 40;
        /// <summary>
        /// Click slot width. With two tabs, clicks at x of 88 or more select nothing.
        /// </summary>
        private const int tabWidthFull = 44;

        #endregion Private

        #region Protected

        /// <summary>
        /// Any Invalidate call, including one from outside the control, marks the cached bitmap
        /// stale. Without this, such repaints would only copy the old image.
        /// </summary>
        protected override void OnInvalidated(InvalidateEventArgs e)
        {
            invalidated = true;
            base.OnInvalidated(e);
        }

        [System.Diagnostics.DebuggerStepThrough]
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            if (Disposing || IsDisposed || pe.ClipRectangle.IsEmpty)
                return;

            // The first paint always rebuilds, because currentSize starts as Size.Empty and
            // invalidated starts as true.
            if (invalidated || !currentSize.Equals(ClientSize))
            {
		        if (pe.ClipRectangle.IsEmpty)
		        {
			        return;
		        }

                currentSize = ClientSize;

                // The old bitmap is released before it is replaced. The 1x1 initial bitmap makes
                // this safe on the first rebuild.
                buffer.Dispose();
                var width = ClientSize.Width;
                var height = ClientSize.Height;
                buffer = new Bitmap(width, height, pe.Graphics);

                // Edge and background images are loaded on every rebuild and released after
                // drawing. tabBkg is the same object as mainTabImage, so disposing tabBkg also
                // releases the image used for the trailing fill.
                Image mainTabImage = AlriTia.Extra.More.GetImage("tabs_bkg.png");
                Image tabLeftImage = AlriTia.Extra.More.GetImage("tabs_left_selected.png");
                int selectedTabLeftWidth = tabLeftImage.Width;
                Image tabSelectedBkg = AlriTia.Extra.More.GetImage("tabs_bkg_selected.png");
                Image tabBkg = mainTabImage;
                int tabBkgWidth = tabBkg.Width;
                int selectedTabBkgWidth = tabSelectedBkg.Width;
                Image selectedTabRightImage = AlriTia.Extra.More.GetImage("tabs_right_selected.png");
                int selectedTabRWidth = selectedTabRightImage.Width;
                Image tabRImage = AlriTia.Extra.More.GetImage("tabs_right.png");
                int tabRWidth = tabRImage.Width;

                using (var g = Graphics.FromImage(buffer))
                {
                    // Running left edge for the next image. Each tab moves it past its background
                    // and edge images.
                    int x = 0;

                    Image tabImage = tabImages[0];

                    // Only the first tab's selected look lacks a left-edge image. Later selected
                    // tabs draw tabLeftImage first.
                    if (tabSelectedIndex == 0)
                    {
                        #region Emails

                        while ((x) < tabWidth)
                        {
                            g.DrawImage(tabSelectedBkg, x, 0, selectedTabBkgWidth, height);
                            x += selectedTabBkgWidth;
                        }

                        g.DrawImage(selectedTabRightImage, x, 0, selectedTabRWidth, height);
                        x += selectedTabRWidth;

                        #endregion
                    }
                    else
                    {
                        #region Emails

                        while ((x) < tabWidth)
                        {
                            g.DrawImage(tabBkg, (x), 0, tabBkgWidth, height);
                            x += tabBkgWidth;
                        }

                        g.DrawImage(tabRImage, x, 0, tabRWidth, height);
                        x += tabRWidth;

                        #endregion
                    }

                    // The icon is placed relative to the tab's right end: 34 pixels left of x and
                    // 3 pixels down.
                    g.DrawImage(tabImage, x - 34, 3, tabImage.Width, tabImage.Height);


                    for (int i = 1; i < numberOfTabs; i++)
                    {
                        tabImage = tabImages[i];


                        int j = 0;

                        if (tabSelectedIndex == i)
                        {
                            #region Document

                            g.DrawImage(tabLeftImage, x, 0, selectedTabLeftWidth, height);
                            x += selectedTabLeftWidth;

                            // The x terms cancel, so this loops while j is less than tabWidth. j
                            // counts the tiled width of this tab only.
                            while ((x + j) < (x + tabWidth))
                            {
                                g.DrawImage(tabSelectedBkg, (x + j), 0, selectedTabBkgWidth, height);
                                j += selectedTabBkgWidth;
                            }

                            x += j;

                            g.DrawImage(selectedTabRightImage, x, 0, selectedTabRWidth, height);
                            x += selectedTabRWidth;

                            #endregion
                        }
                        else
                        {
                            #region Document

                            while ((x + j) < (x + tabWidth))
                            {
                                g.DrawImage(tabBkg, (x + j), 0, tabBkgWidth, height);
                                j += tabBkgWidth;
                            }
                            x += j;

                            g.DrawImage(tabRImage, x, 0, tabRWidth, height);
                            x += tabRWidth;

                            #endregion
                        }

                        // Later tabs place their icon 35 pixels left of their right end, one pixel
                        // further left than the first tab's icon.
                        g.DrawImage(tabImage, (x - 35), 3, tabImage.Width, tabImage.Height);
                    }

                    // The rest of the strip, up to the client width, gets the plain background.
                    while (x < width)
                    {
                        g.DrawImage(mainTabImage, x, 0, mainTabImage.Width, height);
                        x += mainTabImage.Width;
                    }

                    g.Flush();
                }

                tabLeftImage.Dispose();
                tabSelectedBkg.Dispose();
                tabBkg.Dispose();
                selectedTabRightImage.Dispose();
                tabRImage.Dispose();

                invalidated = false;
            }

            // Runs on every paint. When nothing changed, only this copy of the cached bitmap
            // happens.
            pe.Graphics.DrawImage(buffer, 0, 0);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);

            #region mouse click overriding

            // Slots are checked left to right. For example, x = 50 fails 50 < 44 and passes 50 <
            // 88, which selects index 1 (DocumentsTab).
            for (int i = 1; i <= numberOfTabs; i++)
            {
                if (e.X < tabWidthFull * i)
                {
                    var newTabSelectedIndex = i - 1;

                    // Clicking the selected tab again neither repaints nor raises the event.
                    if (newTabSelectedIndex == tabSelectedIndex)
                    {
                        // tab already selected
                        return;
                    }

                    tabSelectedIndex = newTabSelectedIndex;

                    this.invalidated = true;
                    Invalidate();

                    // The index is cast to TabsEnum, so slot order must match enum order: 0 is
                    // ConversationTab and 1 is DocumentsTab.
                    OnTabChangedEvent(new TabChangedEventArgs{TabIndex = (TabsEnum) tabSelectedIndex});
                    return;
                }
            }

            #endregion
        }

        #endregion Protected
        #region EventHandlers

        /// <summary>
        /// Backing event that OnTabChangedEvent raises. Handlers added here directly are not
        /// recorded in tabChangedEventDelegates.
        /// </summary>
        public event System.EventHandler<TabChangedEventArgs> tabChangedEvent;

        #endregion EventHandlers

        #region EventArgs

        public class TabChangedEventArgs : System.EventArgs
        {
            public TabsEnum TabIndex { get; set; }
        }

        #endregion EventArgs

        #endregion Events

        #region Public 

        /// <summary>
        /// Keeps tabChangedEventDelegates in step with the backing event. Removing a handler that
        /// was never added leaves both unchanged.
        /// </summary>
        public event System.EventHandler<TabChangedEventArgs> TabChangedEvent
        {
            add
            {
                tabChangedEventDelegates.Add(value);
                tabChangedEvent += value;
            }
            remove
            {
                tabChangedEvent -= value;
                tabChangedEventDelegates.Remove(value);
            }
        }

        #region Event Raisers

        public void OnTabChangedEvent(TabChangedEventArgs e)
        {
            // Copying the delegate to a local means the null check and the call use the same
            // invocation list.
            var handler = tabChangedEvent;
            if (handler != null) handler(this, e);
        }

        #endregion Event Raisers

        #region Methods

        /// <summary>
        /// Unlike a click, this raises the event even when the tab is already selected. Any value
        /// not matching a tab index leaves every tab drawn unselected.
        /// </summary>
        public void SelectTab(TabsEnum tab)
        {
            tabSelectedIndex = (int) tab;
            this.invalidated = true;
            Invalidate();

            OnTabChangedEvent(new TabChangedEventArgs { TabIndex = tab });
        }

        #endregion Methods

        protected override void Dispose(bool disposing)
        {
            // The images are released only on the first call. Setting tabImages to null keeps a
            // repeat call from touching them again.
            if (!this.IsDisposed)
            {
                if (this.buffer != null)
                {
                    this.buffer.Dispose();
                }
                if (null != this.tabImages)
                {
                    foreach (Image item in this.tabImages)
                    {
                        item.Dispose();
                    }
                    this.tabImages = null;
                }
            }
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Public

        #region private

        /// <summary>
        /// Mirrors the handlers subscribed through TabChangedEvent.
        /// </summary>
        private List<System.EventHandler<TabChangedEventArgs>> tabChangedEventDelegates = new List<System.EventHandler<TabChangedEventArgs>>();
        
        /// <summary>
        /// The control starts with DocumentsTab selected.
        /// </summary>
        private int tabSelectedIndex = 1;

        public enum TabsEnum
        {
            ConversationTab,
            DocumentsTab
        }

        /// <summary>
        /// One icon per tab, loaded when the control is constructed and indexed by tab position.
        /// The control owns them, and Dispose releases them.
        /// </summary>
        private Image[] tabImages = new Image[] {
            AlriTia.Extra.More.GetImage("tabs_icon_mail.png"),
            AlriTia.Extra.More.GetImage("tabs_icon_document.png"),
        };

        private bool invalidated = true;
        /// <summary>
        /// Placeholder so the first rebuild can dispose the buffer without a null check.
        /// </summary>
        private Image buffer = new Bitmap(1, 1);
        private Size currentSize = Size.Empty; 
       
        #endregion private

        #endregion Tabs Logic

        #region Components

        private System.ComponentModel.IContainer components = null;

        public SidebarContentTabs()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion Components

    }
}
