/*
 * Hosts a pane's content and paints its background, a stretch arrow in the splitter strip and
 * border lines chosen by the side the pane is docked on. It also pops up a drop-down frame when
 * the pane is clicked. MonitorMouseMove registers _HookMessageFilter, which tests the cursor
 * against this control's screen rectangle and flips a hover flag that forces an immediate repaint.
 * ShowDropFrame has to run before a mouse-up on a pane whose IsDown is true, because OnMouseUp
 * shows DropFrameHost directly. The control shown in the frame is requested lazily through
 * E_ModuleControl events, and the field is cleared once that control is disposed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using veltatra.WinAPI;
using veltatra.Windows.Splt;
using veltatra.UI;
using veltatra.Panes;
using veltatra.Interop.Office;

namespace veltatra.Windows.Panes
{
	[ToolboxItem(false)]
	[System.Runtime.InteropServices.ComVisible( false )] 
	public class TPaneCtrl : ContainerControl
	{
		#region -> Members

		/// <summary>
		/// Both images are loaded once from embedded resources when the class is first used and are
		/// shared by every instance. Arrow is drawn for top and bottom docking, Toggle for left and
		/// right.
		/// </summary>
		static private readonly Image	Arrow =Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("veltatra.skin.StretchBottom.gif"))		,
										Toggle=Image.FromStream(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("veltatra.skin.StretchRight.gif")	) ;

		private IContainer     container		;
		/// <summary>
		/// Hover flag, set from the hook when the cursor enters or leaves this control's screen
		/// rectangle.
		/// </summary>
		private bool			mouseover		;
		/// <summary>
		/// Control shown inside the drop frame. _DropWindow fills it on first use, Dispose disposes
		/// it, and its own Disposed event clears it.
		/// </summary>
		private Control			dropctrl		;
		private TDrop			dropframe		;
		private TPane			pane			;
		/// <summary>
		/// While true, hover changes and mouse-up pop-ups are ignored, and the background brush is
		/// told about it.
		/// </summary>
		private bool			exiting			;
		private bool			dropraiseCloseEvent;
		#endregion

		#region -> Framework	
		public TPaneCtrl()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Disposes the lazily fetched drop-down control together with this control.
			if( disposing && null!=this.dropctrl ) this.dropctrl.Dispose() ;
			if( disposing && container != null ) container.Dispose();
			base.Dispose( disposing );
		}

		#region Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout() ;
			MouseDown+=new MouseEventHandler(this.OnMouseDown) ;
			MouseUp	+=new MouseEventHandler(this.OnMouseUp	) ;
			ResumeLayout(false) ;
		}
		#endregion
		#endregion
		/// <summary>Fits the contained control to the pane.</summary>
		internal void MakesResize() { if (Controls.Count > 0) Controls[0].Dock = DockStyle.Fill; }
		/// <summary>Lets the pane scroll its content.</summary>
		internal void MakesAutoScroll() { AutoScroll = true; }

		#region -> DropFrame

		private void OnDropFrameClosed(object sender,EventArgs e)
		{
		}

		public TDrop			DropFrameHost
		{
			get{ return this.dropframe ; }
		}

		/// <summary>
		/// Only stores the frame. ShowDropFrame creates it and attaches the Opening and Closed
		/// handlers.
		/// </summary>
		private void CreateDropFrame(TDrop value)
		{
			this.dropframe = value ;
		}

		public TPane			Pane /*Outlook2003*/
		{
			get{ return this.pane				; }
			set{ this.pane = value				; }
		}

		public bool				IsOutlookExplorerPane /*Outlook2003*/
		{
			// Walks Pane, Parent, Parent and returns false at the first null link, so it is true
			// only when the grandparent holds an explorer.
			get{ return null==this.Pane ? false : null==this.Pane.Parent ? false : null==this.Pane.Parent.Parent ? false : null!=this.Pane.Parent.Parent.Explorer  ; }
		}
	
		public bool				IsOutlookInspectorPane /*Outlook2003*/
		{
			// Same null-guarded walk as IsOutlookExplorerPane, but tests the grandparent's
			// inspector.
			get{ return null==this.Pane ? false : null==this.Pane.Parent ? false : null==this.Pane.Parent.Parent ? false : null!=this.Pane.Parent.Parent.Inspector ; }
		}

		public bool				IsCommandBarControl /*Outlook2003*/
		{
			get{ return null!=this.Pane.CombarControl ; }
		}

		public object			Context /*Outlook2003*/
		{
			// For a command bar control, returns the parent of the parent of the command bar
			// holding it. Otherwise returns the inspector if this is an inspector pane, else the
			// explorer.
			get{ return this.IsCommandBarControl ? this.Pane.CombarControl.Parent.CommandBar.Parent.Parent : this.IsOutlookInspectorPane ? this.Pane.Parent.Parent.Inspector : this.Pane.Parent.Parent.Explorer ; }
		}

		#endregion
		#region -> Drawing
		private bool GetMouseOut()
		{
			return this.mouseover ;
		}

		private void SetMouseOut(bool value)
		{
			// Repaints only on a real change and never while exiting, so repeated hook calls with
			// the same in/out result cost nothing.
			if(this.mouseover!=value && !this.CantFeedback())
			{
				this.mouseover=value ;

				// Invalidates the whole client area with erase, then UpdateWindow paints at once
				// rather than waiting for a later WM_PAINT.
				USER32.InvalidateRect	(this.Handle,IntPtr.Zero,true)	;
				USER32.UpdateWindow		(this.Handle)					;
			}
		}
		internal bool CantFeedback /*Outlook2003*/
			()
		{
			return this.exiting ;
		}
		internal void SetFeed /*Outlook2003*/
			(bool value)
		{
			this.exiting=value ;
		}
		
		private bool ToggleStreachBottom /*Outlook2003*/
		{
			get
			{
				// An explorer pane gets a bottom line unless it is docked at the top, and an
				// inspector pane only when it is docked at the top. For example, an explorer pane
				// docked Left gives true, and an inspector pane docked Bottom gives false.
				return	this.IsOutlookExplorerPane && this.Pane.Properties.ViewDockType!=DockType.Top ? true :
						this.IsOutlookInspectorPane ? this.Pane.Properties.ViewDockType==DockType.Top : false	;
			}
		}
		
		private bool ToggleStreachTopExplorer /*Outlook2003*/
		{
			get
			{
				// Always false for explorer panes. Any other pane gets a top line only when it is
				// docked at the bottom.
				return	this.IsOutlookExplorerPane ?
						false : this.Pane.Properties.ViewDockType==DockType.Bottom ;
			}
		}

		private bool ToggleStreachRightExplorer /*Outlook2003*/
		{
			// True for every pane that is not an inspector pane, including panes without a parent
			// chain.
			get{ return this.IsOutlookInspectorPane ? false : true ; }
		}

		private bool ToggleStreachLeftExplorer /*Outlook2003*/
		{
			get{ return this.IsOutlookInspectorPane ? false : true ; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// The finally block disposes the pen on the early returns as well.
			Pen pen=new Pen(FramePalette.Frame) ;
			
			try
			{
				_PaintBkgrd		(e)			;
				_PaintArrow		(e)			;

				// Inspector panes get background and arrow but no borders. The null-parent return
				// matters because the border methods index Pane.Parent by dock side.
				if(IsOutlookInspectorPane)
					return					;

				if(null==Pane.Parent)
					return					;

				if(bz.xx())
					return					;

				if(bz.yb())
					return					;

				// Each of these returns unless the pane is docked on its own side, so only one of
				// them draws.
				this._PaintTopSide			(pen,e) ;
				this._PaintBottomSide		(pen,e) ;
				this._PaintRightSide		(pen,e) ;
				this._PaintLeftSide			(pen,e) ;
			}	
			finally
			{
				pen.Dispose()				;
			}
		}
		
		private void _PaintBkgrd /*Outlook2003*/
			(PaintEventArgs e)
		{ 
			// Plain panes fill just the clip rectangle. Command bar controls use the interpolation
			// brush, given the exiting flag and the IsDown state.
			if(!this.IsCommandBarControl)
			{
				SolidBrush brush=new SolidBrush(FramePalette.FrameBkGrnd);
				try
				{
					e.Graphics.FillRectangle
						(brush,e.ClipRectangle);
				}
				finally{ brush.Dispose(); }
				return ;
			}
			GDI32.PaintInterpolationBrush
				(this, e.Graphics, CantFeedback(),Pane.Properties.IsDown());
		}

		private void _PaintArrow /*Outlook2003*/
			(PaintEventArgs e)
		{
			// No arrow is drawn for command bar controls or when the splitter is disabled.
			if(IsCommandBarControl)
				return;

			if(!Pane.Splitter.Properties.Enabled)
				return;

			if(Pane.Properties.ViewDockType==DockType.Top || Pane.Properties.ViewDockType==DockType.Bottom)
			{
				// The x position is 4 pixels left of the horizontal centre. When docked Top, the
				// arrow sits in the splitter strip at the bottom: Size 200 with splitter 5 gives y
				// 195. When docked Bottom, y is 0.
				e.Graphics.DrawImage
				(
					Arrow	,
					this.Width/2-4, Pane.Properties.ViewDockType==DockType.Top ? Pane.Properties.Size-Pane.Splitter.Properties.Size : 0 );
				return ;
			}
			// Docked Right, the splitter is at the left edge, so x is 0. Otherwise x is Size minus
			// splitter size, the start of the right-hand strip.
			e.Graphics.DrawImage
			(
				Toggle	,
				Pane.Properties.ViewDockType==DockType.Right ? 0 : Pane.Properties.Size-Pane.Splitter.Properties.Size ,
				this.Height/2-4
			);
        }
        #endregion
        #region TrackPopup
        internal void ShowDropFrame /*Outlook2003*/
			()
		{
			// The frame is created once; later calls return without changes.
			if(null!=DropFrameHost)
				return ;

			CreateDropFrame
				(new TDrop(this));	/*DropDown*/

			// These handlers let the module replace the dropped control before the frame opens and
			// after it closes.
			DropFrameHost.Closed  +=new ToolStripDropDownClosedEventHandler(_DropFrameHostClosed)	;
			DropFrameHost.Opening +=new System.ComponentModel.CancelEventHandler(_DropFrameHostOpening);
		}
		//------------------------------------------------------------
		internal unsafe void MonitorMouseMove
			()
		{
			bb.oc
			(
				_HookMessageFilter
			);
		}
		
		/// <summary>
		/// The hook code is ignored. Returning before IsHandleCreated passes keeps the Handle
		/// property from creating the window from inside a hook callback.
		/// </summary>
		private unsafe void _HookMessageFilter(int code,CBT_MOUSEHOOKSTRUCT* data)
		{
			if(!Pane.Properties.Visible)				return ;
			if(!this.IsHandleCreated)					return ;
			
			if(!USER32.IsWindowVisible(Handle))
				return ;
			else
			{
				RECT rect=new RECT()						;
				rect.top	=0								;
				rect.left	=0								;				
				rect.right	=this.Width						;
				rect.bottom	=this.Height					;

				// Maps both rectangle corners from client to screen coordinates, since the hook's
				// pt is in screen coordinates.
				USER32.MapWindowPoints (this.Handle, IntPtr.Zero , ref rect, 2);
				SetMouseOut(USER32.PtInRect(ref rect,(*data).pt))	;
			}
		}
		#endregion
		#region Draw-Borders
		private void _PaintTopSide
			(System.Drawing.Pen border,PaintEventArgs e)
		{
			if(Pane.Properties.ViewDockType!=DockType.Top)
				return;

			bool splitterEnabled=Pane.Splitter.Properties.Enabled;
			// Nodes 0 to 3 are the corners. Nodes 4 and 5 are the ends of the splitter line,
			// splitter-size pixels up from the bottom: Height 100 with splitter 5 gives y 95.
			Point[] nodes=new Point[]	{
											new Point(0				,0)	,
											new Point(this.Width-1	,0)	,
											new Point(0				,this.Height-1)	,
											new Point(this.Width-1	,this.Height-1)	,
											new Point(0				,this.Height-this.Pane.Splitter.Properties.Size)	,
											new Point(this.Width-1	,this.Height-this.Pane.Splitter.Properties.Size)	,
										} ;

			if(ToggleStreachTopExplorer)			
				e.Graphics.DrawLine(border,nodes[0],nodes[1])			;

			// The side edge stops at the splitter line when the splitter is enabled, and at the
			// bottom corner otherwise.
			if(ToggleStreachLeftExplorer || Pane.Parent[DockType.Left ].Properties.Visible)
				if(!bz.yb())
					e.Graphics.DrawLine(border,nodes[0],splitterEnabled ? nodes[4] : nodes[2])							;
			
			if(ToggleStreachRightExplorer || Pane.Parent[DockType.Right].Properties.Visible)
				if(!bz.yb())
					e.Graphics.DrawLine(border,nodes[1],splitterEnabled ? nodes[5] : nodes[3])							;
											
			if(ToggleStreachBottom)					
				e.Graphics.DrawLine(border,nodes[2],nodes[3])							;

			if(splitterEnabled)									
				e.Graphics.DrawLine(border,nodes[4],nodes[5])							;
		}
		
		private void _PaintBottomSide
			(System.Drawing.Pen border,PaintEventArgs e)
		{
			if(Pane.Properties.ViewDockType!=DockType.Bottom)
				return;

			bool splitterEnabled=Pane.Splitter.Properties.Enabled;
			// Docked at the bottom, the splitter is along the top, so nodes 2 and 3 lie at y equal
			// to the splitter size minus 1.
			Point[] nodes=new Point[]	{
											new Point(0				,0)	,
											new Point(this.Width-1	,0)	,
											new Point(0				,this.Pane.Splitter.Properties.Size-1)	,
											new Point(this.Width-1	,this.Pane.Splitter.Properties.Size-1)	,
											new Point(0				,this.Height-1)	,
											new Point(this.Width-1	,this.Height-1)	,
										} ;
			
			if(splitterEnabled)									
				e.Graphics.DrawLine(border,nodes[2],nodes[3])							;

			if(ToggleStreachTopExplorer)			
				e.Graphics.DrawLine(border,nodes[0],nodes[1])							;

			if(ToggleStreachRightExplorer || Pane.Parent[DockType.Right].Properties.Visible)
				e.Graphics.DrawLine(border,splitterEnabled ? nodes[2] : nodes[0],nodes[4])							;

			if(ToggleStreachLeftExplorer  || Pane.Parent[DockType.Left].Properties.Visible)
				e.Graphics.DrawLine(border,splitterEnabled ? nodes[3] : nodes[1],nodes[5])							;
											
			if(ToggleStreachBottom)					
				e.Graphics.DrawLine(border,nodes[4],nodes[5])							;
		}

		private void _PaintRightSide
			(System.Drawing.Pen border,PaintEventArgs e)
		{
			if(Pane.Properties.ViewDockType!=DockType.Right)
				return;

			bool splitterEnabled=Pane.Splitter.Properties.Enabled;
			// Docked Right, the splitter line runs vertically at x equal to the splitter size
			// minus 1, and the top and bottom lines start there when it is enabled.
			Point[] nodes=new Point[]	{
											new Point(0							,0)	,
											new Point(this.Width-1				,0)	,
											new Point(0							,this.Height-1)	,
											new Point(this.Width-1				,this.Height-1)	,
											new Point(this.Pane.Splitter.Properties.Size-1	,0)	,
											new Point(this.Pane.Splitter.Properties.Size-1	,this.Height-1)	,
										} ;
			
			if(splitterEnabled)									
				e.Graphics.DrawLine(border,nodes[4],nodes[5])							;

			if(ToggleStreachTopExplorer)			
				e.Graphics.DrawLine(border,splitterEnabled ? nodes[4] : nodes[0],nodes[1])							;

			if(ToggleStreachBottom)			
				e.Graphics.DrawLine(border,splitterEnabled ? nodes[5] : nodes[2],nodes[3])							;
											
			if(ToggleStreachRightExplorer)					
				e.Graphics.DrawLine(border,nodes[1],nodes[3])							;
		}
		
		private void _PaintLeftSide
			(System.Drawing.Pen border,PaintEventArgs e)
		{
			if(Pane.Properties.ViewDockType!=DockType.Left)
				return;

			bool splitterEnabled=Pane.Splitter.Properties.Enabled;
			// Docked Left, the splitter strip is at the right. Node 4 is the bottom point just
			// left of the strip, and nodes 5 and 6 are the ends of the splitter line.
			Point[] nodes=new Point[]	{
											new Point(0							,0)	,
											new Point(this.Width-1				,0)	,
											new Point(0							,this.Height-1)	,
											new Point(this.Width-1				,this.Height-1)	,
											new Point(this.Width-Pane.Splitter.Properties.Size-1,this.Height-1)	,
											new Point(this.Width-Pane.Splitter.Properties.Size	,0)	,
											new Point(this.Width-Pane.Splitter.Properties.Size	,this.Height-1)	,
										} ;
			
			// Left and bottom edges are always drawn, and the bottom edge stops short of the
			// splitter strip when it is enabled.
			e.Graphics.DrawLine(border,nodes[0],nodes[2])							;
			e.Graphics.DrawLine(border,nodes[2],splitterEnabled ? nodes[4] : nodes[3])					;

			if(splitterEnabled)
				e.Graphics.DrawLine(border,nodes[5],nodes[6])							;
		}
		#endregion
		#region TrackPopup->OnClick
		private void OnMouseDown(object sender,MouseEventArgs e)
		{
			// Only panes whose IsDown is true react to clicks. Mouse-down just repaints to show
			// the pressed state.
			if(!this.Pane.Properties.IsDown())
				return ;

			this.Refresh();
		}
		
		private void OnMouseUp(object sender,MouseEventArgs e)
		{
			if(!this.Pane.Properties.IsDown())
				return ;

			if(CantFeedback())
				return;

			// Showing the frame reads _DropWindow, which fetches the dropped control on first use.
			DropFrameHost.Show(_DropWindow);
			this.Refresh();
		}
		#endregion
		#region TrackPopup->Reset
		private void _DropFrameHostClosed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			// The module event is raised only when CCOM.VerifyControl accepts the current control.
			// The ref argument lets a handler swap dropctrl.
			if(!CCOM.VerifyControl(this.DropDownControl,false))
				return ;
			E_ModuleControl.RaiseGetDropdownCtrlBeforeClose(DropFrameHost, ref this.dropctrl);
		}

		private void _DropFrameHostOpening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(!CCOM.VerifyControl(this.DropDownControl,false))
				return ; 
			E_ModuleControl.RaiseGetDropdownCtrlBeforeOpen(DropFrameHost, ref this.dropctrl);
		}

		public bool Dropdownraisecloseevent
		{
			get{ return this.dropraiseCloseEvent ; }
			set{ this.dropraiseCloseEvent=value ; }
		}
		#endregion
		#region -> DropDownCtrl

		public Control DropDownControl
		{
			get{ return this.dropctrl; }
		}
		
		private Control _DropWindow						/*Outlook2003*/
		{
			get
			{
				// The request is raised only while no control is held, and a handler may assign
				// one through ref. The Disposed subscription resets the field, so the next show
				// asks again.
				if(null==this.dropctrl)
				{
					E_ModuleControl.RaiseGetDropdownCtrl
					(
						DropFrameHost, ref this.dropctrl	)			;

					if(null!=this.dropctrl)
					{
						this.dropctrl.Disposed +=new EventHandler(_DropCtrlDisposed)			;
					}
				}
				return this.dropctrl;
			}
		}

		private void _DropCtrlDisposed(object sender, System.EventArgs e)
		{
			// Unsubscribes and clears the field so that a later _DropWindow read raises
			// RaiseGetDropdownCtrl anew.
			this.dropctrl.Disposed-=new EventHandler(_DropCtrlDisposed)			;
			this.dropctrl= null ;
		}
		#endregion
	}
}
