/*
 * Builds the strip of window buttons (close, maximize, minimize) drawn with no background and laid
 * out by the WrapRTL strip layout. Static properties create a new full strip or a close-only
 * strip, and the button images come from resources. The factories record the close button so that
 * RegisterToCloseEvent can attach mouse-click handlers to it. WindowControl is the image link used
 * for each button and can be reskinned by swapping its four state images.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Properties;
using UIInfrastructure.Abstracts.Controls;
using UIInfrastructure.Abstracts.Skin;
using UIInfrastructure.Containers;
using UIInfrastructure.Controls;
using UIInfrastructure.Strategies;

namespace AlriTia.Windows.Abstracts
{
    /// <summary>
    /// An actions strip whose child controls are WindowControl image links.
    /// </summary>
    class WindowControlsStrip : ActionsStripControl
    {
        /// <summary>
        /// Set only by the two static factory properties; a strip made with the public constructor
        /// keeps it null.
        /// </summary>
        ImageLinkControl closeControl;

        /// <summary>
        /// Each get builds a new instance. The arguments run normal, pushed, disabled, hover, so
        /// the plain close image doubles as the disabled look, and false is passed for
        /// transparency.
        /// </summary>
        public static WindowControl DefaultCloseControl
        {
            get
            {
                return new WindowControl
                    (
                        Resources.sb_floating_close,
                        Resources.sb_floating_close_pushed,
                        Resources.sb_floating_close,
                        Resources.sb_floating_close_over,
                        false
                    )
                {
                    Description = "Close"
                };
            }
        }
        /// <summary>
        /// Same pattern as the close control, using the maximize images.
        /// </summary>
        public static WindowControl DefaultMaximizeControl
        {
            get
            {

                return new WindowControl
                    (
                        Resources.sb_floating_maximize,
                        Resources.sb_floating_maximize_pushed,
                        Resources.sb_floating_maximize,
                        Resources.sb_floating_maximize_over,
                        false
                    )
                {
                    Description = "Maximize"
                };
            }
        }
        /// <summary>
        /// Same pattern as the close control, using the minimize images.
        /// </summary>
        public static WindowControl DefaultMinimizeControl
        {
            get
            {
                return new WindowControl
                    (
                        Resources.sb_floating_minimize,
                        Resources.sb_floating_minimize_pushed,
                        Resources.sb_floating_minimize,
                        Resources.sb_floating_minimize_over,
                        false
                    )
                {
                    Description = "Minimize"
                };
            }
        }
        /// <summary>
        /// Builds a new strip on every get and adds close, maximize and minimize in that order.
        /// </summary>
        public static WindowControlsStrip DefaultWindowControlStrip
        {
            get
            {
                WindowControlsStrip strip = new WindowControlsStrip();
                // The assignment inside the call stores the close control so RegisterToCloseEvent
                // can hook it.
                strip.Add(strip.closeControl = DefaultCloseControl);
                strip.Add(DefaultMaximizeControl);
                strip.Add(DefaultMinimizeControl);
                return strip;
            }
        }
        /// <summary>
        /// A strip that holds only the close button, while its bounds stay as wide as the full
        /// three-button strip.
        /// </summary>
        public static WindowControlsStrip LiteWindowControlStrip
        {
            get
            {
                WindowControlsStrip strip = new WindowControlsStrip();
                strip.Add(strip.closeControl = DefaultCloseControl);
                return strip;
            }
        }

        /// <summary>
        /// The width fits all three images plus two 10-pixel gaps, for example 16 + 10 + 16 + 10 +
        /// 16 = 68 when each image is 16 wide; the height is the close image's height.
        /// </summary>
        WindowControlsStrip() : base(new Rectangle(0, 0,
                        Resources.sb_floating_minimize.Width + 10 + Resources.sb_floating_maximize.Width + 10 +
                        Resources.sb_floating_close.Width, Resources.sb_floating_close.Height))
        {
            Background = FactoryBackgrounds.NoBackground;
            Layout = FactoryStripLayout.WrapRTL;
            // At this point no controls have been added yet, so this arrangement runs over the
            // base's controls as they stand.
            Layout.ArrangeControls(bounds, bounds.Height, controls);
        }

        /// <summary>
        /// Adds the given controls in array order and then arranges them once within the supplied
        /// bounds; closeControl is left unset.
        /// </summary>
        public WindowControlsStrip(Rectangle bounds, params WindowControl[] winControls)
            : base(bounds)
        {
            Background = FactoryBackgrounds.NoBackground;
            Layout = FactoryStripLayout.WrapRTL;
            foreach (WindowControl controlElement in winControls) this.Add(controlElement);

            Layout.ArrangeControls(bounds, bounds.Height, controls);
        }

        public void RegisterToCloseEvent(MouseEventHandler handler)
        {
            // With no recorded close control, the handler is silently dropped.
            if (closeControl != null) closeControl.MouseClickEvent += handler;
        }

        /// <summary>
        /// An image link placed at the origin, with separate images for the normal, pressed,
        /// disabled and hover states.
        /// </summary>
        internal class WindowControl : ImageLinkControl, ISkinnable<WindowControl.IWindowControlSkin>
        {
            public WindowControl(Image normal, Image down, Image disabled, Image hover) :
                base(new Point(0, 0), normal, down, disabled, hover) { }
            public WindowControl(Image normal, Image down, Image disabled, Image hover, bool isTransparent) :
                base(new Point(0, 0), normal, down, disabled, hover, isTransparent) { }

            /// <summary>
            /// Replaces the image of each mouse state with the one from the skin; the skin must not
            /// be null.
            /// </summary>
            public void SkinUpdate(IWindowControlSkin skin)
            {
                MouseDownState.LinkImage = skin.Down;
                MouseDisabledState.LinkImage = skin.Disabled;
                MouseNormalState.LinkImage = skin.Normal;
                MouseHoverState.LinkImage = skin.Hover;
            }

            /// <summary>
            /// Skins for window controls provide the four state images and are disposable.
            /// </summary>
            internal interface IWindowControlSkin : ISkin, IDisposable
            {
                Image Down { get; }
                Image Disabled { get; }
                Image Normal { get; }
                Image Hover { get; }
            }
        }
    }
}
