using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Abstracts.Controls;
using UIInfrastructure.Containers;
using UIInfrastructure.Controls;
using Xunit;

namespace UIInfrastructure.Tests
{
    public class LinkControlsTests
    {
        private sealed class ClickableStrip : ActionsStrip
        {
            public void ClickAt(int x, int y)
            {
                OnMouseClick(new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
            }
        }

        private static ImageLinkControl Link(int width)
        {
            return new ImageLinkControl(Point.Empty, new Bitmap(width, 20), new Bitmap(width, 20), new Bitmap(width, 20), new Bitmap(width, 20));
        }

        // An ActionsStrip lays its links out left to right and routes a click on the form control to the link under it.
        [Fact]
        public void ActionsStripArrangesItsLinksAndRoutesAClickToTheLinkUnderTheMouse()
        {
            using (var strip = new ClickableStrip())
            {
                var first = Link(40);
                var second = Link(30);
                strip.Add(first);
                strip.Add(second);
                strip.Size = new Size(200, 30);

                Assert.Equal(new Point(0, 0), first.Location);
                Assert.Equal(new Point(45, 0), second.Location);

                object clicked = null;
                first.MouseClickEvent += (s, e) => clicked = first;
                second.MouseClickEvent += (s, e) => clicked = second;
                strip.ClickAt(50, 10);
                Assert.Same(second, clicked);
            }
        }

        // A stretched link that is widened answers clicks over its whole new width.
        [Fact]
        public void StretchedLinkHitTestFollowsANewSize()
        {
            var link = new StratchedImageLinkControl(new Rectangle(0, 0, 20, 20), new Bitmap(10, 20), new Bitmap(10, 20), new Bitmap(10, 20), new Bitmap(10, 20), false);
            Assert.False(link.MyRegion.IsVisible(50, 10));

            link.SetNewSize(60, 20);

            Assert.True(link.MyRegion.IsVisible(50, 10));
        }

        // Skins replace a link's image through the base state type (as 003's WindowControlsStrip does); the link's region follows.
        [Fact]
        public void ImageSetThroughTheBaseStateReachesTheImageState()
        {
            var link = Link(40);
            LinkControlStates.LinkControlState state = link.MouseNormalState;

            state.LinkImage = new Bitmap(16, 16);

            Assert.Equal(new RectangleF(0, 0, 16, 16), state.LinkRegion.GetBounds(Graphics.FromImage(new Bitmap(1, 1))));
        }
    }
}
