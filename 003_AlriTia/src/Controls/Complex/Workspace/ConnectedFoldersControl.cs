/*
 * Hosts a single link label and exposes its colours, link behaviour, font and auto-size as its own
 * properties. It keeps the last loaded element, and reloading calls LoadElement again with that
 * element. A null element shows placeholder text with an empty link area, so no part of it can be
 * clicked.
 */
using System.ComponentModel;
using System.Windows.Forms;
using QuariVia.Data;
using System.Drawing;
using AlriTia.Auxilliary;
using AlriTia.SimpleControls;

namespace AlriTia.Controls.Complex.Workspace
{
	[NoNeedForUIFacade]
	[ToolboxItem(false)]
	public partial class ConnectedFoldersControl : UserControl
	{
		public ConnectedFoldersControl()
			: base()
		{
			InitializeComponent();
		}
		const string emptyString = "Not connected to any folder.";

		bool asLink = true;
		public bool AsLink
		{
			get { return asLink; }
			// Every set reloads the current element, even when the value does not change.
			set { 
				asLink = value;
				ReloadElement();
			}
		}


		public void ReloadElement()
		{
			LoadElement(Element);
		}

		public void LoadElement(ITag element)
		{
			this.Element = element;

			if (element == null)
			{
				linkLabelConnectedFolders.Text = "no element loaded";
				linkLabelConnectedFolders.LinkArea = new LinkArea(0, 0);
				return;
			}
		}

		ITag element;

		public ITag Element
		{
			get { return element;}
			// The setter is private, so the element changes only through LoadElement.
			private set{element = value;}
		}

		public Color LinkColor
		{
			get { return linkLabelConnectedFolders.LinkColor; }
			set { linkLabelConnectedFolders.LinkColor = value; }
		}
		
		public Color TextColor
		{
			get { return linkLabelConnectedFolders.ForeColor; }
			set { linkLabelConnectedFolders.ForeColor = value; }
		}
		
		public Color ActiveLinkColor
		{
			get { return linkLabelConnectedFolders.ActiveLinkColor; }
			set { linkLabelConnectedFolders.ActiveLinkColor = value; }
		}

		public LinkBehavior LinkBehavior
		{
			get { return linkLabelConnectedFolders.LinkBehavior; }
			set { linkLabelConnectedFolders.LinkBehavior = value; }
		}

		public Font LinkFont
		{
			get { return linkLabelConnectedFolders.Font; }
			set { linkLabelConnectedFolders.Font = value; }
		}

		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { 
				// The label and this control take the same value, which keeps the control's size
				// tied to the label's text.
				linkLabelConnectedFolders.AutoSize = value;
				base.AutoSize = value;
			}
		}
	}
}
