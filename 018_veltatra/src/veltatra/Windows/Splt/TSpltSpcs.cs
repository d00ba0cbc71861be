/*
 * Holds one splitter's settings: whether moves resize the owner or only slide the splitter window,
 * whether splitting is allowed, and the strip thickness. Dock is not stored but read from the
 * owning splitter's pane.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using veltatra.Panes;

namespace veltatra.Windows.Splt
{
    [ComVisible(false)]
    [ToolboxItem(false)]
    public class TSpltSpcs : Component
    {
        IContainer _Container_
            = (IContainer)null;

        private TSplt32 _Parent_  = null;
        /// <summary>
        /// Starts true, but TSplt32 sets it to false when it creates its settings.
        /// </summary>
        private bool    _Default_ = true;
        private bool    _Enabled_ = true;
        /// <summary>
        /// Strip thickness, 8 unless changed; GetSplitterRect uses it both to size the strip and to
        /// offset it from the pane's edge.
        /// </summary>
        private Int32   _Size_    = 8;


        [Browsable(false)]
        public TSplt32 Parent
        {
            get { return this._Parent_; }
            set { this._Parent_ = value; }
        }

        [Category( "Appearance" )]
        [Browsable(true)]
        public DockType Dock
        {
            // Parent must be assigned before this is read. Without a pane, as for a sidebar owner,
            // it reports Right, which makes movement follow the x coordinate.
            get { return ( Parent.Pane == null ) ? DockType.Right : Parent.Pane.Properties.ViewDockType; }
        }
        [Browsable(true)]
            [Category( "Behaviour" )]
        public bool Default { get { return _Default_; } set { this._Default_ = value; } }


        [Browsable(true)]
            [Category( "Behaviour" )]
        public bool Enabled { get { return this._Enabled_; } set { this._Enabled_ = value; } }

        /// <summary>Width of borderline.</summary>
        [Category("Appearance")]
        [Browsable(true)]
        public    Int32    Size            { get{ return this._Size_;    } set{ _Size_ = value; } }

        public TSpltSpcs()
        {
            this.InitializeComponent();
        }
        /// <summary>In addition it allows you to expose "Appearance-, and Behaviour-Properties".</summary>
        /// <param name="container">IContainer implementation.</param>
        public TSpltSpcs( IContainer container )
        {
            // container must not be null; registering here lets the owning splitter's private
            // container dispose these settings along with it.
            container.Add(this);
            this.InitializeComponent();
        }

        #region Overrides

        protected override void Dispose( bool disposing )
        {
            if ( ( disposing ) && ( _Container_ != null ) )
                _Container_.Dispose();

            base.Dispose(disposing);
        }

        #endregion Overrides

        #region Initialization Code

        private void InitializeComponent()
        {
            _Container_ = new System.ComponentModel.Container();
        }

        #endregion Inits
    };
}
