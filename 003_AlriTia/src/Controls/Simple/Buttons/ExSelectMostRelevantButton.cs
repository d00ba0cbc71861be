/*
 * A toolbox-hidden button that keeps its caption in its own field, starting as "Select Most
 * Relevant", and shows focus.
 */
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons {
	[System.ComponentModel.ToolboxItem(false)]
	public class ExSelectMostRelevantButton : ExButton {
		private string caption = "Select Most Relevant";

		public ExSelectMostRelevantButton() {
			ShowFocus = true;
		}

		public override string Caption {
			get {
				return caption;
			}
			set {
				caption = value;
			}
		}
	}
}
