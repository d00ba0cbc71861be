/*
 * A drop target that paints a dashed frame labelled "Drag And Drop" and tags a dropped item with
 * the tag held in CurrentTag. While dragging, the panel always reports a Move effect. On drop, a
 * single IBaseData, given directly or as a one-element list, goes to DropAction. DropAction tags
 * it only if it is content that has no tag with the same ID. Setting CurrentTag turns AllowDrop on
 * or off.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using QuariVia.Data;
using QuariVia.Assistants;

namespace AlriTia.Controls.SideBar.FrontBoard.Widgets
{
	/// <summary>
	/// Summary description for DragAndDrop.
	/// </summary>
	public class DragAndDropPanel2 : System.Windows.Forms.Control
	{
		private const string Explanation = "Drag And Drop";

		#region Private Fields
		private ITag currentTag;
		private System.ComponentModel.IContainer components = null;
		private Pen Pen = new Pen(Color.Silver, 2){DashStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot};
		#endregion

		public DragAndDropPanel2()
		{
			InitializeComponent();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint (pe);

			if (pe.Graphics.IsClipEmpty) return;

			// Drawing goes to an off-screen bitmap the size of the client area, which is then
			// copied to the screen in one DrawImage call.
			using (var bmp = new Bitmap(ClientRectangle.Width, ClientRectangle.Height))
			{
				using (var g = Graphics.FromImage(bmp))
				{
					g.Clear(this.BackColor);
					// The frame is inset 10 px at top and left and leaves 40 px below it. A
					// 200x100 client area gives a frame at (10,10), 180 wide and 50 high.
					g.DrawRectangle(Pen, new Rectangle(10,10, ClientRectangle.Width - 20, ClientRectangle.Height - 50));
					// The text box starts 4 px inside the frame; a 200x100 client area puts it at
					// (14,14), 172 wide and 50 high.
					g.DrawString(Explanation, Font, Brushes.DimGray, new RectangleF(14, 14, ClientRectangle.Width - 28, ClientRectangle.Height - 50));
				}
				pe.Graphics.DrawImage(bmp, 0,0);
			}
		}

		#region Droppable component

		#region Events

		private void DragAndDropPanel_DragDrop(object sender, DragEventArgs e)
		{
			IBaseData element = null;
			if ((e.Data.GetDataPresent(typeof(IBaseData))))
			{
				element = (IBaseData) e.Data.GetData(typeof(IBaseData));
			}
			
			// A list is used only when it holds exactly one item, and then it replaces any element
			// read above; empty or longer lists leave that element unchanged.
			if ((e.Data.GetDataPresent(typeof(List<IBaseData>))))
			{
				var listActions = (List<IBaseData>) e.Data.GetData(typeof(List<IBaseData>));
				if (listActions.Count == 1) element = listActions[0];
			}

			if(element != null)
			{
				DropAction(element);
				// Once an element is found, the effect handed back to the drag source is None
				// rather than the Move shown while dragging.
				e.Effect = DragDropEffects.None;
			}
		}

		public ITag CurrentTag
		{
			get { return currentTag; }
			set
			{
				currentTag = value;
				// A null tag turns dropping off. InitializeComponent sets AllowDrop to true, so
				// drops are accepted before any tag is set, but DropAction then returns without
				// tagging.
				AllowDrop = (value != null);
			}
		}

		private void DropAction(IBaseData element)
		{
			if (CurrentTag == null)
				return;

			var content = element as IContent;
			if (content == null)
				return;


			List<ITag> taglist = content.Tags;
			// Tags are matched by ID, so an element that already carries this tag is not tagged
			// again.
			if (!taglist.Exists(item => item.ID == currentTag.ID))
			{
				QuariVia.Assistants.Tagging.Instance.Tag(element.ObjectID, element.ID, currentTag);
			}
		}

		#endregion

		#region Checker

		private void DragAndDropPanel_DragEnter(object sender, DragEventArgs e)
		{
				e.Effect = DragDropEffects.Move;
		}

		private void DragAndDropPanel_DragLeave(object sender, System.EventArgs e)
		{

		}

		private void DragAndDropPanel_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;

		}

		#endregion

		#endregion

		#region Generated Code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent() 
		{
			this.SuspendLayout();
			// 
			// DragAndDropPanel
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.Color.White;
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.DragAndDropPanel_DragOver);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DragAndDropPanel_DragDrop);
			this.DragLeave += new System.EventHandler(this.DragAndDropPanel_DragLeave);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.DragAndDropPanel_DragEnter);
			// 
			// DragAndDropPanel2
			// 
			this.ResumeLayout(false);
		}

		#endregion
	}
}
