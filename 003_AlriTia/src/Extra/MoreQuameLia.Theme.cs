/*
 * Central appearance resources: shared fonts, colors, pens, brushes and backgrounds, plus
 * ToolStrip renderers for a drop-down icon picker and for menus. Members ending in Copy build a
 * new GDI+ object on every read, which the caller owns and disposes. The other Font, Pen, Brush
 * and StringFormat members hand out one static instance shared by every caller, which must not be
 * disposed or changed. Backgrounds reads UIConfigurationProxy.ShareBackgroundResources on each
 * access to choose between a shared instance and a newly built one. IconsDropDownRenderer creates
 * its button in Initialize, so a ToolStrip must adopt it before items are loaded.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AlriTia.Properties;
using AlriTia.Proxies;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {        
        public sealed class Theme
        {
            public static StringFormat DefaultStringFormat
            {
                // One StringFormat with default settings, shared by all callers; changing its
                // alignment or flags changes it for every caller.
                get { return defaultStringFormat; }
            }

            readonly static StringFormat defaultStringFormat = new StringFormat();

            public sealed class Fonts
            {
                public static Font DefaultFont
                {
                    // Returns the same Font object on every read; disposing it would break every
                    // later user.
                    get { return defaultFont; }
                }

                public static Font DefaultFontCopy
                {
                    // Builds a new Regular-style font from the default on each read; the caller
                    // disposes it.
                    get { return new Font(defaultFont, FontStyle.Regular); }
                }

                public static Font DefaultLinkFont
                {
                    // A separate instance with the same face and size as DefaultFont, so the two
                    // objects can be replaced independently.
                    get { return defaultLinkFont; }
                }

                /// <summary>
                /// Copy a Bold version of default the font
                /// </summary>
                public static Font DefaultFontBoldCopy
                {
                    get { return new Font(defaultFont, FontStyle.Bold); }
                }

                /// <summary>
                /// Tahoma at 8.25 points, since the Font(string, float) constructor measures size
                /// in points.
                /// </summary>
                readonly static Font defaultFont = new Font("Tahoma", 8.25f);
                readonly static Font defaultLinkFont = new Font("Tahoma", 8.25f);
            }

            public sealed class Colors
            {
                public static Color Contours
                {
                    // Opaque RGB (87, 124, 174), built on each read; Color is a value type, so
                    // every caller gets its own copy. Pens.Contours, the contour backgrounds and
                    // ActionItemOutlineUnreadCopy take this value, and ListSelectedBrushCopy
                    // repeats the same RGB.
                    get { return Color.FromArgb(87, 124, 174); }
                }

                /// <summary>
                /// The default font color for online Ui
                /// </summary>
                public static Color DefaultFontColor
                {
                    get { return defaultFontColor; }
                }

                /// <summary>
                /// The default font color for online links
                /// </summary>
                public static Color LinkFontColor
                {
                    get { return linkFontColor; }
                }

                public static Color LinkColor_NewVersionAvailable
                {
                    get { return _linkColorNewVersionAvailable; }
                }

                public sealed class Wall
                {
                    public static Color Sender
                    {
                        // Uses the same RGB as linkFontColor.
                        get { return Color.FromArgb(25, 93, 186); }
                    }

                    public static Color CommentBackground
                    {
                        get { return Color.FromArgb(227, 234, 245); }
                    }

                }

                public static Color FooterGradientStart
                {
                    // The same two colors as the gradient in DialogBackground and
                    // DialogBackgroundWithBorder; FooterBackground reads these properties
                    // directly.
                    get { return Color.FromArgb(188, 211, 244); }
                }

                public static Color FooterGradientEnd
                {
                    get { return Color.FromArgb(205, 221, 245); }
                }

                public static Color ListBackgroundColor
                {
                    get { return listBackgroundColor; }
                }

                public static Color ProtectedItemCollaboratorsBackground
                {
                    // The four-argument FromArgb takes alpha first, so this green is drawn at
                    // alpha 80 of 255 over whatever lies beneath it.
                    get { return Color.FromArgb(80, 134, 255, 122); }
                }

                public static Color WallItemUnread
                {
                    get { return Color.FromArgb(254, 250, 230); }
                }
                public static Color WallItemOutline
                {
                    get { return wallItemOutline; }
                }

                public static Color WallItemOutlineUnread
                {
                    get { return wallItemOutlineUnread; }
                }

                readonly static Color defaultFontColor = Color.FromArgb(30, 54, 88);

                readonly static Color linkFontColor = Color.FromArgb(25, 93, 186);

                readonly static Color listBackgroundColor = Color.FromArgb(240, 246, 253);

                /// <summary>
                /// Orange outline color behind Pens.WallItemOutlineUnread and
                /// FeedHighlightedOutlinePenCopy.
                /// </summary>
                readonly static Color wallItemOutlineUnread = Color.FromArgb(225, 160, 3);

                readonly static Color wallItemOutline = Color.FromArgb(164, 176, 192);

                readonly static Color _linkColorNewVersionAvailable = Color.FromArgb(00,51,204);

                readonly static Color wallItemUnread = Color.FromArgb(254, 250, 230);

            }

            public sealed class Pens
            {
                /// <summary>
                /// Shared pen; drawing code must not dispose it or change its width or style.
                /// </summary>
                public static Pen Contours
                {
                    get { return contours; }
                }

                public static Pen LinkColor
                {
                    get { return linkColor; }
                }

                public static Pen WallItemOutline
                {
                    get { return wallItemOutline; }
                }

                public static Pen WallItemOutlineCopy
                {
                    // Built on each read with the same dotted settings as the shared
                    // wallItemOutline pen, for callers that need a pen of their own to alter or
                    // dispose.
                    get { return new Pen(MoreQuameLia.Theme.Colors.WallItemOutline) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot, DashPattern = new float[] { 2f, 2f } }; }
                }

                public static Pen WallItemOutlineUnread
                {
                    get { return wallItemOutlineUnread; }
                }

                public static Pen FeedHighlightedOutlinePenCopy
                {
                    // A new dotted pen in the unread outline color, with settings that match the
                    // shared WallItemOutlineUnread pen.
                    get { return new Pen(MoreQuameLia.Theme.Colors.WallItemOutlineUnread) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot, DashPattern = new float[] { 2f, 2f } }; }
                }

                public static Pen ActionItemOutlineUnreadCopy
                {
                    // A new dotted pen in the Contours color.
                    get { return new Pen(MoreQuameLia.Theme.Colors.Contours) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot, DashPattern = new float[] { 2f, 2f } }; }
                }

                /// <summary>
                /// These initializers read Colors, whose static fields are set before any of its
                /// members is first used, so the pens get the final colors.
                /// </summary>
                readonly static Pen contours = new Pen(Colors.Contours);
                readonly static Pen linkColor = new Pen(Colors.LinkFontColor);
                /// <summary>
                /// Dot style with a DashPattern of 2 on and 2 off, measured in pen widths; at width
                /// 1 that gives 2-pixel dashes with 2-pixel gaps.
                /// </summary>
                readonly static Pen wallItemOutline = new Pen(Colors.WallItemOutline) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot, DashPattern = new float[] { 2f, 2f } };
                readonly static Pen wallItemOutlineUnread = new Pen(Colors.WallItemOutlineUnread) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dot, DashPattern = new float[] { 2f, 2f } };
            }

            public sealed class Brushes
            {

                public static Brush DarkBlueTitleBrushCopy
                {
                    // A new brush on each read, which the caller disposes; the same holds for
                    // every Copy brush below.
                    get { return new SolidBrush(Color.Navy); }
                }

                public static Brush DefaultTitleBrushCopy
                {
                    get { return new SolidBrush(Color.White); }
                }

                public static SolidBrush ListBackgroundBrushCopy
                {
                    get { return new SolidBrush(Theme.Colors.ListBackgroundColor); }
                }

                public static SolidBrush WallUnreadItemBrush
                {
                    // A shared brush in (255, 220, 100), a different color from
                    // Colors.WallItemUnread, which FeedHighlightedBackgroundBrushCopy uses.
                    get { return wallUnreadItemBrush; }
                }

                public static SolidBrush FeedHighlightedBackgroundBrushCopy
                {
                    get { return new SolidBrush(Theme.Colors.WallItemUnread); }
                }

                public static SolidBrush WallSelectedBrushCopy
                {
                    get
                    {
                        return new SolidBrush(Color.FromArgb(230, 240, 254));
                    }
                }

                public static SolidBrush ListSelectedBrushCopy
                {
                    get
                    {
                        return new SolidBrush(Color.FromArgb(87, 124, 174));
                    }
                }

                readonly static SolidBrush wallUnreadItemBrush = new SolidBrush(Color.FromArgb(255, 220, 100));

           }

            public sealed class Backgrounds
            {
                public static UIInfrastructure.Strategies.Background ContourBackground
                {
                    // ShareBackgroundResources is read on every access: true returns the one
                    // static instance, and false builds a new Background from the same arguments.
                    get { return (UIConfigurationProxy.ShareBackgroundResources) ? contourBackground : UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Colors.Contours); }
                }

                public static UIInfrastructure.Strategies.Background BackgroundSideBarHeaderTopColor
                {
                    get { return (UIConfigurationProxy.ShareBackgroundResources) ? backgroundSideBarHeaderTopColor : UIInfrastructure.Strategies.FactoryBackgrounds.SimpleColor(Color.FromArgb(182, 208, 243)); }
                }

                public static UIInfrastructure.Strategies.Background DialogBackground
                {
                    // The fallback repeats the arguments of dialogBackground; a change to one must
                    // be made to the other as well, or the look will depend on the configuration
                    // flag.
                    get { return (UIConfigurationProxy.ShareBackgroundResources) ? dialogBackground : UIInfrastructure.Strategies.FactoryBackgrounds.GradientBG(Color.FromArgb(188, 211, 244), Color.FromArgb(205, 221, 245), LinearGradientMode.Vertical); }
                }

                public static UIInfrastructure.Strategies.Background DialogBackgroundWithBorder 
                {
                    get { return (UIConfigurationProxy.ShareBackgroundResources) ? dialogBackgroundWithBorder : UIInfrastructure.Strategies.FactoryBackgrounds.GradientBGBoxed(Color.FromArgb(188, 211, 244), Color.FromArgb(205, 221, 245), LinearGradientMode.Vertical, Colors.Contours); }
                }

                public static UIInfrastructure.Strategies.Background DialogBackgroundWhiteBorder
                {
                    get { return (UIConfigurationProxy.ShareBackgroundResources) ? dialogBackgroundWhiteBorder : UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.White); }
                }

                public static UIInfrastructure.Strategies.Background Box
                {
                    get { return (UIConfigurationProxy.ShareBackgroundResources) ? box : UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.FromArgb(162, 185, 219), Color.FromArgb(240, 246, 253)); }
                }

                public static UIInfrastructure.Strategies.Background FooterBackground
                {
                    // Always built anew, whatever ShareBackgroundResources says.
                    get { return UIInfrastructure.Strategies.FactoryBackgrounds.GradientBG(Colors.FooterGradientStart, Colors.FooterGradientEnd, LinearGradientMode.Vertical); }
                }

                readonly static UIInfrastructure.Strategies.Background contourBackground = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Colors.Contours);
                readonly static UIInfrastructure.Strategies.Background dialogBackground = UIInfrastructure.Strategies.FactoryBackgrounds.GradientBG(Color.FromArgb(188, 211, 244), Color.FromArgb(205, 221, 245), LinearGradientMode.Vertical);
                readonly static UIInfrastructure.Strategies.Background backgroundSideBarHeaderTopColor = UIInfrastructure.Strategies.FactoryBackgrounds.SimpleColor(Color.FromArgb(182, 208, 243));
                readonly static UIInfrastructure.Strategies.Background dialogBackgroundWithBorder = UIInfrastructure.Strategies.FactoryBackgrounds.GradientBGBoxed(Color.FromArgb(188, 211, 244), Color.FromArgb(205, 221, 245), LinearGradientMode.Vertical, Colors.Contours);
                readonly static UIInfrastructure.Strategies.Background dialogBackgroundWhiteBorder = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.White);
                readonly static UIInfrastructure.Strategies.Background box = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.FromArgb(162, 185, 219), Color.FromArgb(240, 246, 253));
            }

            /// <summary>
            /// DebuggerStepThrough makes the debugger step over these renderer members instead of
            /// into them.
            /// </summary>
            [DebuggerStepThrough]
            public sealed class Renderers
            {
                /// <summary>
                /// Create a gradient drop-down similar to the IE's back-button
                /// </summary>
                [DebuggerStepThrough]
                public class IconsDropDownRenderer : ToolStripRenderer
                {
                    /// <summary>
                    /// Image of the chosen item, painted over the button; it stays null until the
                    /// first click, so nothing is painted before that.
                    /// </summary>
                    private System.Drawing.Image selectedImage = null;

                    /// <summary>
                    /// Created in Initialize; until a ToolStrip adopts this renderer it is null,
                    /// and ChangeSelection, LoadItem and NumberOfItems throw.
                    /// </summary>
                    private ToolStripDropDownButton DropDownButton;
                    /// <summary>
                    /// True while the list is open; it stops the hover handlers from replacing the
                    /// pushed image.
                    /// </summary>
                    private bool IsDropDownOpen;


                    /// <summary>
                    /// Position the selected item held before Item_Click took it out of the list;
                    /// ResetSelection puts the item back there and sets this to -1.
                    /// </summary>
                    public int LastSelectedIndex { get; private set; }
                    public void ChangeSelection(int value, bool performClick)
                    {
                        // Resetting first puts the chosen item back, so value is checked against
                        // the full count. Example: with items A, B, C and B selected, the list
                        // holds A, C; ChangeSelection(2, true) restores A, B, C and then clicks C,
                        // which leaves A, B and sets LastSelectedIndex to 2.
                        ResetSelection();
                        // An out-of-range value, or performClick false, only clears the selection
                        // and returns every item to the list.
                        if (value < 0 || value > DropDownButton.DropDownItems.Count - 1) return;

                        if (performClick)
                            DropDownButton.DropDownItems[value].PerformClick();

                    }
                    private void ResetSelection()
                    {
                        // Reinserting at the old index restores the original order, so item
                        // positions stay stable across selections.
                        if (CurrentItemSelected != null)
                            DropDownButton.DropDownItems.Insert(LastSelectedIndex, CurrentItemSelected);
                        CurrentItemSelected = null;
                        LastSelectedIndex = -1;
                    }
                    public ToolStripItem CurrentItemSelected
                    {
                        get;
                        private set;
                    }

                    public int NumberOfItems
                    {
                        get
                        {
                            // Adds one for the selected item, which sits outside DropDownItems
                            // while it is chosen. Example: 4 loaded items with one selected give 3
                            // + 1 = 4.
                            return DropDownButton.DropDownItems.Count + ((LastSelectedIndex > -1) ? 1 : 0);
                        }
                    }

                    protected override void Initialize(ToolStrip toolStrip)
                    {
                        base.Initialize(toolStrip);

                        toolStrip.BackColor = Color.Transparent;
                        toolStrip.Padding = new Padding(0);
                        toolStrip.Margin = new Padding(0);

                        toolStrip.AutoSize = false;
                        // Fixes the minimum, maximum and current size to the background image, so
                        // the strip neither grows nor shrinks with its items.
                        toolStrip.MinimumSize = toolStrip.MaximumSize = toolStrip.Size = Resources.WidgetTitleDropDownBackground.Size;
                        toolStrip.GripStyle = ToolStripGripStyle.Hidden;

                        // The button must exist before it is added, and every other method assumes
                        // this call has already run.
                        InitDropDownButton();
                        toolStrip.Items.Add(DropDownButton);
                    }
                    private void InitDropDownButton()
                    {
                        DropDownButton = new ToolStripDropDownButton();
                        DropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;

                        DropDownButton.Name = "DropDownButton";
                        DropDownButton.Text = "";
                        DropDownButton.BackColor = Color.White;
                        DropDownButton.ShowDropDownArrow = false;
                        DropDownButton.Margin = new Padding(0);
                        DropDownButton.MouseEnter += new EventHandler(DropDownButton_MouseEnter);
                        DropDownButton.MouseLeave += new EventHandler(DropDownButton_MouseLeave);
                        DropDownButton.Image = Resources.WidgetTitleDropDownBackground;
                        DropDownButton.AutoSize = false;
                        DropDownButton.Size = DropDownButton.Image.Size;
                        // DisplayStyle None turns off the default item painting; the button's look
                        // comes from OnRenderDropDownButtonBackground drawing Image, with
                        // dropDownButton_Paint drawing selectedImage on top.
                        DropDownButton.DisplayStyle = ToolStripItemDisplayStyle.None;
                        DropDownButton.Paint += new PaintEventHandler(dropDownButton_Paint);


                        ToolStripDropDown drop = DropDownButton.DropDown;
                        drop.Opened += new EventHandler(DropDownOpened);
                        drop.Closed += new ToolStripDropDownClosedEventHandler(DropDownClosed);
                        drop.Padding = new Padding(0);
                        drop.BackColor = Color.Transparent;
                        drop.ItemAdded += new ToolStripItemEventHandler(strip1_ItemAdded);
                        drop.AutoSize = true;
                        // The list sizes itself, but never wider than the button's background
                        // image or taller than 100 pixels.
                        drop.MaximumSize = new Size(Resources.WidgetTitleDropDownBackground.Width, 100);
                    }

                    public void LoadItem(object element, Image image, string text, EventHandler ElementSelected)
                    {
                        ToolStripItem item = DropDownButton.DropDown.Items.Add(text);
                        item.Image = image;
                        item.AutoSize = false;
                        // Throws if image is null, because the image width sets the item width: a
                        // 16-pixel image gives a 31-pixel item.
                        item.Width = item.Image.Width + 15;
                        // Tag keeps the caller's element so that handlers can find it from the
                        // item.
                        item.Tag = element;

                        // Item_Click is attached before the caller's handler, and handlers run in
                        // the order they were added, so the callback sees the item already
                        // selected and removed from the list. The callback gets element, not the
                        // item, as its sender.
                        item.Click += new EventHandler(Item_Click);

                        if (ElementSelected != null)
                            item.Click += (sender, e) => ElementSelected(element, EventArgs.Empty);

                    }

                    protected override void InitializeItem(ToolStripItem item)
                    {
                        base.InitializeItem(item);

                        // Copies the item's text into its tooltip when the renderer initializes
                        // the item; later text changes are not copied.
                        item.ToolTipText = item.Text;
                    }

                    /// <summary>
                    /// Left empty so that no image margin is drawn.
                    /// </summary>
                    protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
                    {
                    }

                    protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
                    {
                        base.OnRenderToolStripBackground(e);
                        // A vertical gradient from white to (227, 237, 251) over the affected
                        // area, drawn on top of what the base renderer painted; using disposes the
                        // brush.
                        using (LinearGradientBrush brush = new LinearGradientBrush(e.AffectedBounds,
                          Color.White, Color.FromArgb(227, 237, 251),
                          LinearGradientMode.Vertical))
                        {
                            e.Graphics.FillRectangle(brush, e.AffectedBounds);
                        }
                    }

                    protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
                    {

                        // Selected, enabled items get a fill and a one-pixel border on the content
                        // rectangle narrowed by 2 pixels on each side. Example: x 0 and width 100
                        // become x 2 and width 96. Disabled or unselected items get only the base
                        // painting.
                        base.OnRenderItemBackground(e);
                        //--Draw a border and fill color around the selected itemby e.Item.Selected
                        if (e.Item.Selected)
                        {
                            //--Do not draw if the item is disabled.
                            if (!e.Item.Enabled) return;
                            //--Fill
                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(204, 221, 246)))
                            {
                                e.Graphics.FillRectangle(brush, System.Drawing.Rectangle.Inflate(e.Item.ContentRectangle, (-2), 0));
                            }
                            //--Border
                            using (Pen pen = new Pen(Color.FromArgb(142, 171, 214)))
                            {
                                e.Graphics.DrawRectangle(pen, System.Drawing.Rectangle.Inflate(e.Item.ContentRectangle, (-2), 0));
                            }
                        }
                    }
                    protected override void OnRenderDropDownButtonBackground(ToolStripItemRenderEventArgs e)
                    {
                        // Draws the button's current Image, which the hover and open handlers
                        // swap, at the top-left corner at its own size.
                        e.Graphics.DrawImage(e.Item.Image, new Point(0, 0));
                    }

                    /// <summary>
                    /// Left empty so that no border is drawn around the strip.
                    /// </summary>
                    protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
                    {
                    }

                    protected override void OnRenderItemImage(ToolStripItemImageRenderEventArgs e)
                    {
                        //--Pad the image
                        Graphics g = e.Graphics;
                        // Shifts the image 3 pixels to the right, keeping its size, to pad it from
                        // the item's edge.
                        Rectangle newRect = new Rectangle(e.ImageRectangle.Left + 3, e.ImageRectangle.Top, e.ImageRectangle.Width, e.ImageRectangle.Height);
                        g.DrawImage(e.Image, newRect);
                    }

                    private void dropDownButton_Paint(object sender, PaintEventArgs e)
                    {
                        if (selectedImage == null) return;

                        // Draws at a fixed offset of 6, 3 pixels inside the button, at the image's
                        // own size.
                        e.Graphics.DrawImage(selectedImage, 6, 3, selectedImage.Width, selectedImage.Height);
                    }

                    private void DropDownButton_MouseLeave(object sender, EventArgs e)
                    {
                        // Keeps the pushed image while the list is open.
                        if (IsDropDownOpen) return;

                        DropDownButton.Image = Resources.WidgetTitleDropDownBackground;
                    }

                    private void DropDownButton_MouseEnter(object sender, EventArgs e)
                    {
                        if (IsDropDownOpen) return;

                        ToolStripItem button = sender as ToolStripItem;
                        if (button != null)
                            button.Image = Resources.WidgetTitleDropDownBackground_over;
                    }

                    private void DropDownOpened(object sender, EventArgs e)
                    {
                        IsDropDownOpen = true;
                        // Opened and Closed switch between the pushed and normal images; Closed
                        // restores the normal image even if the mouse is still over the button.
                        DropDownButton.Image = Resources.WidgetTitleDropDownBackground_pushed;
                    }

                    private void DropDownClosed(object sender, ToolStripDropDownClosedEventArgs e)
                    {
                        IsDropDownOpen = false;
                        DropDownButton.Image = Resources.WidgetTitleDropDownBackground;
                    }

                    private void strip1_ItemAdded(object sender, ToolStripItemEventArgs e)
                    {

                    }

                    private void Item_Click(object sender, EventArgs e)
                    {
                        ToolStripItem clickedItem = sender as ToolStripItem;
                        if (clickedItem == null) return;

                        // Resetting before IndexOf puts the previous selection back, so the index
                        // refers to the full list. Example: items A, B, C with A selected leave
                        // the list as B, C; clicking C restores A, B, C, records index 2 and then
                        // removes C.
                        ResetSelection();

                        LastSelectedIndex = DropDownButton.DropDownItems.IndexOf(clickedItem);
                        CurrentItemSelected = clickedItem;
                        // The chosen item leaves the list while it is selected, so it is not
                        // offered again until another item replaces it.
                        DropDownButton.DropDownItems.Remove(clickedItem);
                        selectedImage = clickedItem.Image;

                        DropDownButton.ToolTipText = clickedItem.Text;
                        DropDownButton.Text = clickedItem.Text;

                        // Forces a repaint so that dropDownButton_Paint draws the new
                        // selectedImage.
                        DropDownButton.Invalidate();
                    }
                }

                /// <summary>
                /// Menu renderer with the same vertical background gradient as
                /// IconsDropDownRenderer, a horizontal gradient in the image margin, text in the
                /// strip's color and an etched separator.
                /// </summary>
                [DebuggerStepThrough]
                internal class ImperaMenuRenderer : ToolStripRenderer
                {
                    protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
                    {
                        base.OnRenderToolStripBackground(e);
                        using (LinearGradientBrush brush = new LinearGradientBrush(e.AffectedBounds,
                          Color.White, Color.FromArgb(227, 237, 251),
                          LinearGradientMode.Vertical))
                        {
                            e.Graphics.FillRectangle(brush, e.AffectedBounds);
                        }
                    }

                    protected override void OnRenderImageMargin(ToolStripRenderEventArgs e)
                    {
                        base.OnRenderImageMargin(e);

                        using (Brush sb = new LinearGradientBrush(e.AffectedBounds, Color.FromArgb(240, 246, 253), Color.FromArgb(199, 217, 245), LinearGradientMode.Horizontal))
                        {
                            e.Graphics.FillRectangle(sb, e.AffectedBounds);
                        }
                    }

                    protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
                    {
                        // Replaces each item's text color with the strip's ForeColor before the
                        // base renderer draws, so items ignore their own ForeColor.
                        e.TextColor = e.ToolStrip.ForeColor;
                        base.OnRenderItemText(e);
                    }

                    protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
                    {
                        base.OnRenderItemBackground(e);
                        //--Draw a border and fill color around the selected itemby e.Item.Selected
                        if (e.Item.Selected)
                        {
                            //--Do not draw if the item is disabled.
                            if (!e.Item.Enabled) return;
                            //--Fill
                            using (SolidBrush brush = new SolidBrush(Color.FromArgb(204, 221, 246)))
                            {
                                e.Graphics.FillRectangle(brush, System.Drawing.Rectangle.Inflate(e.Item.ContentRectangle, (-2), 0));
                            }
                            //--Border
                            using (Pen pen = new Pen(Color.FromArgb(142, 171, 214)))
                            {
                                e.Graphics.DrawRectangle(pen, System.Drawing.Rectangle.Inflate(e.Item.ContentRectangle, (-2), 0));
                            }
                        }
                    }

                    protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
                    {
                        base.OnRenderSeparator(e);
                        using (Pen pen = new Pen(Color.FromArgb(204, 221, 246)))
                        {
                            // Draws two one-pixel lines from x 26 to the width minus 2: light blue
                            // at Bottom - 2 and white at Bottom - 1. Example: Bottom 8 and width
                            // 150 give lines at y 6 and 7 from x 26 to 148.
                            e.Graphics.DrawLine(pen, (26), (e.Item.ContentRectangle.Bottom - 2), (e.Item.ContentRectangle.Width - 2), (e.Item.ContentRectangle.Bottom - 2));
                            // System.Drawing.Pens.White is a shared system pen, so it is used
                            // directly and not disposed.
                            e.Graphics.DrawLine(System.Drawing.Pens.White, (26), (e.Item.ContentRectangle.Bottom - 1), (e.Item.ContentRectangle.Width - 2), (e.Item.ContentRectangle.Bottom - 1));
                        }
                    }
                }

                /// <summary>
                /// Paints the menu background only when BackColor is exactly opaque (240, 240,
                /// 240); for any other BackColor nothing is filled, so whatever lies behind the
                /// strip shows through.
                /// </summary>
                [DebuggerStepThrough]
                internal class TransparentRenderer : ImperaMenuRenderer
                {
                    [DebuggerStepThrough]
                    protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
                    {
                        // Color.Equals also compares whether a color is a known or named color, so
                        // a named system color with these same channels does not match; only a
                        // color built from ARGB values does.
                        if (e.BackColor.Equals(Color.FromArgb(255, 240, 240, 240)))
                            base.OnRenderToolStripBackground(e);
                    }
                }
            }
        }
    }
}
