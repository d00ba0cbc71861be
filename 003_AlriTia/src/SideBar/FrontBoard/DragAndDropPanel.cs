using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using static AlriTia.Extra.MoreQuameLia;
using static AlriTia.Extra.MoreQuameLia.EventArgsTypes;
using AlriTia.Proxies;
using QuariVia.Data;
using QuariVia.Assistants;
using QuariVia.Outlook;
using UIInfrastructure;


namespace AlriTia.SideBar.FrontBoard
{
	//<summary>
	//ListView being used to represent the DragAndDrop item
	//</summary>
	[ToolboxItem(false)]
	public class DragAndDropPanel : UserControl
	{
		#region Private Members
		
		/// <summary>
		/// Shown only while listView1 is hidden; DragAndDropPanel_Paint draws it, and nothing hides
		/// the list again once it is made visible.
		/// </summary>
		private const string Explanation = "You can Drag And Drop content here to tag them.";
		private IContainer components = null;
		private Font textFont = new Font("Tahoma", 8f);
		private Brush textBrush = Brushes.Black;
		private Pen SelectedBordersPen = new Pen(Color.FromArgb(164, 176, 192)) { DashStyle = DashStyle.Dot, DashPattern = new float[] { 1f, 1f } };
		private Brush SelectedBackgroundBrush = new SolidBrush(Color.FromArgb(230, 240, 254));
		private System.Windows.Forms.ListView listView1;
		private StringFormat stringFormat = new StringFormat() { Trimming = StringTrimming.EllipsisCharacter, Alignment = StringAlignment.Center};
		private ImageList imageListLarge;
		private Pen Pen = new Pen(Color.Silver, 2) { DashStyle = DashStyle.DashDotDot };	

		#endregion

		//<summary>
		//Constructor
		//</summary>
		public DragAndDropPanel() 
		{
			InitializeComponent();

			//Hide the list view at the start because we need to paint the Explanation text (see DragAndDropPanel_Paint paint)
			listView1.Visible = false;
		}

		public UIFacade UIFacade
		{
			get;
			private set;
		}

		public void SetUIFacade(UIFacade facade)
		{
			this.UIFacade = facade;
		}
		
		//<summary>
		//ListView event for UI completion
		//</summary>
		private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// UIFacade is read here without a null check, so SetUIFacade must be called before any
			// item can be selected. DrillDown runs only once the side bar exists.
			if (e.IsSelected)
				if (this.UIFacade.SideBarCreated)
					this.UIFacade.DrillDown(e.Item.Tag as IBaseData);
		}
		
		//<summary>
		//ListView event for UI completion
		//</summary>
		private void listView1_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			Graphics graphics = e.Graphics;
			if ((e.State & ListViewItemStates.Selected) != 0)
			{
				// The fill is inset by one pixel on each side so the dotted border drawn next
				// stays visible around it. DrawRectangle covers width + 1 pixels, hence the -1.
				graphics.FillRectangle(SelectedBackgroundBrush, e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 2, e.Bounds.Height - 2);
				graphics.DrawRectangle(SelectedBordersPen, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1);
			}
			
			// ImageKey is the WallIconID string set on drop. A key missing from the image list
			// gives null, so the item is then drawn with text only.
			Image image = imageListLarge.Images[e.Item.ImageKey];
			if (image != null)
				graphics.DrawImage(image,e.Bounds.Left + (e.Bounds.Width / 2 - image.Width / 2), e.Bounds.Top + 2, image.Width, image.Height);

			string text = e.Item.Text;

			// The text area starts 32 pixels below the item top, under the 32x32 icon slot, and
			// takes the remaining height.
			graphics.DrawString(text, textFont, textBrush, new RectangleF(e.Bounds.Left, e.Bounds.Top + 32, e.Bounds.Width, e.Bounds.Height - 32), stringFormat);
		}
		
		//<summary>
		//ListView event for UI completion - mouse right button click which show the context menu (Current mouse position).
		//</summary>
		private void listView1_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// while on empty area on the control do NOTHING
				if (listView1.Items.Count == 0)
					return;

				ListViewItem[] items = new ListViewItem[this.listView1.SelectedItems.Count];
				this.listView1.SelectedItems.CopyTo(items, 0);
				

				var menusVisitors = new List<AlriTia.Data.Menus.Abstracts.MenuActions>();
				foreach (var item in items)
				{
					// Only tags implementing IElementVisitorHost contribute a menu; other selected
					// items are skipped.
					if (item.Tag is IElementVisitorHost)
						menusVisitors.Add(ElementMenusVisitorManager.Convert(item.Tag as IElementVisitorHost, this.UIFacade));
				}

				AlriTia.Proxies.ContextMenusManager.OpenMenu(
					Control.MousePosition,
					menusVisitors,
					"WallProfileDocumentItem"
					);
			}
		}
		
		//<summary>
		//Event for actions done while dropping an element - position change and so forth
		//</summary>
		private void DragAndDropPanel_DragDrop(object sender, DragEventArgs e)
		{
			Dictionary<long, List<long>> objectItemsDictionary;

			List<IBaseData> items = null;

			// The two named formats go through the gateway parser into object/item ID pairs. They
			// are checked before the typed IBaseData formats, so if both kinds are present this
			// path wins.
			bool hasGatewayFormat = Array.Exists(e.Data.GetFormats(), element => (element.Equals("RenPrivateItem")) || (element.Equals("RenPrivateMessages")));

			if (hasGatewayFormat)
			{
				ImperaRequestsGateway.Instance.FireParseDragAndDropData(e, out objectItemsDictionary);

				items = AlriTia.Extra.MoreQuameLia.Data.BuildListOfElements<IBaseData>(objectItemsDictionary, ConvertIDsToBaseData);
			}
			else	// current drapped elemet is not an ImperaItem or ImperaMessage
			{
				if (e.Data.GetDataPresent(typeof(IBaseData)))
				{
					items = new List<IBaseData>();
					items.Add((IBaseData)e.Data.GetData(typeof(IBaseData)));
				}
				else if (e.Data.GetDataPresent(typeof(List<IBaseData>)))
					items = (List<IBaseData>)e.Data.GetData(typeof(List<IBaseData>));

			}

			// if we have one item at least
			if (items != null && items.Count > 0)
			{
				// Paired with EndUpdate and ResumeLayout after the loop, so all dropped items
				// appear in a single repaint.
				listView1.SuspendLayout();
				listView1.BeginUpdate();

				// make the list view visible:
				// NOTE: It's ok to always set it visible because there will be only one chunk of items dragged and dropped
				if (!listView1.Visible)
					listView1.Visible = true;

				// Elements that are not IContent are dropped silently. If none are IContent, the
				// list is still made visible but stays empty.
				List<IContent> contentItems = items.ConvertAll(item => item as IContent).FindAll(item => item != null);

				foreach (IContent content in contentItems)
				{
					// The content ID is the item key, so content dropped again is skipped and
					// DropDownAction is not raised a second time.
					string itemKey = content.ID.ToString();
					
					if (listView1.Items.ContainsKey(itemKey))
						continue;

					ListViewItem viewItem = listView1.Items.Add(itemKey, content.Caption, content.WallIconID.ToString());
					Image imageSmall = UIProxyIconsLibrary.Instance.GetIcon(content.WallIconID);
					
					// Each icon is stored once per WallIconID; later items with the same icon
					// reuse it.
					if (!imageListLarge.Images.ContainsKey(content.WallIconID.ToString()))
					{
						imageListLarge.Images.Add(content.WallIconID.ToString(), imageSmall);
					}

					viewItem.Tag = content;
					DropAction(content);
				}

				listView1.EndUpdate();
				listView1.ResumeLayout();

				// finish the drag and drop
				e.Effect = DragDropEffects.None;
			}
		}

		private static IBaseData ConvertIDsToBaseData(long objectID, long itemID)
		{
			return ElementsFactory.Instance.GenerateAnyElement(objectID, itemID);
		}
		/// <summary>
		/// Reset the interface to a clean display of FavoriteItems
		/// </summary>
		public void ClearBoard()
		{
			// This removes the items but leaves listView1 visible and the cached icons in place,
			// so the Explanation text does not come back.
			this.listView1.Clear();
		}

		#region Private methods

		private void DropAction(IBaseData element)
		{
			InvokeDropDownAction(new BaseDataEventArgs(element));
		}
		#endregion

		#region Public events

		//<summary>
		//Public event - DragAndDrop response for completion.
		//</summary>
		public event EventHandler<BaseDataEventArgs> DropDownAction;

		private void InvokeDropDownAction(BaseDataEventArgs e)
		{
			// Copying the delegate to a local keeps it from turning null between the check and the
			// call if a handler unsubscribes.
			EventHandler<BaseDataEventArgs> handler = this.DropDownAction;

			if (handler != null)
			{
				handler(this, e);
			}

		}
		//<summary>
		//Event for DragOver element - set effect to filtering
		//</summary>
		private void DragAndDropPanel_DragOver(object sender, DragEventArgs e)
		{
			// Uses the same format tests as the drop: Copy for the gateway formats, Move for typed
			// IBaseData data, anything else refused.
			bool hasGatewayFormat = Array.Exists(e.Data.GetFormats(), element => (element.Equals("RenPrivateItem")) || (element.Equals("RenPrivateMessages")));

			// current dropped element is an ImperaItem or ImperaMessage
			if (hasGatewayFormat)
			{
				e.Effect = DragDropEffects.Copy;
			}					
			else
			{
				if (e.Data.GetDataPresent(typeof(IBaseData))
					|| e.Data.GetDataPresent(typeof(List<IBaseData>)))
				{
					e.Effect = DragDropEffects.Move;
				}
				else e.Effect = DragDropEffects.None;
			}
		}
		#endregion

		//<summary>
		//Event for DragandDropPanel Paint. Use it to display Explanation text
		//</summary>
		private void DragAndDropPanel_Paint(object sender, PaintEventArgs pe)
		{
			// Nothing is painted at design time.
			if (this.DesignMode) return; 

			// An empty clip would mean a zero-sized Bitmap, which throws.
			if (pe.Graphics.IsClipEmpty) return;

			// The whole panel is drawn at its origin; the Graphics' clip limits what the blit changes.
			using (Bitmap bmp = new Bitmap(ClientRectangle.Width, ClientRectangle.Height))
			{
				using (Graphics g = Graphics.FromImage(bmp))
				{
					g.Clear(this.BackColor);

					// The frame is inset 10 pixels and ends 40 pixels above the panel's bottom. For
					// example, a 150x200 panel gives a 130x150 frame at (10,10).
					g.DrawRectangle(Pen, new Rectangle(10, 10, ClientRectangle.Width - 20, ClientRectangle.Height - 50));
					g.DrawString(Explanation, this.Font, Brushes.DimGray, new RectangleF(14, 14, ClientRectangle.Width - 28, ClientRectangle.Height - 50));
				}

				pe.Graphics.DrawImage(bmp, 0, 0);
			}

		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.listView1 = new System.Windows.Forms.ListView();
			this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.LargeImageList = this.imageListLarge;
			this.listView1.Location = new System.Drawing.Point(10, 8);
			this.listView1.Name = "listView1";
			this.listView1.OwnerDraw = true;
			this.listView1.Size = new System.Drawing.Size(130, 108);
			this.listView1.TabIndex = 2;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView1_DrawItem);
			this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
			// 
			// imageListLarge
			// 
			this.imageListLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListLarge.ImageSize = new System.Drawing.Size(32, 32);
			this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// DragAndDropPanel
			// 
			this.AllowDrop = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.listView1);
			this.Name = "DragAndDropPanel";
			this.Padding = new System.Windows.Forms.Padding(10, 8, 10, 34);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.DragAndDropPanel_Paint);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.DragAndDropPanel_DragOver);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.DragAndDropPanel_DragDrop);
			this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
