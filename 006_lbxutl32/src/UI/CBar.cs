/*
 * Hosts a sidebar panel that holds up to three views: a default sidebar view, a preview view and
 * an index view. A view is switched by setting ViewType, which creates the target control on first
 * use, adds it docked and hidden, and then shows only that control. UI activation calls are
 * forwarded to the CViewEx stored in the default control's Tag, or to the preview. Release
 * suspends the bar and disposes every child view and the background image. Once the bar is
 * suspended or disposed, later activation calls and view switches have no effect.
 */
using System.Windows;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;

using veltatra.UI;
using veltatra.UI.MAPI;

namespace lbxutl32.UI
{
    public sealed class CBar : Control
    {
        private IContainer components = null;

        private BarViewType m_BarViewType;

        /// <summary>
        /// Set by Release. Suspended also reports true once the control is disposing or disposed.
        /// </summary>
        private bool m_bSuspended;

        internal Control pDefault;

        internal Control pPreview;

        internal Control pIndex;

        /// <summary>
        /// Splash background drawn by OnPaint. It is null after Release, and then base painting is
        /// used instead.
        /// </summary>
        private Image Bkimg { get; set; }

        public BarViewType ViewType
        {
            get
            {
                return m_BarViewType;
            }
            set
            {
                // Order matters here: the target control must exist before SetActiveControl can
                // show it, and the stored type changes last.
                if (Suspended) return;
                if (!AllowViewSwitch(value))
                    return;
                OnViewTypeChanged(value);
                SetActiveControl(value);
                m_BarViewType = value;
            }
        }

        public CFrame Frame { get; private set; }

        public bool Suspended
        {
            get
            {
                // True while disposing, after disposal, or once the flag has been set.
                return !(!Disposing && !IsDisposed) || m_bSuspended;
            }
            set
            {
                // Writes are ignored after disposal. The disposed state already makes Suspended
                // true in that case.
                if(!IsDisposed) m_bSuspended = value;
            }
        }

        public void OnUIActivate(lbxutl32.MSO.CMessage msg)
        {
            if (Suspended) return;
            // Only the current view reacts. In the index view the message is ignored.
            if (this.ViewType == BarViewType.dflt) this.DoRefreshSidebar(msg);
            if (this.ViewType == BarViewType.preview) this.DoPreview(msg);
        }

        public void OnUIActivate(lbxutl32.MSO.ITDocInfo e)
        {
            if (Suspended) return;
            // Switching to the default view first creates pDefault when needed, so the Tag cast
            // that follows has a CViewEx to work on.
            ViewType = BarViewType.dflt;
            ((CViewEx)pDefault.Tag). OnUIActivate(e);
        }

        public void OnUIActivate()
        {
            if (Suspended) return;
            ViewType = BarViewType.dflt;
            ((CViewEx)pDefault.Tag). OnUIActivate(true);
        }

        public void OnUIDeactivate()
        {
            if (Suspended) return;
            // Forwarding only happens on the UI thread and while the window handle is live. A
            // deactivation that arrives from another thread, or after the handle is gone, is
            // dropped.
            if (Disposing || IsDisposed || !IsHandleCreated || InvokeRequired || !veltatra.WinAPI.USER32.IsWindow(Handle)) return;
            if (pDefault == null || pDefault.Tag == null || !(pDefault.Tag is CViewEx)) return;
            if(!(null == pDefault)) ((CViewEx)pDefault.Tag).OnUIDeactivate();
        }

        private void OnViewTypeChanged(BarViewType e)
        {
            if (IsDisposed) return;
            ValidateControl(e);
        }

        private void ValidateControl(BarViewType e)
        {
            ValidateDefaultControl(e);
            ValidateIndexControl(e);
            ValidatePreviewControl(e);
        }

        private void ValidateDefaultControl(BarViewType e)
        {
            // The CViewEx is built with Frame, so Frame must already be set. Its Host is added to
            // the bar, and the view is sent OnUIDeactivate right after it is created.
            if ((BarViewType.dflt == e) && null == pDefault)
                if (!(null ==(pDefault = ValidateControlSpcs(new CViewEx(Frame, SysCtrlType.Sidebar).Host))))
                    ((CViewEx)pDefault.Tag).OnUIDeactivate();
        }

        private void ValidateIndexControl(BarViewType e)
        {
            // The new CIndex gets OnUIActivate straight away, unlike the default view.
            if ((BarViewType.index == e) && null == pIndex)
                 if (!(null ==(pIndex = ValidateControlSpcs(new CIndex(this)))))
                     ((CIndex)pIndex).OnUIActivate();
        }

        private void ValidatePreviewControl(BarViewType e)
        {
            if ((BarViewType.preview == e) && null == pPreview)
                pPreview = ValidateControlSpcs(new TPreview());
        }

        private void SetActiveControl(BarViewType e)
        {
            // Exactly one existing child ends up visible. Controls not yet created are skipped.
            if(!(null ==pDefault)) pDefault.Visible = BarViewType.dflt == e;
            if (!(null ==pPreview)) pPreview.Visible = BarViewType.preview == e;
            if (!(null ==pIndex)) pIndex.Visible = BarViewType.index == e;
        }

        private bool AllowViewSwitch(BarViewType e)
        {
            // A switch is allowed when the target control does not exist yet, even if the type
            // equals the stored one. For example, the first switch to dflt goes ahead even though
            // dflt may already be the stored value. Otherwise, only a change of type is allowed.
            if((BarViewType.dflt == e) && null == pDefault) return true;
            else if((BarViewType.preview == e) && null == pPreview) return true;
            else if ((BarViewType.index == e) && null == pIndex) return true;
            return !(e == m_BarViewType);
        }

        private void DoPreview(lbxutl32.MSO.CMessage pMsg)
        {
            // The cast assumes the preview view is active, which OnUIActivate checks before
            // calling this.
            if (!Suspended && null != pMsg)
                ((TPreview)pPreview).Preview(pMsg.MAPIOBJECT.INTERFACE);
        }

        private void DoRefreshSidebar(lbxutl32.MSO.CMessage msg)
        {
            if (!Suspended && null != msg)
            {
                // The message info is disposed once its ID has been passed to the default view.
                using (lbxutl32.MSO.CMessageInfo t = new lbxutl32.MSO.CMessageInfo(msg))
                {
                    ((CViewEx)pDefault.Tag).OnUIActivate(t.ID);
                }
            }
        }

        /// <summary>
        /// Added hidden, so that only SetActiveControl decides which child is shown.
        /// </summary>
        private Control ValidateControlSpcs(Control c)
        {
            c.Dock = DockStyle.Fill;
            c.Visible = false;
            Controls.Add(c);
            return c;
        }

        public void Release()
        {
            // Suspended is set first, so a second Release call does nothing, and so does any
            // ViewType change made while the children are being disposed.
            if (!Suspended)
            {
                Suspended = true;
                ReleaseControl(pDefault);
                pDefault = null;
                ReleaseControl(pPreview);
                pPreview = null;
                ReleaseControl(pIndex);
                pIndex = null;
                if (!(null == Bkimg))
                {
                    Bkimg.Dispose();
                    Bkimg = null;
                }
            }
        }



        private void ReleaseControl(Control c)
        {
            if (!(null == c)) c.Dispose();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (null == Bkimg)
            {
                base.OnPaint(e);
            }
            else e.Graphics.DrawImage(Bkimg, e.ClipRectangle);
        }

        public CBar()
        {
            InitializeComponent();
            // User painting, double buffering and transparent back colour are enabled together so
            // the background image can be painted without flicker.
            this.SetStyle(ControlStyles.UserPaint, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            DoubleBuffered = true;
            this.BackColor = Color.Transparent;
            this.Bkimg = Components.Utils.GetImage("Resources", "splshbkgnd.png");
        }

        /// <summary>
        /// Frame is set before any view switch. If indexing is still incomplete, the bar opens on
        /// the index view, which creates a CIndex.
        /// </summary>
        public CBar(CFrame obj)
            : this()
        {
            Frame = obj;
            if (!LModuleRegistry.INDEXING_COMPLETED)
                ViewType = BarViewType.index;
        }

        protected override void Dispose(bool disposing)
        {
            Debug.WriteLine("disposing  bar ctrl ..");
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: names the control and sets its starting size without running a layout
        /// pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.DoubleBuffered = true;
            this.Name = "CtrlFrame";
            this.Size = new System.Drawing.Size(183, 272);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
