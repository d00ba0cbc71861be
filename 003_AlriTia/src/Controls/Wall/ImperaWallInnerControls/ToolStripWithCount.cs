/*
 * Builds a ToolStrip that starts undocked, without a grip and with a transparent background,
 * passes itself to StripWithCountRenderer.WrapToolStrip, and forwards reads and writes of
 * MoreCaption to the object that call returns.
 */
using AlriTia.Controls.Indi.Extra.ToolstripRenderers;
using System.Drawing;
using AlriTia.Controls.Indi;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.ImperaWallInnerControls {
	public class ToolStripWithCount : ToolStrip {

		StripWithCountRenderer Wrapper;
		public ToolStripWithCount() {
			this.Dock = DockStyle.None;
			GripStyle = ToolStripGripStyle.Hidden;
			BackColor = Color.Transparent;
			Wrapper = StripWithCountRenderer.WrapToolStrip(this);
		}
		public string MoreCaption {
			get {
				return Wrapper.MoreCaption;
			}
			set {
				Wrapper.MoreCaption = value;
			}
		}
	}
}
