using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Extra;
using UIInfrastructure.Extra;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons.Abstracts
{
    /// <summary>
    /// Implements a 24 pixels high button
    /// Allow setting a label (caption), add to the button automatically:
    /// - border
    /// - padding
    /// - width
    /// Assembles the images to incorporate automatically a gradient
    /// 
    /// Supported states:
    /// - normal
    /// - hover
    /// - down
    /// - disabled
    /// 
    /// Has keyboard support
    /// </summary>
    [ToolboxItem(false)]
    public abstract class ExButton : ExBase, IButtonControl
    {
        /// <summary>
        /// Init pins minimum, maximum and actual size to this height, so the control never grows
        /// taller or shorter.
        /// </summary>
        private const int HEIGHT = 24;
        private DialogResult dialogResult;
        private Font font = new Font("Tahoma", 8F);

        /// <summary>
        /// Sets up a common captioned button with some basic/standard settings
        /// </summary>
        protected ExButton()
        {
            // Init runs from the base constructor and reads the virtual Caption and FontText. A
            // derived caption must come from a field initializer, because derived constructor
            // bodies run only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// The button caption
        /// </summary>
        public abstract string Caption { get; set; }

        /// <summary>
        /// Minimum width of a button
        /// </summary>
        public virtual int MinimumWidth
        {
            // The control is never narrower than this, however short the caption.
            get { return 55; }
        }

        /// <summary>
        /// Font for button's caption
        /// </summary>
        public virtual Font FontText
        {
            get { return font; }
        }

        /// <summary>
        /// Text color when button is on it's normal state
        /// </summary>
        protected virtual Color TextColorNormal
        {
            get { return Color.FromArgb(21, 66, 139); }
        }

        /// <summary>
        /// Text color when button is on it's over state
        /// </summary>
        protected virtual Color TextColorOver
        {
            get { return Color.FromArgb(56, 56, 56); }
        }

        /// <summary>
        /// Text color when button is on it's down state
        /// </summary>
        protected virtual Color TextColorDown
        {
            get { return Color.FromArgb(56, 56, 56); }
        }

        /// <summary>
        /// Sets up the image collection and adjusts sizes with the built-in content (label)
        /// </summary>
        protected void Init()
        {
            // Size item
            int desiredWidth = Width - 10;
            // Label is clipped to the current width minus 10, leaving 5 px each side. Example:
            // Width 100 and a caption measuring 40 give labelWidth 40 and controlWidth max(55, 50)
            // = 55.
            Size captionSize = TextRenderer.MeasureText(Caption, FontText);
            int labelWidth = System.Math.Min(desiredWidth, captionSize.Width);
            int controlWidth = System.Math.Max(MinimumWidth, labelWidth + 10);
            // Fixing minimum and maximum to the same size keeps layout from stretching the baked
            // images.
            MinimumSize = MaximumSize = Size = new Size(controlWidth, HEIGHT);
            // Width now reads the new controlWidth. In the example (int)(27.5 - 20) = 7, and the
            // offset never drops below 5.
            int labelXOffset = System.Math.Max(5, (int) (Width/2.0f - labelWidth/2.0f));

            // Image item
            Rectangle layerPosition = new Rectangle(labelXOffset, 4, labelWidth, 18);

            // The caption is baked into each image here, so a later caption change shows only
            // after Init runs again.
            Normal = new ExVisualState(
                FactoryBackgrounds.SimpleImage(
                    GraphicAssistant.WeldTextLayerToImage(
                        Caption,
                        layerPosition,
                        FontText,
                        TextColorNormal,
                        GraphicAssistant.AssembleImage(
                            More.GetImage("button_left_regular.png"),
                            More.GetImage("button_fill_regular.png"),
                            More.GetImage("button_right_regular.png"),
                            controlWidth))));
            Down = new ExVisualState(
                FactoryBackgrounds.SimpleImage(
                    GraphicAssistant.WeldTextLayerToImage(
                        Caption,
                        layerPosition,
                        FontText,
                        TextColorDown,
                        GraphicAssistant.AssembleImage(
                            More.GetImage("button_left_pushed.png"),
                            More.GetImage("button_fill_pushed.png"),
                            More.GetImage("button_right_pushed.png"),
                            controlWidth))));
            Over = new ExVisualState(
                FactoryBackgrounds.SimpleImage(
                    GraphicAssistant.WeldTextLayerToImage(
                        Caption,
                        layerPosition,
                        FontText,
                        TextColorOver,
                        GraphicAssistant.AssembleImage(
                            More.GetImage("button_left_over.png"),
                            More.GetImage("button_fill_over.png"),
                            More.GetImage("button_right_over.png"),
                            controlWidth))));
            // The disabled caption is always silver; there is no overridable color for it.
            Disabled = new ExVisualState(
                FactoryBackgrounds.SimpleImage(
                    GraphicAssistant.WeldTextLayerToImage(
                        Caption,
                        layerPosition,
                        FontText,
                        Color.Silver,
                        GraphicAssistant.AssembleImage(
                            More.GetImage("button_left_disable.png"),
                            More.GetImage("button_fill_disable.png"),
                            More.GetImage("button_right_disable.png"),
                            controlWidth))));
            // The current image is the normal one
            Current = Normal;
        }

        #region Implementation of IButtonControl

        /// <summary>
        /// Only a true value does anything, and a disabled button ignores it. False leaves the
        /// current look unchanged.
        /// </summary>
        public void NotifyDefault(bool value)
        {
            if (value)
            {
                if (!Enabled) return;

                Current = Over;
                Invalidate();
            }
        }

        public DialogResult DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing"> true if managed resources should be disposed; otherwise, false. </param>
        protected override void Dispose(bool disposing)
        {
            // The caption font is created by this control and released with it.
            if (font != null) font.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExButton";
            this.Init();
            this.ResumeLayout(false);
        }
    }
}
