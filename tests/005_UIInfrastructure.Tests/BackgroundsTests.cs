using System.Drawing;
using System.Drawing.Drawing2D;
using UIInfrastructure.Extra;
using UIInfrastructure.Strategies;
using Xunit;

namespace UIInfrastructure.Tests
{
    public class BackgroundsTests
    {
        // The gradient background with a picture anchored right (003's ContentViewHeader).
        [Fact]
        public void GradientWithPictureAnchoredRightPaintsThePictureAtTheRightEdge()
        {
            var picture = new Bitmap(10, 10);
            using (var g = Graphics.FromImage(picture)) g.Clear(Color.Red);
            var canvas = new Bitmap(100, 20);
            using (var g = Graphics.FromImage(canvas))
                FactoryBackgrounds.GradientBGWithPicture(Color.White, Color.White, LinearGradientMode.Horizontal, picture,
                    FactoryBackgrounds.PictureAlignment.AnchorRight).Draw(g, new Rectangle(0, 0, 100, 20));

            Assert.Equal(Color.Red.ToArgb(), canvas.GetPixel(95, 5).ToArgb());
            Assert.NotEqual(Color.Red.ToArgb(), canvas.GetPixel(5, 5).ToArgb());
        }

        // A solid border frames the whole area, a top border draws only the top line.
        [Fact]
        public void BorderStylesDrawTheirLines()
        {
            var solid = new Bitmap(20, 20);
            using (var g = Graphics.FromImage(solid))
                FactoryBackgrounds.Border(Color.Black, BackgroundBorder.BorderStyles.Solid).Draw(g, new Rectangle(0, 0, 20, 20));
            Assert.Equal(Color.Black.ToArgb(), solid.GetPixel(19, 10).ToArgb());
            Assert.Equal(Color.Black.ToArgb(), solid.GetPixel(10, 19).ToArgb());

            var top = new Bitmap(20, 20);
            using (var g = Graphics.FromImage(top))
                FactoryBackgrounds.Border(Color.Black, BackgroundBorder.BorderStyles.Top).Draw(g, new Rectangle(0, 0, 20, 20));
            Assert.Equal(Color.Black.ToArgb(), top.GetPixel(10, 0).ToArgb());
            Assert.Equal(0, top.GetPixel(10, 19).A);
        }

        // A picture background holding a shared image (003's StagesControl) leaves it usable after disposal.
        [Fact]
        public void PictureBackgroundWithHoldDisposeKeepsTheSharedImage()
        {
            var shared = new Bitmap(10, 10);
            var background = FactoryBackgrounds.BackgroundPicture(shared, FactoryBackgrounds.PictureAlignment.Auto);
            background.HoldDispose = true;
            background.Dispose();
            using (var g = Graphics.FromImage(new Bitmap(20, 20))) g.DrawImage(shared, 0, 0);
        }

        // Welding an indicator onto an icon (003's document list) grows the canvas by the margin.
        [Fact]
        public void WeldImageToImageMakesRoomForTheSecondImage()
        {
            Image welded = new Bitmap(16, 16).WeldImageToImage(new Bitmap(8, 8), 8, ContentAlignment.BottomRight);
            Assert.Equal(new Size(24, 24), welded.Size);
        }
    }
}
