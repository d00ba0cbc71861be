/*
 * Implements a link control drawn from one image per mouse state. Each state's hit region is
 * either the image's full rectangle or a mask built around a transparent colour.
 * ImageLinkControlState holds the image, its size and its region, and disposes the image and
 * region. The four nested subclasses only name the role a state plays. The constructors wrap four
 * images into Normal, Disabled, Down and Hover states and hand them to the base control, which
 * switches between them; Draw paints the current state's image at Location.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using UIInfrastructure.Abstracts.Controls;
using UIInfrastructure.Extra;

namespace UIInfrastructure.Controls
{
    [System.Diagnostics.DebuggerStepThrough()]
    public class ImageLinkControl : LinkControl
    {
        #region LinkControlStates delcaration
        public class ImageLinkControlStates : LinkControlStates
        {
            #region ImageLinkControlState definition
            public abstract class ImageLinkControlState : LinkControlState
            {
                public override int Width { get; protected set; }

                public override int Height { get; protected set; }

                /// <summary>
                /// Fixed at construction; it both builds the mask region and marks matching pixels
                /// transparent in the bitmap.
                /// </summary>
                private readonly Color transparentColor;
                
                private bool isTransparent;
                protected bool IsTransparent 
                { 
                    get { return isTransparent; }
                    // Rebuilds LinkRegion from the current image, so _linkImage and
                    // transparentColor must already be assigned. In transparent mode the image
                    // must be a Bitmap or the cast throws, and MakeTransparent changes that bitmap
                    // in place.
                    set 
                    {
                        isTransparent = value;
                        if(!value) 
                            LinkRegion = new Region(new Rectangle(0, 0, _linkImage.Width, _linkImage.Height));
                        else
                        {
                            Bitmap bmp = (Bitmap)_linkImage;
                            LinkRegion = GraphicAssistant.CreateMaskRegion(bmp, transparentColor);
                            bmp.MakeTransparent(transparentColor);
                        }
                    }
                }
                
                private Region _linkRegion;
                public override Region LinkRegion 
                {
                    get { return _linkRegion; }
                    // Each assignment disposes the previous region first, so a region read earlier
                    // becomes unusable after the image or transparency changes.
                    protected set 
                    {
                        InvalidateRegion();
                        _linkRegion = value; 
                    }
                 }

                protected virtual void InvalidateRegion()
                {
                    if (_linkRegion != null)
                    {
                        _linkRegion.Dispose();
                        _linkRegion = null;
                    }
                }

                private Image _linkImage;
                public override Image LinkImage
                {
                    get { return _linkImage; }
                    // Reads the isTransparent field, so a new image gets the same region mode as
                    // before; the state then owns it and Dispose releases it.
                    set 
                    {
                        _linkImage = value;
                        if (!isTransparent)
                            LinkRegion = new Region(new Rectangle(0, 0, _linkImage.Width, _linkImage.Height));
                        else
                        {
                            LinkRegion = GraphicAssistant.CreateMaskRegion((Bitmap)LinkImage, transparentColor);
                            ((Bitmap)LinkImage).MakeTransparent(transparentColor);
                        }
                    }
                }

                /// <summary>
                /// Leaves image and region null and Width and Height at 0.
                /// </summary>
                protected ImageLinkControlState()
                {
                }

                protected ImageLinkControlState(Image linkImage) : this(linkImage, false)
                {
                }
                
                protected ImageLinkControlState(Image linkImage, bool isTransparent) : 
                    this(linkImage, isTransparent, ImageLinkControl.COLOR_TRANSPARENT_DEFAULT)
                {
                }

                /// <summary>
                /// Order matters: size, image and colour are stored before IsTransparent, whose
                /// setter reads them to build the region. A null image throws at linkImage.Width.
                /// </summary>
                protected ImageLinkControlState(Image linkImage, bool isTransparent, Color TransparentColor)
                {
                    Width = linkImage.Width;
                    Height = linkImage.Height;
                    _linkImage = linkImage;
                    transparentColor = TransparentColor;
                    IsTransparent = isTransparent;
                }

                /// <summary>
                /// The state owns its image, so disposing the control also disposes every image
                /// passed to its constructors.
                /// </summary>
                public override void Dispose()
                {
                    if (_linkImage != null) _linkImage.Dispose();
                    if (LinkRegion != null) LinkRegion.Dispose();
                }
            }
            #endregion

            /// <summary>
            /// The four subclasses add no behaviour; they only name the role a state is created
            /// for.
            /// </summary>
            public class Down : ImageLinkControlState
            {
                public Down()
                {
                }

                public Down(Image linkImage) : base(linkImage)
                {
                }

                public Down(Image linkImage, bool IsTransparent) : base(linkImage, IsTransparent)
                {
                }
            }

            public class Normal : ImageLinkControlState
            {
                public Normal()
                {
                }

                public Normal(Image linkImage) : base(linkImage)
                {
                }

                public Normal(Image linkImage, bool IsTransparent) : base(linkImage, IsTransparent)
                {
                }
            }
           
            public class Disabled : ImageLinkControlState
            {
                public Disabled()
                {
                }

                public Disabled(Image linkImage) : base(linkImage)
                {
                }

                public Disabled(Image linkImage, bool IsTransparent) : base(linkImage, IsTransparent)
                {
                }
            }          
            
            public class Hover : ImageLinkControlState
            {
                public Hover()
                {
                }

                public Hover(Image linkImage) : base(linkImage)
                {
                }

                public Hover(Image linkImage, bool IsTransparent) : base(linkImage, IsTransparent)
                {
                }
            }

 
        }
        #endregion


        /// <summary>
        /// Size follows the current state. For example, with a 32x32 normal image and a 36x36 hover
        /// image, Width changes from 32 to 36 when the pointer enters.
        /// </summary>
        public override int Width
        {
            get { return State.Width; }
        }

        public override int Height
        {
            get { return State.Height; }
        }

        /// <summary>
        /// Each state gets its own 1x1 bitmap, so each one owns and disposes a separate image.
        /// </summary>
        public ImageLinkControl(Point location) : 
            this(location, new Bitmap(1, 1), new Bitmap(1, 1), new Bitmap(1, 1), new Bitmap(1, 1))
        {
        }

        public ImageLinkControl(Point location, Image normal, Image down, Image disabled, Image hover)
            : this(location, normal, down, disabled, hover, false)
        {
        }
        /// <summary>
        /// The colour treated as transparent when none is given; it is private but reachable from
        /// the nested state class.
        /// </summary>
        private static readonly Color COLOR_TRANSPARENT_DEFAULT = Color.Magenta;
        private string description = "An Image";

        /// <summary>
        /// Parameters arrive in normal, down, disabled, hover order while the base expects normal,
        /// disabled, down, hover. The arguments are passed by role, and one transparency flag
        /// applies to all four states.
        /// </summary>
        public ImageLinkControl(Point location, 
                                Image normal, 
                                Image down, 
                                Image disabled, 
                                Image hover,  
                                bool isTransparent) 
            : base(location,
                   new ImageLinkControlStates.Normal(normal, isTransparent),
                   new ImageLinkControlStates.Disabled(disabled, isTransparent),
                   new ImageLinkControlStates.Down(down, isTransparent),
                   new ImageLinkControlStates.Hover(hover, isTransparent)
                  )
        {
            State = MouseNormalState;
        }

        /// <summary>
        /// Accepts any LinkControlState, but Draw casts State to ImageLinkControlState, so a state
        /// of another type throws InvalidCastException when drawn.
        /// </summary>
        public ImageLinkControl(Point location, 
                                       LinkControlStates.LinkControlState normal, 
                                       LinkControlStates.LinkControlState down, 
                                       LinkControlStates.LinkControlState disabled, 
                                       LinkControlStates.LinkControlState hover) : 
            base(location, normal, disabled, down, hover)
        {
            State = MouseNormalState;
        }

        public override string Description
        {
            get { return description; }
            set { description = value; }
        }

        public override void Draw(Graphics graphics)
        {
            // Hidden controls draw nothing; disabled ones still draw, using the disabled state's
            // image.
            if (!Visible)
                return;
            Image image = ((ImageLinkControlStates.ImageLinkControlState) State).LinkImage;
            // Draws at the image's own size with its top-left corner at Location, the same point
            // MyRegion moves the hit region to.
            graphics.DrawImage(image, Location.X, Location.Y, image.Width, image.Height);
        }
    }
}
