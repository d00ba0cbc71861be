/*
 * Public entry point for every Background strategy. Most of the strategy classes are internal, and
 * these methods return them typed as the Background base class. Each method and the NoBackground
 * property create a new instance on every call, so no background is shared between callers.
 * Overloads choose the variant by their arguments: for example, two colors give a filled box
 * instead of an outline.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace UIInfrastructure.Strategies {
    public static class FactoryBackgrounds  {
        public static Background SimpleColor(Color bgcolor) {
            return new BackgroundSimpleColor(bgcolor);
        }

        /// <summary>
        /// Builds an opaque color from the components, each in 0..255. Color.FromArgb throws
        /// ArgumentException for values outside that range.
        /// </summary>
        public static Background SimpleColor(int r, int g, int b)
        {
            return new BackgroundSimpleColor(Color.FromArgb(r,g,b));
        }

        public static Background GradientBG(Color startColor, Color endColor, LinearGradientMode mode) {
            return new BackgroundGradient(startColor, endColor, mode);
        }

        /// <summary>
        /// The picture keeps its own size and is placed at the corner given by alignment.
        /// </summary>
        public static Background GradientBGWithPicture(Color startColor, Color endColor, LinearGradientMode mode, Bitmap image, PictureAlignment alignment) {
            return new BackgroundGradientWithPicture(startColor, endColor, mode, image, alignment);
        }

        /// <summary>
        /// A single frame color gives exactly one one-pixel border around the gradient.
        /// </summary>
        public static Background GradientBGBoxed(Color startColor, Color endColor, LinearGradientMode mode, Color frameColor) {
            return new BackgroundGradientBoxed(startColor, endColor, mode, new []{ frameColor });
        }

        /// <summary>
        /// Two layers: frameColor is the outermost frame and frameColor2 sits one pixel inside it.
        /// </summary>
        public static Background GradientBGLayeredBoxed(Color startColor, Color endColor, LinearGradientMode mode, Color frameColor, Color frameColor2)
        {
            return new BackgroundGradientBoxed(startColor, endColor, mode, new[] { frameColor, frameColor2 });
        }

        /// <summary>
        /// The template is disposed when the returned background is disposed.
        /// </summary>
        public static Background StrechedImage(Image template) {
            return new BackgroundStrechedImage(template);
        }

        public static Background StrechedImageLeft(Image left, Image template) {
            return new BackgroundStrechedImage2Parts(left, template);
        }

        public static Background StrechedImageRight(Image right, Image template) {
            return new BackgroundStrechedImage2PartsRight(right, template);
        }

        /// <summary>
        /// The arguments are passed on in left, template, right order, which is the order the
        /// three-part constructor expects.
        /// </summary>
        public static Background StrechedImage(Image left, Image template, Image right) {
            return new BackgroundStrechedImage3Parts(left, template, right);
        }

        /// <summary>
        /// Each read returns a new BackgroundEmpty.
        /// </summary>
        public static Background NoBackground {
            get { return new BackgroundEmpty(); }
        }

        public static Background BoundedBox(Color color) {
            return new BackgroundBoundedBox(color);
        }

        public static Background Border(Color color) {
            return new BackgroundBorder(color);
        }

        /// <summary>
        /// The object initializer sets BorderStyle after the constructor has run.
        /// </summary>
        public static Background Border(Color color, BackgroundBorder.BorderStyles borderStyle) {
            return new BackgroundBorder(color){BorderStyle = borderStyle};
        }


        public static Background BoundedBox(Color color, float thickness) {
            return new BackgroundBoundedBox(color, thickness);
        }

        /// <summary>
        /// Unlike the other BoundedBox overloads, the two-color overload returns
        /// BackgroundBoundedFilledBox, which both fills and frames the area.
        /// </summary>
        public static Background BoundedBox(Color borderColor, Color insideColor) {
            return new BackgroundBoundedFilledBox(borderColor, insideColor);
        }
        
        public static Background SimpleImage(Image backgroundImage)
        {
            return new BackgroundPicture(backgroundImage);
        }

        public static Background SimpleImage(Image backgroundImage, bool scaled)
        {
            return new BackgroundPicture(backgroundImage, scaled);
        }

        public static Background BackgroundPicture(Bitmap image, PictureAlignment alignment) {
            return new BackgroundPicture(image, alignment);
        }

        public static Background BorderRight(Color color)
        {
            return new BackgroundRightBorder(color);
        }

        public static Background RoundFrame(Color outline, Color backgroundColor)
        {
            return new BackgroundRoundFrame(outline, backgroundColor);
        }
        public static Background RoundFrameBottom(Color outline, Color backgroundColor)
        {
            return new BackgroundRoundFrameBottom(outline, backgroundColor);
        }

        /// <summary>
        /// In BackgroundGradientWithPicture, AnchorRight is placed like TopRight. TopLeftUnscaled
        /// and Auto fall to the top-left default.
        /// </summary>
        public enum PictureAlignment
        {
            BottomRight,
            TopRight,
            TopLeftUnscaled,
            AnchorRight,
            Auto
        }
    }
}
