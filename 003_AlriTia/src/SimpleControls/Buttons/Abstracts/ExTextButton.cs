/*
 * Draws a text button whose four looks (normal, pressed, hover, disabled) are prerendered images,
 * rebuilt whenever the size, caption, font or icon changes. Each of those changes goes through
 * ReInit, which calls Init and then Invalidate. Init measures the caption, centres a box for it,
 * stretches left, fill and right resource images to the control size and welds the caption and
 * icon onto each one. Between BeginInit and EndInit the suspandLayout flag turns ReInit and Init
 * into no-ops, and EndInit rebuilds once. Text and Caption share one backing string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using UIInfrastructure.Strategies;
using AlriTia.Extra;
using UIInfrastructure.Extra;

namespace AlriTia.SimpleControls.Buttons.Abstracts
{
    [ToolboxItem(true)]
    public class ExTextButton : ExBase, IButtonControl, ISupportInitialize
    {

        /// <summary>
        /// Default height; InitializeComponent sizes a new button 80 by 24.
        /// </summary>
        private const int HEIGHT = 24;

        /// <summary>
        /// Backing store for both Caption and Text, measured and drawn by Init.
        /// </summary>
        private string text = "button";
        private Image icon;
        private Font font = new Font("Tahoma", 8);
        /// <summary>
        /// The three text colours are read only inside Init, one per state image.
        /// </summary>
        private Color textColorNormal = Color.FromArgb(21, 66, 139);
        private Color textColorOver = Color.FromArgb(56, 56, 56);
        private Color textColorDown = Color.FromArgb(56, 56, 56);



        /// <summary>
        /// Stored and returned by DialogResult; nothing else in this class reads it.
        /// </summary>
        private DialogResult dialogResult;
        /// <summary>
        /// True from BeginInit until EndInit; while set, ReInit and Init return at once.
        /// </summary>
        private bool suspandLayout = false;

        /// <summary>
        /// Forwards to Caption, so Text and Caption always read and write the same field.
        /// </summary>
        public override string Text
        {
            get
            {
                return Caption;
            }
            set
            {
                Caption = value;
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        public string Caption
        {
            get
            {
                return text;
            }
            set
            {
                // The field is set before OnTextChanged runs ReInit, so Init measures the new
                // caption; base.Text keeps the Control's own text in step.
                text = value;
                base.Text = value;
                OnTextChanged(EventArgs.Empty);
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public Image Icon
        {
            get
            {
                return icon;

            }
            set
            {
                icon = value;
                // The icon widens the caption box, so every state image is rebuilt.
                ReInit();
            }
        }

        public override Font Font
        {
            get
            {
                return font;
            }
            set
            {
                // Assigned before ReInit so that Init measures and draws with the new font.
                font = value;
                base.Font = value;
                ReInit();
            }
        }

        /// <summary>
        /// The setter only stores the colour; it shows after the next rebuild (size, caption, font
        /// or icon change, or EndInit).
        /// </summary>
        public Color TextColorNormal
        {
            get
            {
                return textColorNormal;
            }

            set
            {
                textColorNormal = value;
            }
        }

        public Color TextColorOver
        {
            get
            {
                return textColorOver;
            }

            set
            {
                textColorOver = value;
            }
        }

        public Color TextColorDown
        {
            get
            {
                return textColorDown;
            }

            set
            {
                textColorDown = value;
            }
        }
        public ExTextButton() : base()
        {
            InitializeComponent();
        }


        /// <summary>
        /// The state images are stretched to the exact control size, so any resize rebuilds them.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ReInit();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            ReInit();
        }

        private void ReInit()
        {
            if (suspandLayout) return;
            Init();
            Invalidate();
        }


        protected void Init()
        {
            // An empty size returns early and leaves the previous state images in place.
            if (suspandLayout || IsDisposed || Size.IsEmpty) return;
            var f = font;
            var textSize = TextRenderer.MeasureText(text, f);
            // Caps the text part at Width - 10. For example, Width 80 and text 90 wide give 70; a
            // 16-pixel icon then adds 18, giving 88.
            var boxWidth = Math.Min(Width - 10, textSize.Width);
            if (icon != null)
            {
                boxWidth += icon.Width+2;
            }

            var controlWidth = Size.Width;
            // Centres the caption box. For example, Width 80, boxWidth 50, Height 24 and a text
            // height of 13 give left = 15 and top = 5, because the int cast truncates 5.5.
            var left = (int)(Width / 2f - boxWidth / 2f);
            var top = (int)(Height / 2f - textSize.Height / 2f);
            Rectangle textBox;
            textBox = new Rectangle(left, top, boxWidth, textSize.Height);
            Font fnClone;
            // All four states draw with this clone, and the finally block disposes it even if
            // building a state throws.
            fnClone = (Font)f.Clone();
            try
            {
                // Each state stretches its left, fill and right resources to the full control
                // size, then draws the caption and icon inside textBox.
                Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(
                GraphicAssistant.WeldTextAndIconLayerToImage(text, icon, textBox, fnClone,
                TextColorNormal, 2, GraphicAssistant.AssembleImage(
                    Properties.Resources.button_left_regular, Properties.Resources.button_fill_regular,
                    Properties.Resources.button_right_regular, controlWidth, Height))));

                Down = new ExVisualState(FactoryBackgrounds.SimpleImage(
                GraphicAssistant.WeldTextAndIconLayerToImage(text, icon, textBox, fnClone,
                TextColorDown, 2, GraphicAssistant.AssembleImage(
                    Properties.Resources.button_left_pushed, Properties.Resources.button_fill_pushed,
                    Properties.Resources.button_right_pushed, controlWidth, Height))));

                Over = new ExVisualState(FactoryBackgrounds.SimpleImage(
                GraphicAssistant.WeldTextAndIconLayerToImage(text, icon, textBox, fnClone,
                TextColorOver, 2, GraphicAssistant.AssembleImage(
                    Properties.Resources.button_left_over, Properties.Resources.button_fill_over,
                    Properties.Resources.button_right_over, controlWidth, Height))));
                Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(
                GraphicAssistant.WeldTextAndIconLayerToImage(text, icon, textBox, fnClone,
                Color.Silver, 2, GraphicAssistant.AssembleImage(
                    Properties.Resources.button_left_disable, Properties.Resources.button_fill_disable,
                    Properties.Resources.button_right_disable, controlWidth, Height))));
            }
            finally
            {
                if (fnClone != null) fnClone.Dispose();

            }
            // A rebuild always drops any hover or pressed look and shows Normal, or Disabled when
            // the button is disabled.
            if (Enabled)
                Current = Normal;
            else
            {
                Current = Disabled;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            font = new System.Drawing.Font("Tahoma", 8F);
            this.Size = new System.Drawing.Size(80, HEIGHT);
            this.Name = "ExButton";
            this.ResumeLayout(false);
        }

        #region IButtonControl Members

        /// <summary>
        /// Only true has an effect: an enabled button takes the hover look. False changes
        /// nothing.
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
            get => dialogResult;
            set => dialogResult = value;
        }

        #endregion

        #region ISupportInitialize Members

        /// <summary>
        /// Defers all rebuilding so that several properties can be set with a single Init at the
        /// end.
        /// </summary>
        public void BeginInit()
        {
            suspandLayout = true;
        }

        public void EndInit()
        {
            // The flag must be cleared first, because Init returns at once while it is still set.
            suspandLayout = false;
            Init();
            Invalidate();
        }

        #endregion
    }
}
