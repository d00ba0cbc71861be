/*
 * Holds the layout metrics, caption text and behaviour flags that a sidebar frame reads, as a
 * component the designer can show and edit. ApplyVersionMetrics fills the four edge margins from
 * the running Outlook version and docking side, and Padding combines them into one value for the
 * frame. Changes to Visible, and to Width while visible, raise a changed flag that IsChanged
 * reports and SetChanged(false) clears. Defaults come from InitializeDefaults, which both
 * constructors call after InitializeComponent.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.Office.Outlook;

namespace veltatra.Windows.Sidbar
{
    [ToolboxItem(false)]
    [ComVisible(false)]
    public class FrameSpecs : Component
    {
        /// <summary>
        /// Caption strip heights used as Top in ApplyVersionMetrics: 28 for the 2007, 2010 and 2015
        /// layouts, 25 for any other version.
        /// </summary>
        public const int DEFAULT_GRIP_SIZE_V7 = 28;
        public const int DEFAULT_GRIP_SIZE_V3 = 25;
        public const int BARX_DEFAULT_SIZE_COLLAPSE = 33;
        /// <summary>
        /// Default bar width; DefaultSize and the initial Width both start from it.
        /// </summary>
        public const int BARX_DEFAULT_SIZE_EXPAND = 234;
        public const int BARX_SEPARATOR_OFFSET = 4;
        public const int DEFAULT_GLIPH_SIZE = 16;
        
        private bool _visible;
        private int _width;
        private IContainer components;
        private int _top;
        private int _bottom;
        private int _left;
        private int _right;
        private int _defaultSize;
        private int _height;
        private string _caption;
        private FrameOrientation _orientation;
        private bool _enableCollapse;
        private bool _enableClose;
        private bool _collapsed;
        /// <summary>
        /// Dirty flag raised by the Visible and Width setters; nothing in this class sets it back
        /// to false.
        /// </summary>
        private bool _changed;
        /// <summary>
        /// Exposed read-only through Location; it stays at (0, 0) unless code in the same assembly
        /// writes the field directly.
        /// </summary>
        internal Point location = new Point(0, 0);
        
        public FrameSpecs()
        {
            InitializeComponent();
            InitializeDefaults();
        }

        public FrameSpecs(IContainer container)
        {
            // Adding itself to the container means the container disposes this component when it
            // is disposed, which is how Frame releases its Properties.
            container.Add(this);
            InitializeComponent();
            InitializeDefaults();
        }

        #region Visuals

        /// <summary>
        /// DefaultValue only guides designer serialization and reset; it does not set the field,
        /// which ApplyVersionMetrics assigns.
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [DefaultValue(32)]
        public int Top
        {
            get
            {
                return _top;
            }
            set 
            {
                _top = value;
            }
        }

        [Category("Layout")]
        [Browsable(true)]
        [DefaultValue(0)]
        public int Bottom
        {
            get
            {
                return _bottom;
            }
            set
            {
                _bottom = value;
            }
        }

        [Category("Layout")]
        [Browsable(true)]
        [DefaultValue(0)]
        public int Left
        {
            get
            {
                return _left;
            }
            set
            {
                _left = value;
            }
        }

        [Category("Layout")]
        [Browsable(true)]
        [DefaultValue(0)]
        public int Right
        {
            get
            {
                return _right;
            }
            set
            {
                _right = value;
            }
        }

        [Category("Layout")]
        [Browsable(true)]
        [DefaultValue(BARX_DEFAULT_SIZE_EXPAND)]
        public int DefaultSize
        {
            get
            {
                return _defaultSize;
            }
            set 
            {
                _defaultSize = value;
            }
        }

        [Category("Layout")]
        [Browsable(true)]
        public int Width
        {
            get
            {
                return _width;
            }
            set
            {
                // Assigning the same width is ignored; a new width marks the specs changed only
                // while Visible is true, so setup done while hidden leaves the flag alone.
                if (_width == value) return;
                _width = value;
                if (Visible)
                {
                    SetChanged(true);
                }
            }
        }

        [Category("Layout")]
        [Browsable(true)]
        public int Height
        {
            get
            {
                return _height;
            }
            set 
            {
                _height = value;
            }
        }

        #endregion

        #region Appearance

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue("belvorio32 Bar")]
        public string Caption
        {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
            }
        }

        #endregion

        #region Misc

        [Category("Misc")]
        [Browsable(true)]
        [DefaultValue(FrameOrientation.Default)]
        public FrameOrientation Orientation
        {
            get
            {
                return _orientation;
            }
            set
            {
                _orientation = value;
            }
        }

        #endregion

        #region Behaviour

        [Category("Behaviour")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool EnableCollapse
        {
            get
            {
                return _enableCollapse;
            }
            set
            {
                _enableCollapse = value;
            }
        }

        [Category("Behaviour")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool EnableClose
        {
            get
            {
                return _enableClose;
            }
            set
            {
                _enableClose = value;
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool Collapsed
        {
            get
            {
                return _collapsed;
            }
            set 
            {
                _collapsed = value;
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [DefaultValue(false)]
        public bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                // Only an actual change of visibility sets the changed flag, so InitializeDefaults
                // assigning false to an already false field leaves it clear.
                if (_visible == value) return;
                _visible = value;
                SetChanged(true);
            }
        }

        [Browsable(false)]
        public Point Location
        {
            get
            {
                return location;
            }
        }

        [Browsable(false)]
        public Padding Padding
        {
            get
            {
                // Built fresh on each read in Windows Forms order left, top, right, bottom; for
                // example, Left 0, Top 28, Right 1 and Bottom 6 give Padding(0, 28, 1, 6).
                return new Padding(Left, Top, Right, Bottom);
            }
        }

        #endregion

        internal bool IsChanged()
        {
            return _changed;
        }

        internal void SetChanged(bool c)
        {
            _changed = c;
        }

        internal void ApplyVersionMetrics()
        {
            // 2015 and 2010 share one layout and 2007 has another; any other version falls to the
            // default branch, with a 25-pixel strip and a 1-pixel margin on the other three edges.
            switch (OutlookInfo.GetVersion())
            {
                case OLVersion.v2015:
                    Top = DEFAULT_GRIP_SIZE_V7;
                    // When docked on the right, the bottom and right margins drop to 0 and a
                    // 1-pixel left margin appears; otherwise the result is Bottom 6, Right 1, Left
                    // 0.
                    Bottom = OutlookInfo.IsDockedRight() ? 0 : 6;
                    Right = OutlookInfo.IsDockedRight() ? 0 : 1;
                    Left = OutlookInfo.IsDockedRight() ? 1 : 0;
                    break;
                case OLVersion.v2010:
                    Top = DEFAULT_GRIP_SIZE_V7;
                    Bottom = OutlookInfo.IsDockedRight() ? 0 : 6;
                    Right = OutlookInfo.IsDockedRight() ? 0 : 1;
                    Left = OutlookInfo.IsDockedRight() ? 1 : 0;
                    break;
                case OLVersion.v2007:
                    Top = DEFAULT_GRIP_SIZE_V7;
                    Left = 1;
                    Right = 1;
                    Bottom = 0;
                    break;
                default:
                    Top = DEFAULT_GRIP_SIZE_V3;
                    Left = 1;
                    Right = 1;
                    Bottom = 1;
                    break;
            }
        }

        private void InitializeDefaults()
        {
            // Visible is set before Width, and the Width setter only raises the changed flag while
            // visible, so Width goes from 0 to 234 with the flag still false.
            Visible = false;
            EnableClose = true;
            EnableCollapse = true;
            Orientation = FrameOrientation.Default;
            DefaultSize = BARX_DEFAULT_SIZE_EXPAND;
            // Matches the designer DefaultValue on Caption, so the designer treats an unchanged
            // caption as default and does not serialize it.
            Caption = "belvorio32 Bar";
            Width = DefaultSize;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    // Disposes the private container created in InitializeComponent before the
                    // base Component cleanup runs.
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
