/*
 * A tool strip tag control for an IShareWith item, which passes the item to the base constructor
 * and also keeps it in a typed property.
 */
using QuariVia.Data;

namespace AlriTia.Controls.Complex.Tags
{
	public class ToolStripShareWithControl : ToolStripTagControl
	{
		private IShareWith _shareWith;

		public IShareWith ShareWith
		{
			get { return _shareWith; }
			set { _shareWith = value; }
		}

		public ToolStripShareWithControl(IShareWith shareWith, bool showImage, IData owner, UIFacade uiFacade)
			: base(shareWith,showImage,owner,uiFacade)
		{
			ShareWith = shareWith;
		}

		/// <summary>
		/// This constructor is the same as the one above, but without an owner.
		/// </summary>
		public ToolStripShareWithControl(IShareWith shareWith, bool showImage, UIFacade uiFacade)
			: base(shareWith, showImage, uiFacade)
		{
			ShareWith = shareWith;
		}
	}
}
