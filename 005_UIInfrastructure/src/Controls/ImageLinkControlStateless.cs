/*
 * Shows one image in every state: it passes the same image to all four base state slots and turns
 * each state change into a no-op.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UIInfrastructure.Controls {
    public class ImageLinkControlStateless : ImageLinkControl {
        public ImageLinkControlStateless(Point location, Image normal)
            : base(location, normal, normal, normal, normal) {}

        public override void SetStateDisabled(MouseEventArgs e) {}

        public override void SetStateMouseDown(MouseEventArgs e) {}

        public override void SetStateMouseHover(MouseEventArgs e) {}

        public override void SetStateNormal(MouseEventArgs e) {}
    }
}
