/*
 * Shapes a borderless form to a background bitmap and draws its own caption and close button.
 * Loadregion builds the window region from the active background and a second region from a marker
 * image. WndProc then keeps points inside that marker region as client area and turns other client
 * points into caption, so the form drags from anywhere else. Mouse messages record the pointer and
 * the hovered element, which picks one of four close-button frames; releasing the left button over
 * the button queues Close, and WM_NCDESTROY releases the regions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using lbxutl32.Components;

namespace lbxutl32.UI.Forms
{
    /// <summary>
    /// Base implementaion of a UI box
    /// </summary>
    public class frmBase : Form
    {
        private const string RESOURCE_PATH = "_Resources._frm";

        private const int hSysMargin = 3;
        private const int vSysMargin = 3;
        private const int SysSize = 27;
        private const int SysSize2 = 52;
        private const int SysHeigth = 22;

        static readonly Image[] Images = new Image[]{
            Utils.GetImage(RESOURCE_PATH, "dlgA.png"),      // active background 0
            Utils.GetImage(RESOURCE_PATH, "dlgB.png"),      // dis-active background 1
            Utils.GetImage(RESOURCE_PATH, "dlgNC.png"),     // determines the empty client area of a canvas 2
            Utils.GetImage(RESOURCE_PATH, "sysclose.bmp"),  // close button 3
            Utils.GetImage(RESOURCE_PATH, "sysmin.bmp"),    // minimized button (currently not supported) 4
        };


        /// <summary>
        /// Must follow Images, since static initialisers run in text order and CreateSysButtnLst
        /// reads Images[3]. The strip is cut into four equal frames, and its top-left pixel colour
        /// is treated as transparent.
        /// </summary>
        static readonly ImageList SysBtnClose = CreateSysButtnLst();
        wndelement m_SelectedElement = wndelement.canvas;
        wndelement SelectedElement
        {
            get
            {
                return m_SelectedElement;
            }
            set
            {
                // Repaints the system area only when the element actually changes.
                if (value == m_SelectedElement)
                    return;

                m_SelectedElement = value;
                UpdateSysRct();
            }
        }
        static ImageList CreateSysButtnLst()
        {
            ImageList imglst = new ImageList();
            Bitmap btn = Images[3] as Bitmap;
            // sice is now a n states struct
            imglst.ImageSize = new Size(btn.Width / 4, btn.Height);
            imglst.TransparentColor = btn.GetPixel(0, 0);
            imglst.ColorDepth = ColorDepth.Depth24Bit;
            imglst.Images.AddStrip(btn);

            return imglst;
        }

        /// <summary>
        /// A 52 by 22 area at the top right with 3-pixel margins: for Width 400 it spans x 345 to
        /// 397, and BtnRct, the close button's hit box, x 370 to 397.
        /// </summary>
        Rectangle SysRct
        {
            get
            {
                return new Rectangle(this.Width - SysSize2 - hSysMargin,
                    vSysMargin, SysSize2, SysHeigth);
            }
        }

        Rectangle BtnRct
        {
            get
            {
                return new Rectangle(this.Width - SysSize - hSysMargin,
                  vSysMargin, SysSize, SysHeigth);
            }
        }
        Image GetImg
        {
            get
            {
                Image ImgClose = SysBtnClose.Images[0];
                Rectangle rcSys = BtnRct;

                // Frames 0 and 1 are the idle button on an inactive and an active form, 2 and 3
                // the hovered button released and pressed.
                if (SelectedElement == wndelement.canvas || SelectedElement == wndelement.navbutton)
                    ImgClose = SysBtnClose.Images[FLAG_ACTIVATED ? 1 : 0];
                else
                    ImgClose = SysBtnClose.Images[FLAG_MOUSE_STATE_DOWN ? 3 : 2];
                return ImgClose;
            }
        }

        bool FLAG_MOUSE_STATE_DOWN { get; set; }
        bool FLAG_ACTIVATED { get; set; }

        bool UpdateRequired
        {
            get
            {
                return SysRct.Contains(
                   new Point(M_X, M_Y)
                );
            }
        }

        IntPtr HRGN { get; set; }
        IntPtr HRGNNC { get; set; }
        Region RegionObj { get; set; }
        Region RgnNC { get; set; }
        Graphics HRGNGRPHOBJ { get; set; }

        [DllImport("gdi32.dll")]
        private static extern Boolean DeleteObject(int hGdi);
        [DllImport("gdi32.dll")]
        private static extern Boolean PtInRegion(IntPtr hRgn, int x, int y);
        [DllImport("user32.dll")]
        private static extern Boolean ScreenToClient(IntPtr hWnd, ref Point p);
        [DllImport("user32.dll")]
        private static extern Boolean GetClientRect(IntPtr hWnd, ref Rectangle rc);
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern Int32 PostMessage(
                      IntPtr hWmd,
                      Int32 Msg,
                      Int32 wParam,
                      Int32 lParam);

        Point Position
        {
            get
            {
                return new Point(M_X, M_Y);
            }
        }

        /// <summary>
        /// Last pointer position in client coordinates, written by both mouse-move handlers;
        /// WM_LBUTTONUP tests it instead of its own coordinates.
        /// </summary>
        int M_X { get; set; }
        int M_Y { get; set; }

        void ReleaseRegion()
        {
            // The null check makes a second call do nothing.
            if (null == HRGNGRPHOBJ)
                return;

            HRGNGRPHOBJ.Dispose();
            RgnNC.Dispose();
            RegionObj.Dispose();

            HRGNGRPHOBJ = null;
            HRGN = IntPtr.Zero;
            HRGNNC = IntPtr.Zero;

            Region = null;
            RgnNC = null;
        }
        /// <summary>
        /// RgnNC, from dlgNC.png, marks the points that stay client area for hit-testing and mouse
        /// tracking; the form is sized one pixel larger than the background in each direction.
        /// </summary>
        void Loadregion()
        {
            Image img = Images[0];

            HRGNGRPHOBJ = this.CreateGraphics();

            RegionObj = Utils.GetRegion(img as Bitmap);
            RgnNC = Utils.GetRegion(Images[2] as Bitmap);

            HRGN = RegionObj.GetHrgn(HRGNGRPHOBJ);

            HRGNNC = RgnNC.GetHrgn(HRGNGRPHOBJ);

            this.Width = img.Width + 1;
            this.Height = img.Height + 1;

            Region = RegionObj;
        }

        void ResetSysRct()
        {
            SelectedElement = wndelement.canvas;
            // The setter skips the repaint when the element is already canvas, so this call still
            // redraws the button after FLAG_ACTIVATED changes.
            UpdateSysRct();
        }

        void UpdateSysRct()
        {
            // Update paints the invalidated area now rather than at the next WM_PAINT.
            this.Invalidate(SysRct);
            this.Update();
        }
        /// <summary>
        /// Non-client moves carry screen coordinates, hence PointToClient; moving over caption
        /// points clears any hover.
        /// </summary>
        void QueryNcMouseMoove(IntPtr hWnd, IntPtr lParam)
        {
            Point zPosition = new Point()
            {
                X = Utils.LOWORD(lParam),
                Y = Utils.HIWORD(lParam)
            };

            zPosition = PointToClient(zPosition);

            M_X = zPosition.X;
            M_Y = zPosition.Y;

            SelectedElement = wndelement.canvas;
        }

        void QueryMouseMoove(IntPtr hWnd, System.IntPtr lParam)
        {
            Point zPosition = new Point()
            {
                X = Utils.LOWORD(lParam),
                Y = Utils.HIWORD(lParam)
            };

            M_X = zPosition.X;
            M_Y = zPosition.Y;

            // This local shadows the property; only the final assignment through this triggers the
            // repaint.
            wndelement SelectedElement = wndelement.canvas;

            if (null != RgnNC && RgnNC.IsVisible(zPosition))
            {
                // Inside RgnNC, rows above y 32 count as the close button only within BtnRct;
                // lower rows are navbutton. With Width 400, (380, 10) selects sysbutton and (300,
                // 10) canvas.
                SelectedElement = zPosition.Y < 32 ? wndelement.sysbutton : wndelement.navbutton;
                if (SelectedElement == wndelement.sysbutton)
                {
                    if (!BtnRct.Contains(zPosition))
                        SelectedElement = wndelement.canvas;
                }
            }
            else
                SelectedElement = wndelement.canvas;

            this.SelectedElement = SelectedElement;
        }
        bool PtInClient(IntPtr lParam, bool fScrn)
        {
            return PtInClient(lParam.ToInt32(), fScrn);
        }
        bool PtInClient(int lParam, bool fScrn)
        {
            Point zPosition =
            new Point(
                Utils.LOWORD(lParam),
                Utils.HIWORD(lParam)
            );

            return PtInClient(zPosition, fScrn);
        }
        /// <summary>
        /// True when p lies outside RgnNC or no RgnNC exists; fScrn marks p as screen coordinates.
        /// </summary>
        bool PtInClient(Point p, bool fScrn)
        {
            if (fScrn)
                p = PointToClient(p);

            return !(null != RgnNC && RgnNC.IsVisible(p));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.DrawImage(GetImg, new Point(this.Width - 30, 2));
            e.Graphics.DrawString(this.Text, SystemFonts.CaptionFont, Brushes.White, new PointF(5, 5));
        }

        protected override void WndProc(ref Message m)
        {
            // Base processing first, so m.Result already holds the default hit-test result.
            base.WndProc(ref m);

            switch (m.Msg)
            {
                case (int)wndmsg.WM_NCHITTEST:
                    {
                        // Client points outside RgnNC become caption, so dragging them moves the
                        // window; only points inside RgnNC stay client, so the button cases below
                        // see the pointer only there.
                        if (PtInClient(m.LParam, true))
                            if (m.Result.ToInt32() == (int)wndprms.HTCLIENT)
                                m.Result = new IntPtr((int)wndprms.HTCAPTION);
                    }
                    break;
                case (int)wndmsg.WM_LBUTTONDOWN:
                    {
                        FLAG_MOUSE_STATE_DOWN = true;
                        UpdateSysRct();
                    }
                    break;
                case (int)wndmsg.WM_LBUTTONUP:
                    {
                        FLAG_MOUSE_STATE_DOWN = false;
                        UpdateSysRct();
                        // Position comes from the last WM_MOUSEMOVE, so a release whose last move
                        // was over BtnRct closes the form.
                        if (BtnRct.Contains(Position))
                            RequestClose();
                    }
                    break;
                case (int)wndmsg.WM_MOUSEMOVE:
                    {
                        QueryMouseMoove(m.HWnd, m.LParam);
                    }
                    break;
                case (int)wndmsg.WM_NCMOUSEMOVE:
                    {
                        QueryNcMouseMoove(m.HWnd, m.LParam);
                    }
                    break;
                case 0x0082: // WM_NCDESTROY
                    {
                        // WM_NCDESTROY is the last message a window receives, tying the regions'
                        // lifetime to the window handle.
                        ReleaseRegion();
                    }
                    break;
            }
        }
        /// <summary>
        /// Activation swaps backgrounds and redraws the close button's idle frame to match.
        /// </summary>
        private void LiveBox_Activated(object sender, EventArgs e)
        {
            FLAG_ACTIVATED = true;
            this.BackgroundImage = Images[0];
            ResetSysRct();
        }

        private void LiveBox_Deactivate(object sender, EventArgs e)
        {
            FLAG_ACTIVATED = false;
            this.BackgroundImage = Images[1];
            ResetSysRct();
        }


        /// <summary>
        /// Focus moving in or out also drops any hover.
        /// </summary>
        private void LiveBox_Enter(object sender, EventArgs e)
        {
            ResetSysRct();
        }

        private void LiveBox_Leave(object sender, EventArgs e)
        {
            ResetSysRct();
        }

        private void SetDoubleBufferStyle()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
            this.DoubleBuffered = true;
        }

        #region Public Objects
        internal void RequestClose()
        {
            // Close is queued with BeginInvoke rather than called directly, so it runs after the
            // current message handler returns.
            BeginInvoke(new MethodInvoker(Close));
        }

        public void UpdateFormLocation(IntPtr H)
        {
            Rectangle rc;

            // GetClientRect writes left, top, right, bottom into Rectangle's X, Y, Width and
            // Height fields; a client rectangle has left and top 0, so right and bottom become
            // Width and Height.
            rc = new Rectangle();

            // The owner's client size: a window of this process through WinForms, another one
            // through user32 where it has GetClientRect, else the screen's working area.
            Control owner = Control.FromHandle(H);
            if (null != owner) rc = owner.ClientRectangle;
            else try { GetClientRect(H, ref rc); } catch (TypeLoadException) { rc = Screen.PrimaryScreen.WorkingArea; }

            // Centres on the owner's size only, offset 15 pixels: an 800 by 600 owner and a 400 by
            // 300 form give (215, 165).
            Location = new Point((rc.Width / 2) - (this.Width / 2) + 15, (rc.Height / 2) - (this.Height / 2) + 15);
        }
        #endregion

        private System.ComponentModel.IContainer components = null;

        public frmBase()
        {
            InitializeComponent();
            SetDoubleBufferStyle();

            // After InitializeComponent, so the image-based size replaces the designer's
            // ClientSize.
            Loadregion();

            this.BackgroundImage = Images[0];
            this.Text = "LiveBox";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // LiveBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "LiveBox";
            this.Text = "LiveBox";
            this.Deactivate += new System.EventHandler(this.LiveBox_Deactivate);
            this.Activated += new System.EventHandler(this.LiveBox_Activated);
            this.Enter += new System.EventHandler(this.LiveBox_Enter);
            this.Leave += new System.EventHandler(this.LiveBox_Leave);
            this.ResumeLayout(false);

        }
    }
}
