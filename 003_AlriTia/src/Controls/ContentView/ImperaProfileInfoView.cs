/*
 * Shows the details of one tag or content element: its caption, category and description, the
 * people linked to it as owner-drawn tiles, and, for content only, a strip of its tags. LoadItem
 * fills the labels, and LoadMembers then rebuilds the tile list from Tagging.GetPeopleOf, caching
 * contact pictures in imageListLarge under the contact's caption. On its first Load the control
 * subscribes to the element-updated and content-deleted events, and Dispose removes those
 * handlers. When an update names the shown element, or names no element, the view reloads through
 * the matching LoadItem overload. SetUIFacade has to run before content is loaded or a tile is
 * selected, because both paths use UIFacade.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Outlook;
using AlriTia.Auxilliary;
using AlriTia.Data.Menus.Abstracts;
using AlriTia.Extra;
using static AlriTia.Extra.More;
using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Proxies;
using UIInfrastructure.Strategies;

using ExtraMore=AlriTia.Extra.More;

namespace AlriTia.Controls.ContentView
{
	[UsingUIFacade(true)]
	[UIFacadeAssigned(true)]
	public class ImperaProfileInfoView : UserControl, IUseUIFacade
	{
		const string NoDescriptionString = "No description available.";
		const string ContactsString      = "Contacts";

		private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
		private System.Windows.Forms.Label label1;
		private AlriTia.SimpleControls.BackgroundPanel backgroundPanel2;
		private System.Windows.Forms.Label labelNameCaption;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.Label labelCategory;
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelDescriptionCaption;
		private System.Windows.Forms.Label labelCategoryCaption;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ImageList imageListLarge;
		private System.Windows.Forms.Label labelEmpty;
		private System.Windows.Forms.Label labelWorkspaces;
		private System.Windows.Forms.Panel panel1;
		private AlriTia.Controls.Complex.Tags.TagsToolStrip tagsToolStrip;

		/// <summary>
		/// These GDI objects are used only by listView1_DrawItem, and they are released in Dispose.
		/// </summary>
		private Font contactNameFont  = new Font("Tahoma", 8, FontStyle.Bold);
		private Brush contactNameBrush = new SolidBrush(AlriTia.Extra.MoreQuameLia.Theme.Colors.LinkFontColor);

		private IContainer components = null;

		/// <summary>
		/// The dotted 1-on/1-off pen draws the border of a selected tile.
		/// </summary>
		private Pen SelectedBordersPen = new Pen (Color.FromArgb(164, 176, 192))
		                                 {
			                                 DashStyle = DashStyle.Dot,
			                                 DashPattern = new float[] { 1, 1 }
		                                 };
		private Brush SelectedBackgroundBrush = new SolidBrush (Color.FromArgb(230, 240, 254));

		protected override void Dispose ( bool disposing )
		{
			if (disposing && components != null) components.Dispose();

			if (disposing)
			{
				// The handlers were added to process-wide singletons, so removing them keeps those
				// singletons from calling into a disposed control and from holding a reference to
				// it.
				NerveCenter.Instance.ElementUpdated -= OnElementUpdated;
				ImperaRequestsGateway.Instance.AfterDeleteContent -= OnDeleteContent;

				if (contactNameFont != null) contactNameFont.Dispose();
				if (contactNameBrush != null) contactNameBrush.Dispose();
				if (SelectedBordersPen != null) SelectedBordersPen.Dispose();
				if (SelectedBackgroundBrush != null) SelectedBackgroundBrush.Dispose();
			}

			base.Dispose(disposing);
		}
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
			this.backgroundPanel2 = new AlriTia.SimpleControls.BackgroundPanel();
			this.listView1 = new System.Windows.Forms.ListView();
			this.labelEmpty = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tagsToolStrip = new AlriTia.Controls.Complex.Tags.TagsToolStrip();
			this.labelWorkspaces = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.labelCategory = new System.Windows.Forms.Label();
			this.labelName = new System.Windows.Forms.Label();
			this.labelDescriptionCaption = new System.Windows.Forms.Label();
			this.labelCategoryCaption = new System.Windows.Forms.Label();
			this.labelNameCaption = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.backgroundPanel2.SuspendLayout();
			this.backgroundPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListLarge
			// 
			this.imageListLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageListLarge.ImageSize = new System.Drawing.Size(32, 32);
			this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// backgroundPanel2
			// 
			this.backgroundPanel2.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel2.Controls.Add(this.listView1);
			this.backgroundPanel2.Controls.Add(this.labelEmpty);
			this.backgroundPanel2.Controls.Add(this.label2);
			this.backgroundPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel2.Location = new System.Drawing.Point(0, 101);
			this.backgroundPanel2.Name = "backgroundPanel2";
			this.backgroundPanel2.Size = new System.Drawing.Size(459, 223);
			this.backgroundPanel2.TabIndex = 1;
			this.backgroundPanel2.Text = "backgroundPanel2";
			// 
			// listView1
			// 
			this.listView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.LargeImageList = this.imageListLarge;
			this.listView1.Location = new System.Drawing.Point(0, 68);
			this.listView1.Name = "listView1";
			this.listView1.OwnerDraw = true;
			this.listView1.Size = new System.Drawing.Size(459, 155);
			this.listView1.TabIndex = 2;
			this.listView1.TileSize = new System.Drawing.Size(200, 38);
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Tile;
			this.listView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseClick);
			this.listView1.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.listView1_DrawItem);
			this.listView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listView1_ItemSelectionChanged);
			// 
			// labelEmpty
			// 
			this.labelEmpty.Dock = System.Windows.Forms.DockStyle.Top;
			this.labelEmpty.Location = new System.Drawing.Point(0, 18);
			this.labelEmpty.Name = "labelEmpty";
			this.labelEmpty.Size = new System.Drawing.Size(459, 50);
			this.labelEmpty.TabIndex = 3;
			this.labelEmpty.Text = "No items to display.";
			this.labelEmpty.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// label2
			// 
			this.label2.BackColor = System.Drawing.Color.LightBlue;
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Padding = new System.Windows.Forms.Padding(14, 0, 0, 0);
			this.label2.Size = new System.Drawing.Size(459, 18);
			this.label2.TabIndex = 1;
			this.label2.Text = "Members";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// backgroundPanel1
			// 
			this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel1.Controls.Add(this.panel1);
			this.backgroundPanel1.Controls.Add(this.labelWorkspaces);
			this.backgroundPanel1.Controls.Add(this.labelDescription);
			this.backgroundPanel1.Controls.Add(this.labelCategory);
			this.backgroundPanel1.Controls.Add(this.labelName);
			this.backgroundPanel1.Controls.Add(this.labelDescriptionCaption);
			this.backgroundPanel1.Controls.Add(this.labelCategoryCaption);
			this.backgroundPanel1.Controls.Add(this.labelNameCaption);
			this.backgroundPanel1.Controls.Add(this.label1);
			this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel1.Name = "backgroundPanel1";
			this.backgroundPanel1.Size = new System.Drawing.Size(459, 101);
			this.backgroundPanel1.TabIndex = 0;
			this.backgroundPanel1.Text = "backgroundPanel1";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.tagsToolStrip);
			this.panel1.Location = new System.Drawing.Point(95, 76);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(349, 24);
			this.panel1.TabIndex = 9;
			// 
			// tagsToolStrip
			// 
			this.tagsToolStrip.BackColor = System.Drawing.Color.Transparent;
			this.tagsToolStrip.EmptyGroupLinkAction = null;
			this.tagsToolStrip.EmptyTagCaption = "Click Here To Tag";
			this.tagsToolStrip.EmptyTagLinkAction = null;
			this.tagsToolStrip.FirstLineVisible = true;
			this.tagsToolStrip.Location = new System.Drawing.Point(0, 0);
			this.tagsToolStrip.Name = "tagsToolStrip";
			this.tagsToolStrip.Size = new System.Drawing.Size(346, 25);
			this.tagsToolStrip.TabIndex = 8;
			// 
			// labelWorkspaces
			// 
			this.labelWorkspaces.AutoSize = true;
			this.labelWorkspaces.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(141)))), ((int)(((byte)(152)))));
			this.labelWorkspaces.Location = new System.Drawing.Point(19, 80);
			this.labelWorkspaces.Name = "labelWorkspaces";
			this.labelWorkspaces.Size = new System.Drawing.Size(70, 13);
			this.labelWorkspaces.TabIndex = 7;
			this.labelWorkspaces.Text = "Workspaces:";
			// 
			// labelDescription
			// 
			this.labelDescription.AutoSize = true;
			this.labelDescription.Location = new System.Drawing.Point(92, 60);
			this.labelDescription.Name = "labelDescription";
			this.labelDescription.Size = new System.Drawing.Size(35, 13);
			this.labelDescription.TabIndex = 6;
			this.labelDescription.Text = "label8";
			// 
			// labelCategory
			// 
			this.labelCategory.AutoSize = true;
			this.labelCategory.Location = new System.Drawing.Point(92, 41);
			this.labelCategory.Name = "labelCategory";
			this.labelCategory.Size = new System.Drawing.Size(35, 13);
			this.labelCategory.TabIndex = 5;
			this.labelCategory.Text = "label7";
			// 
			// labelName
			// 
			this.labelName.AutoSize = true;
			this.labelName.Location = new System.Drawing.Point(92, 22);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(35, 13);
			this.labelName.TabIndex = 4;
			this.labelName.Text = "label6";
			// 
			// labelDescriptionCaption
			// 
			this.labelDescriptionCaption.AutoSize = true;
			this.labelDescriptionCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(141)))), ((int)(((byte)(152)))));
			this.labelDescriptionCaption.Location = new System.Drawing.Point(19, 60);
			this.labelDescriptionCaption.Name = "labelDescriptionCaption";
			this.labelDescriptionCaption.Size = new System.Drawing.Size(63, 13);
			this.labelDescriptionCaption.TabIndex = 3;
			this.labelDescriptionCaption.Text = "Description:";
			// 
			// labelCategoryCaption
			// 
			this.labelCategoryCaption.AutoSize = true;
			this.labelCategoryCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(141)))), ((int)(((byte)(152)))));
			this.labelCategoryCaption.Location = new System.Drawing.Point(19, 41);
			this.labelCategoryCaption.Name = "labelCategoryCaption";
			this.labelCategoryCaption.Size = new System.Drawing.Size(52, 13);
			this.labelCategoryCaption.TabIndex = 2;
			this.labelCategoryCaption.Text = "Category:";
			// 
			// labelNameCaption
			// 
			this.labelNameCaption.AutoSize = true;
			this.labelNameCaption.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(133)))), ((int)(((byte)(141)))), ((int)(((byte)(152)))));
			this.labelNameCaption.Location = new System.Drawing.Point(19, 22);
			this.labelNameCaption.Name = "labelNameCaption";
			this.labelNameCaption.Size = new System.Drawing.Size(38, 13);
			this.labelNameCaption.TabIndex = 1;
			this.labelNameCaption.Text = "Name:";
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.LightBlue;
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Padding = new System.Windows.Forms.Padding(14, 0, 0, 0);
			this.label1.Size = new System.Drawing.Size(459, 18);
			this.label1.TabIndex = 0;
			this.label1.Text = "Basic Info";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ImperaProfileInfoView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.backgroundPanel2);
			this.Controls.Add(this.backgroundPanel1);
			this.Name = "ImperaProfileInfoView";
			this.Size = new System.Drawing.Size(459, 324);
			this.Load += new System.EventHandler(this.ImperaProfileInfoView_Load);
			this.backgroundPanel2.ResumeLayout(false);
			this.backgroundPanel1.ResumeLayout(false);
			this.backgroundPanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region contructors
		public ImperaProfileInfoView()
		{
			InitializeComponent();

			backgroundPanel1.Background = FactoryBackgrounds.NoBackground;
			backgroundPanel2.Background = FactoryBackgrounds.NoBackground;
		}
		#endregion
		#region load element
		public void LoadItem(ITag element )
		{
			currentElement = element;

			SuspendLayout();

			labelName.Text = element.Caption;
			// The Contacts system object shows the fixed "Contacts" text. Any other ObjectID gets
			// its category name from Tagging.
			labelCategory.Text = element.ObjectID == (long)SystemObjects.Contacts ? ContactsString : QuariVia.Assistants.Tagging.Instance.GetCategoryName(element.ObjectID);
			labelDescription.Text = string.IsNullOrEmpty(element.Details) ? NoDescriptionString : element.Details;

			LoadMembers(element);

			// A tag has no workspaces of its own, so the tag strip and its caption are hidden.
			tagsToolStrip.Visible = false;
			labelWorkspaces.Visible = false;

			ResumeLayout();
		}
		public void LoadItem(IContent element)
		{
			currentElement = element;

			SuspendLayout();

			labelName.Text = element.Caption;
			labelCategory.Text = element.ObjectID == (long)SystemObjects.Contacts ? ContactsString : QuariVia.Assistants.Tagging.Instance.GetCategoryName(element.ObjectID);
			labelDescription.Text = string.IsNullOrEmpty(element.Details) ? NoDescriptionString : element.Details;

			LoadMembers(element);

			// Content, unlike a tag, shows its workspaces, so the strip is made visible before
			// LoadWorkspaces fills it.
			tagsToolStrip.Visible = true;
			labelWorkspaces.Visible = true;
			LoadWorkspaces(element);
			
			ResumeLayout();
		}
		private void LoadWorkspaces(IData element)
		{
			// If UIFacade returns a quick-action item, clicking the strip's empty-tag caption
			// performs that item's click. With no item, EmptyTagLinkAction stays null.
			var addToBriefcaseToolStripMenuItem = UIFacade.FactoryQuickActions.TagActionInstance(Handle, element, tagsToolStrip.Width);
			if (addToBriefcaseToolStripMenuItem != null){
				tagsToolStrip.EmptyTagLinkAction = () => addToBriefcaseToolStripMenuItem.PerformClick();
			}
			var tags = new List<ITag>();
			if (element.Tags != null && element.Tags.Count > 0)
				tags.AddRange(element.Tags);
			// An element with no tags passes null to ReloadFirstLine, not an empty list.
			if (tags.Count == 0)tags = null;

			tagsToolStrip.ReloadFirstLine(addToBriefcaseToolStripMenuItem, tags, element);
			tagsToolStrip.FirstLineVisible = true;
		}
		/// <summary>
		/// Each tile's text is "caption\nvalue", and listView1_DrawItem splits it back into two
		/// lines. Item.Tag holds the contact for drill-down and for the context menu.
		/// </summary>
		private void LoadMembers(IData element)
		{	
			listView1.BeginUpdate();
			listView1.Items.Clear();

			var innerContents = QuariVia.Assistants.Tagging.Instance.GetPeopleOf(element);
			foreach (var people in innerContents)
			{
				var contact = people.Key;

				var item = listView1.Items.Add(string.Format("{0}\n{1}", contact.Caption, people.Value.ToString()));
				item.Tag = contact;

				// Images are keyed by caption, so two contacts with the same caption share
				// whichever picture was added first.
				if (!imageListLarge.Images.ContainsKey(contact.Caption))
				{
					var img = PicturesCache.Instance.GetPicture(contact.PictureID);

					var key = contact.Caption;

					// A contact with PictureID 0, or with no cached picture, uses the shared
					// "DefaultContactImage" key, which is added only once.
					if (contact.PictureID == 0 || img == null)
					{
						img = More.GetImage("icon_contact_big.png");
						key = "DefaultContactImage";
						if (!imageListLarge.Images.ContainsKey(key))
							imageListLarge.Images.Add(key, img);
					}
					else
						imageListLarge.Images.Add(key, img);

					item.ImageKey = key;
				}
				else
					item.ImageKey = contact.Caption;
			}

			listView1.EndUpdate();

			labelEmpty.Visible = listView1.Items.Count == 0;
		}
		#endregion
		#region event handler listView
		/// <summary>
		/// The selection fill is inset by 1px on each side, and the border is drawn at
		/// Width-1/Height-1, so both stay inside the tile. For a 200x38 tile, the 32px icon sits at
		/// offset 2, covering y 2..34. The bold name is drawn at x+34, y+2, and the second line at
		/// y+16.
		/// </summary>
		private void listView1_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			var graph = e.Graphics;
			graph.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			if ((e.State & ListViewItemStates.Selected) != 0)
			{
				graph.FillRectangle( SelectedBackgroundBrush, e.Bounds.Left + 1, e.Bounds.Top +1, e.Bounds.Width -2, e.Bounds.Height -2);
				graph.DrawRectangle(SelectedBordersPen, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width-1, e.Bounds.Height-1);
			}

			var image = imageListLarge.Images[e.Item.ImageKey];
			if (image != null) graph.DrawImage(image, e.Bounds.Left + 2, e.Bounds.Top + 2, 32, 32);
			var texts = e.Item.Text.Split('\n');
			var text = texts[0];

			graph.DrawString(text, contactNameFont, contactNameBrush, e.Bounds.Left + 34, e.Bounds.Top + 2);
			if (texts.Length >1)
			{
				graph.DrawString(texts[1], e.Item.Font, System.Drawing.Brushes.Black, e.Bounds.Left + 34, e.Bounds.Top + 16);
			}
		}
		private void listView1_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Selecting a tile drills down into the contact that LoadMembers stored in Item.Tag.
			// Deselection does nothing.
			if (e.IsSelected) UIFacade.DrillDown(e.Item.Tag as IBaseData);
		}
		private void listView1_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				if (listView1.Items.Count == 0) return;

				// On a right-click, only selected items whose Tag is an IElementVisitorHost add
				// menu actions.
				var listItem = new ListViewItem[listView1.SelectedItems.Count];
				listView1.SelectedItems.CopyTo(listItem, 0);

				var menuActions = new List<MenuActions>();
				foreach (var item in listItem)
				{
					if (item.Tag is IElementVisitorHost)
						menuActions.Add(ElementMenusVisitorManager.Convert(item.Tag as IElementVisitorHost, UIFacade));
				}


				ContextMenusManager.OpenMenu(Control.MousePosition, menuActions, "WallProfileDocumentItem");
			}
		}
		#endregion
		#region extra
		/// <summary>
		/// Guards the Load handler so that the singleton events are subscribed only once, even if
		/// Load is raised again.
		/// </summary>
		bool _loaded = false;
		[UsingExternalEvent]
		private void	ImperaProfileInfoView_Load	(object sender, EventArgs e)
		{
			if (_loaded) return;
			_loaded = true;
			NerveCenter.Instance.ElementUpdated += OnElementUpdated;
			ImperaRequestsGateway.Instance.AfterDeleteContent += OnDeleteContent;
		}
		private void OnDeleteContent(long ObjectID, long ItemID)
		{
			if (currentElement == null) return;
		}
		private void OnElementUpdated(object sender, DataUpdateEventsArgs e)
		{
			if (currentElement == null) return;

			// An update carrying no element is treated as possibly affecting the current one, so
			// it also triggers a reload.
			if (e.Element != null && e.Element.ID != currentElement.ID) return;

			// Re-dispatches to the overload that matches the element's runtime type, so tags keep
			// the workspace strip hidden and content shows it.
			var tag = currentElement as ITag;
			if (tag == null)
				LoadItem(currentElement as IContent);
			else
			{
				LoadItem(tag);
			}
		}

		public UIFacade UIFacade
		{
			get; private set;
		}
		public void SetUIFacade(UIFacade facade)
		{
			UIFacade = facade;
			// The tag strip gets the same facade, because its quick actions depend on it.
			tagsToolStrip.SetUIFacade(facade);
		}
		#endregion
		#region ElementInfo

		/// <summary>
		/// The last element passed to LoadItem. It is null until the first load, and while it is
		/// null the event handlers return early.
		/// </summary>
		QuariVia.Data.IData currentElement;

		#endregion
	}
}
