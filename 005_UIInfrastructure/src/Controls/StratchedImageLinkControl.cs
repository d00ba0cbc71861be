/*
 * A link control whose four state images are stretched to the bounds size and rebuilt when the
 * control is resized or reskinned. Each state keeps an unscaled template, stretches a copy of it
 * to its current size, and can make that copy transparent. It also builds its hit region lazily
 * from the copy's size. SetNewSize and SkinUpdate cast every state to StrachedImageLinkState, so
 * they rely on the states that the constructor sets up.
 */
using System;
using System.Drawing;
using UIInfrastructure.Abstracts.Controls;
using static UIInfrastructure.Abstracts.Controls.LinkControlStates;
using UIInfrastructure.Abstracts.Skin;
using UIInfrastructure.Extra;

namespace UIInfrastructure.Controls
{
    public class StratchedImageLinkControl : ImageLinkControl, ISkinnable<IStrechedImageLinkControlSkin>
    {
        public StratchedImageLinkControl(Rectangle bounds, Image normal, Image down, Image disabled, Image hover, bool isTransparent)
            : base(
                bounds.Location,
                new Normal(normal, bounds.Size, isTransparent),
                new Down(down, bounds.Size, isTransparent),
                new Disabled(disabled, bounds.Size, isTransparent),
                new Hover(hover, bounds.Size, isTransparent)
            ) {}

        /// <summary>
        /// Resizes all four states, then invalidates the control's own region so it follows the new
        /// size.
        /// </summary>
        public void SetNewSize(int width, int height) {
            ((StrachedImageLinkState)MouseNormalState).SetNewSize(width, height);
            ((StrachedImageLinkState)MouseDownState).SetNewSize(width, height);
            ((StrachedImageLinkState)MouseDisabledState).SetNewSize(width, height);
            ((StrachedImageLinkState)MouseHoverState).SetNewSize(width, height);
            InvalidateRegion();
        }

        /// <summary>
        /// Each skin image becomes the new template of the matching state, which is then stretched
        /// again at that state's current size.
        /// </summary>
        public void SkinUpdate(IStrechedImageLinkControlSkin skin) {
            ((StrachedImageLinkState)MouseNormalState).SkinUpdate(new StrachedImageLinkStateSkin(skin.Normal));
            ((StrachedImageLinkState)MouseHoverState).SkinUpdate(new StrachedImageLinkStateSkin(skin.Hover));
            ((StrachedImageLinkState)MouseDownState).SkinUpdate(new StrachedImageLinkStateSkin(skin.Down));
            ((StrachedImageLinkState)MouseDisabledState).SkinUpdate(new StrachedImageLinkStateSkin(skin.Disabled));

            // Switches the displayed state back to normal after the reskin.
            State = MouseNormalState;
        }


        #region States

        /// <summary>
        /// One visual state: the template image, the size it is stretched to, the stretched copy
        /// returned as LinkImage, and a cached hit region.
        /// </summary>
        internal class StrachedImageLinkState : ImageLinkControlStates.ImageLinkControlState, ISkinnable<IStrachedImageLinkStateSkin>
        {

            private Image templateImage;
            private Size size;
            private readonly bool isTransparent;
            private Image backgroundImage;
            private Region region;

            public override int Height => size.Height;

            public override int Width => size.Width;

            public override Image LinkImage
            {
                get { return backgroundImage; }
            }

            public override Region LinkRegion {
                get {
                    // The region is built on first read as a rectangle at the origin with the
                    // stretched image's size, and is cached until InvalidateRegion clears it.
                    if (region == null) region = new Region(new Rectangle(Point.Empty, backgroundImage.Size));
                    return region;
                }
                // Assignments are ignored, because the region is derived only from the stretched
                // image.
                protected set { }
            }

            public StrachedImageLinkState(Image linkImage, System.Drawing.Size size, bool isTransparent) {
                templateImage = linkImage;
                this.size = size;
                this.isTransparent = isTransparent;

                backgroundImage = GraphicAssistant.StretchImage(linkImage, size.Width, size.Height);

                // The cast throws InvalidCastException unless the stretched image is a Bitmap.
                if (isTransparent) {
                    ((Bitmap) backgroundImage).MakeTransparent();
                }
            }

            /// <summary>
            /// Stretches from templateImage, not from the current copy, so each resize starts from
            /// the unscaled image.
            /// </summary>
            public void SetNewSize(int width, int height) {
                size = new Size(width, height);
                // The previous backgroundImage is disposed and the cached region is reset so it
                // follows the new size.
                backgroundImage?.Dispose();
                backgroundImage = GraphicAssistant.StretchImage(templateImage, width, height);
                InvalidateRegion();

                if (isTransparent) {
                    ((Bitmap) backgroundImage).MakeTransparent();
                }
            }

            /// <summary>
            /// Also drops the cached region, so the next LinkRegion read rebuilds it at the current
            /// image size.
            /// </summary>
            protected override void InvalidateRegion()
            {
                base.InvalidateRegion();
                if (region != null) {
                    region.Dispose();
                    region = null;
                }
            }

            public override void Dispose() {
                if (templateImage != null) templateImage.Dispose();
                if (region != null) region.Dispose();
                if (backgroundImage != null) backgroundImage.Dispose();
            }

            /// <summary>
            /// Width and Height return the stored size, so the new template is stretched to the
            /// size the state already has.
            /// </summary>
            public void SkinUpdate(IStrachedImageLinkStateSkin skin) {
                templateImage = skin.image;
                SetNewSize(Width, Height);
            }
        }

        /// <summary>
        /// Dispose releases the wrapped image, which is the same object the state now uses as its
        /// template.
        /// </summary>
        internal class StrachedImageLinkStateSkin : IStrachedImageLinkStateSkin {
            public StrachedImageLinkStateSkin(Image image) { this.image = image; }

            public void Dispose() { image.Dispose(); }

            public Image image { get; private set; }
        }

        /// <summary>
        /// Normal, Down, Disabled and Hover add nothing to the base state; they only name which
        /// slot each instance fills.
        /// </summary>
        internal class Down : StrachedImageLinkState
        {
            public Down(Image linkImage, Size size, bool isTransparent) : base(linkImage, size, isTransparent){}
        }

        internal class Normal : StrachedImageLinkState
        {
            public Normal(Image linkImage, Size size, bool isTransparent) : base(linkImage, size, isTransparent){}
        }

        internal class Disabled : StrachedImageLinkState
        {
            public Disabled(Image linkImage, Size size, bool isTransparent) : base(linkImage, size, isTransparent){}
        }
        
        internal class Hover: StrachedImageLinkState
        {
            public Hover(Image linkImage, Size size, bool isTransparent) : base(linkImage, size, isTransparent){}
        }

        internal interface IStrachedImageLinkStateSkin : ISkin, IDisposable {
            Image image{ get; }
        }

        #endregion
    }
}
