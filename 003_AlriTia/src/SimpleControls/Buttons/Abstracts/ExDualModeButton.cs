/*
 * Image button with two modes, Set (IsSet true) and Reset, each with its own normal, hover,
 * pressed and disabled visual states built from bitmaps. The suffix-1 images are shown in Set mode
 * and the suffix-2 images in Reset mode. Each image property disposes the bitmap it replaces,
 * stores the new one and calls ReInit, which rebuilds all eight states through Init unless
 * building is suspended by BeginInit or by a subclass setting suspandInit. Init also returns the
 * button to Set mode, so a resize or an image change after a toggle shows the Set images again. A
 * click toggles the mode when AutoChangeMode is on and Lock is off.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Extra;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons.Abstracts
{
    /// <summary>
    /// Custom button class with automatically mode switching between Set and Reset states  
    /// </summary>
    [DebuggerDisplay("{Name} - Set: {_set}. Locked: {Lock}")]
    [ToolboxItem(true)]
    public class ExDualModeButton : ExBase, ISupportInitialize
    {
        /// <summary>
        /// States used in Reset mode; Set, ToggleSet and OnEnabledChanged swap them into the base
        /// Normal, Over, Down and Disabled slots.
        /// </summary>
        ExVisualState Normal2;
        ExVisualState Over2;
        ExVisualState Down2;
        ExVisualState Disabled2;

        /// <summary>
        /// States used in Set mode; Init also places them straight into the base slots.
        /// </summary>
        ExVisualState Normal1;
        ExVisualState Over1;
        ExVisualState Down1;
        ExVisualState Disabled1;
        /// <summary>
        /// True in Set mode; it starts false and becomes true when Init runs.
        /// </summary>
        bool _set;

        /// <summary>
        /// default Background Image of the button when button in Reset state 
        /// </summary>
        Bitmap imageNormal1 = new Bitmap(1,1);
        /// <summary>
        /// Every non-disabled image starts as a 1x1 bitmap, and a null assignment is replaced by a
        /// new 1x1 bitmap, so Init never builds those states from null.
        /// </summary>
        Bitmap imageNormal2 = new Bitmap(1, 1);
        /// <summary>
        /// Background Image of the button when button in Reset or Set state and cursor over it 
        /// </summary>
        Bitmap imageOver1 = new Bitmap(1, 1);
        Bitmap imageOver2 = new Bitmap(1, 1);
        /// <summary>
        /// Background Image of the button when button in Reset or Set state and cursor down on it
        /// </summary>
        Bitmap imageDown1 = new Bitmap(1, 1);
        Bitmap imageDown2 = new Bitmap(1, 1);
        /// <summary>
        /// The names are only remembered for the getters; the bitmaps themselves are loaded through
        /// Extra.More.GetBitmap when a name is set.
        /// </summary>
        string _imageNormal1ResName, _imageNormal2ResName;
        string _imageOver1ResName, _imageOver2ResName;
        string _imageDown1ResName, _imageDown2ResName;
        Bitmap imageDisabled1;
        string _imageDisabled1ResName;
        Bitmap imageDisabled2;
        string _imageDisabled2ResName;
        /// <summary>
        /// While true, ReInit and Init return at once, so several image properties can be set with
        /// a single rebuild afterwards.
        /// </summary>
        protected bool suspandInit;

        /// <summary>
        /// Constructor
        /// </summary>
        public ExDualModeButton()
        {
            disposePropertyOnVisualChange = false;
            AutoChangeMode = true;
            // InitializeComponent sets a 20x20 size, and a size change runs OnSizeChanged and
            // therefore ReInit.
            InitializeComponent();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Every resize rebuilds the states, which also puts the button back into Set mode.
            ReInit();
        }

        private void ReInit()
        {
            if (suspandInit) return;
            // Init runs before Invalidate so the repaint uses the new states.
            Init();
            Invalidate();
        }

        /// <summary>
        /// Background Image of the button when button in Reset state 
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ImageNormal1
        {
            get { return imageNormal1; }
            set
            {
                // The button owns each bitmap assigned here: the previous one is disposed on
                // replacement, so a caller must not keep using it.
                if (imageNormal1 != null) imageNormal1.Dispose();
                imageNormal1 = value ?? new Bitmap(1,1);
                ReInit();
            }
        }

        public string ImageNormal1ResName
        {
            get { return _imageNormal1ResName; }
            set
            {
                // An empty or null name resets the image to the 1x1 placeholder and forgets the
                // name.
                if (string.IsNullOrEmpty(value))
                {
                    ImageNormal1 = null;
                    _imageNormal1ResName = null;
                    return;
                }
                _imageNormal1ResName = value;
                // The name is stored before loading; if the loader returns null, the image setter
                // substitutes a 1x1 bitmap.
                ImageNormal1 = Extra.More.GetBitmap(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ImageNormal2
        {
            get { return imageNormal2; }
            set
            {
                if (imageNormal2 != null) imageNormal2.Dispose();
                imageNormal2 = value ?? new Bitmap(1,1);
                ReInit();
            }
        }

        public string ImageNormal2ResName
        {
            get { return _imageNormal2ResName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ImageNormal2 = null;
                    _imageNormal2ResName = null;
                    return;
                }
                _imageNormal2ResName = value;
                ImageNormal2 = Extra.More.GetBitmap(value);
            }
        }

        /// <summary>
        /// Background Image of the button when button in Reset state and cursor over it
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ImageOver1
        {
            get { return imageOver1; }
            set
            {
                if (imageOver1 != null) imageOver1.Dispose();
                imageOver1 = value ?? new Bitmap(1,1);
                ReInit();
            }
        }

        public string ImageOver1ResName
        {
            get { return _imageOver1ResName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ImageOver1 = null;
                    _imageOver1ResName = null;
                    return;
                }
                _imageOver1ResName = value;
                ImageOver1 = Extra.More.GetBitmap(value);
            }
        }

        /// <summary>
        /// Background Image of the button when button in Set state and cursor over it
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ImageOver2
        {
            get { return imageOver2; }
            set
            {
                if (imageOver2 != null) imageOver2.Dispose();
                imageOver2 = value ?? new Bitmap(1,1);
                ReInit();
            }
        }

        public string ImageOver2ResName
        {
            get { return _imageOver2ResName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ImageOver2 = null;
                    _imageOver2ResName = null;
                    return;
                }
                _imageOver2ResName = value;
                ImageOver2 = Extra.More.GetBitmap(value);
            }
        }

        /// <summary>
        /// Background Image of the button when button in Reset state and cursor Down on it
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ImageDown1
        {
            get{ return imageDown1;}
            set
            {
                if (imageDown1 != null) imageDown1.Dispose();
                imageDown1 = value ?? new Bitmap(1,1);
                ReInit();
            }
        }

        public string ImageDown1ResName
        {
            get { return _imageDown1ResName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ImageDown1 = null;
                    _imageDown1ResName = null;
                    return;
                }
                _imageDown1ResName = value;
                ImageDown1 = Extra.More.GetBitmap(value);
            }
        }

        /// <summary>
        /// Background Image of the button when button in Set state and cursor Down on it
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ImageDown2
        {
            get { return imageDown2; }
            set
            {
                if (imageDown2 != null) imageDown2.Dispose();
                imageDown2 = value ?? new Bitmap(1,1);
                ReInit();
            }
        }

        public string ImageDown2ResName
        {
            get { return _imageDown2ResName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ImageDown2 = null;
                    _imageDown2ResName = null;
                    return;
                }
                _imageDown2ResName = value;
                ImageDown2 = Extra.More.GetBitmap(value) ?? new Bitmap(1,1);
            }
        }


        /// <remarks>
        /// Set to null for autogenerate from imageNormal1
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ImageDisabled1
        {
            get { return imageDisabled1; }
            set
            {
                if (imageDisabled1 !=null) imageDisabled1.Dispose();
                // Null is kept here, which makes Init derive a grayed copy of imageNormal1.
                imageDisabled1 = value;
                ReInit();
            }
        }

        public string ImageDisabled1ResName
        {
            get { return _imageDisabled1ResName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ImageDisabled1 = null;
                    _imageDisabled1ResName = null;
                    return;
                }
                _imageDisabled1ResName = value;
                ImageDisabled1 = Extra.More.GetBitmap(value);
            }
        }

        /// <remarks>
        /// Set to null for autogenerate from imageNormal2
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Bitmap ImageDisabled2
        {
            get { return imageDisabled2; }
            set
            {
                if (imageDisabled2 != null) imageDisabled2.Dispose();
                // As with ImageDisabled1, null keeps the slot empty so Init grays a copy of
                // imageNormal2 instead.
                imageDisabled2 = value;
                ReInit();
            }
        }

        public string ImageDisabled2ResName
        {
            get { return _imageDisabled2ResName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ImageDisabled2 = null;
                    _imageDisabled2ResName = null;
                    return;
                }
                _imageDisabled2ResName = value;
                ImageDisabled2 = Extra.More.GetBitmap(value);
            }
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // The disabled state of the current mode is chosen before the base class reacts, so a
            // button disabled in Reset mode shows the Reset disabled image.
            Disabled = _set ? Disabled1 : Disabled2;
            base.OnEnabledChanged(e);
        }

        protected void Init()
        {
            // Nothing is built while the control is being disposed, has a zero size or has
            // building suspended; a later resize or EndInit tries again.
            if (IsDisposed || Disposing || Size.IsEmpty || suspandInit) return;
            // The grayed copies made by the last Init are the button's own and are released; the
            // other states wrap the image fields, which stay in use.
            if (Disabled1 != null && imageDisabled1 == null) Disabled1.Dispose();
            if (Disabled2 != null && imageDisabled2 == null) Disabled2.Dispose();
            Normal = Normal1 = new ExVisualState(FactoryBackgrounds.SimpleImage(imageNormal1));
            Over = Over1 = new ExVisualState(FactoryBackgrounds.SimpleImage(imageOver1));
            Down = Down1 = new ExVisualState(FactoryBackgrounds.SimpleImage(imageDown1));
            // The disabled state uses the explicit image when one is set, otherwise a grayed copy
            // of imageNormal1 drawn over a transparent background; Disabled2 below follows the
            // same rule with imageNormal2.
            Disabled = Disabled1 = new ExVisualState(FactoryBackgrounds.SimpleImage(imageDisabled1 ?? (imageNormal1 == null ? null : imageNormal1.DrawImageDisabled(Color.Transparent))));

            Normal2 = new ExVisualState(FactoryBackgrounds.SimpleImage(imageNormal2));
            Over2 = new ExVisualState(FactoryBackgrounds.SimpleImage(imageOver2));
            Down2 = new ExVisualState(FactoryBackgrounds.SimpleImage(imageDown2));
            Disabled2 = new ExVisualState(FactoryBackgrounds.SimpleImage(imageDisabled2 ?? (imageNormal2 == null ? null : imageNormal2.DrawImageDisabled(Color.Transparent))));

            // Any rebuild leaves the button in Set mode with its normal image showing.
            _set = true;
            Current = Normal;
        }

        public bool IsSet
        {
            get { return _set; }
        }

        /// <summary>
        /// While true, clicks do not toggle the mode, and the hover, press and release handlers
        /// leave the current visual unchanged.
        /// </summary>
        public bool Lock
        {
            get ; set;
        }

        /// <summary>
        /// The attribute tells the designer which value to omit; the constructor sets the
        /// property to true to match it.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoChangeMode { get; set; }

        protected override void OnClick(EventArgs e)
        {
            
            // The mode flips before base.OnClick, so Click handlers already see the new IsSet
            // value.
            if (Lock == false && AutoChangeMode)  ToggleSet();
            base.OnClick(e);
        }

      
        protected override void SetOver(object sender, EventArgs e)
        {
            if (Lock) return;
            base.SetOver(sender, e);
        }

        protected override void SetNormal(object sender, EventArgs e)
        {
            if (Lock) return;
            base.SetNormal(sender, e);
        }

        protected override void SetDown(object sender, MouseEventArgs e)
        {
            if (Lock) return;
            base.SetDown(sender, e);
        }

        protected override void SetUp(object sender, MouseEventArgs e)
        {
            if (Lock) return;
            base.SetUp(sender, e);
        }

        public void SetMode()
        {
            // Changes the mode only when needed, so calling this in Set mode does nothing;
            // ResetMode below is the mirror case.
            if (_set) return;
            ToggleSet();
        }

        public void ResetMode()
        {
            if (!_set) return;
            ToggleSet();
        }

        public void Set(bool on)
        {
            // Unlike SetMode, this reassigns the states even when the mode already matches, and
            // Refresh at the end repaints at once instead of waiting for the next paint message.
            if (on)
            {
                _set = true;
                Normal = Normal1;
                Over = Over1;
                Down = Down1;
            }
            else
            {
                _set = false;
                Normal = Normal2;
                Over = Over2;
                Down = Down2;
            }

            Current = Normal;
            Current.Background.Invalidate();
            Invalidate();
            Refresh();
        }

        /// <summary>
        /// Switch between two type of button states
        /// </summary>
        public void ToggleSet()
        {
            // Current moves to the new normal state even while the pointer is over the button, and
            // only Invalidate is called, so the repaint comes with the next paint cycle.
            if (_set)
            {
                _set = false;
                Normal = Normal2;
                Over = Over2;
                Down = Down2;
            }
            else
            {
                _set = true;
                Normal = Normal1;
                Over = Over1;
                Down = Down1;
            }

            Current = Normal;
            Current.Background.Invalidate();
            Invalidate();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.Name = "ExDualModeButton";
            this.Size = new System.Drawing.Size(20, 20);

            this.ResumeLayout(false);
        }
        /// <summary>
        /// Between BeginInit and EndInit, image and size changes skip rebuilding; EndInit then
        /// builds all states once and repaints.
        /// </summary>
        public void BeginInit()
        {
            suspandInit = true;
        }

        public void EndInit()
        {
            suspandInit = false;
            Init();
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the visual states of the mode active at disposal, the suffix-1 states
                // in Set mode and the suffix-2 states otherwise, before handing over to the base
                // class.
                if (_set)
                {
                    if (Normal1 != null) Normal1.Dispose();
                    if (Over1 != null) Over1.Dispose();
                    if (Down1 != null) Down1.Dispose();
                    if (Disabled1 != null) Disabled1.Dispose();
                }
                else
                {
                    if (Normal2 != null) Normal2.Dispose();
                    if (Over2 != null) Over2.Dispose();
                    if (Down2 != null) Down2.Dispose();
                    if (Disabled2 != null) Disabled2.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
