/*
 * Bookmark toggle button: a dual-mode button preloaded with bookmark images, 16x16, on a
 * transparent background with no focus cue. A grayed copy of Bookmark.png is drawn once and used
 * as the disabled image for both modes. Hover and press visuals are first offered to BeforeOver
 * handlers, which can cancel them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
    [ToolboxItem(true)]
    public class ExBookmarkAddButton : ExDualModeButton
    {
        public ExBookmarkAddButton()
        {
            // Rebuilding is suspended while the image properties and the size are set, and Init
            // then runs once at the end.
            suspandInit = true;
            BackColor = Color.Transparent;
            Image img = AlriTia.Extra.More.GetImage("Bookmark.png") ;
            var disabledImg = new Bitmap(img.Width, img.Height);
            using (var g = Graphics.FromImage(disabledImg))
            {
                // Draws a grayed rendering of the image onto a blank bitmap of the same size.
                ControlPaint.DrawImageDisabled(g, img, 0, 0, Color.Transparent); 
            }
            // The same bitmap fills both disabled slots, so neither mode derives its own grayed
            // copy from a normal image.
            ImageDisabled2 = ImageDisabled1 = disabledImg;
            ImageDown2ResName = "AddBookmark_false.png";
            ImageDown1ResName = "Bookmark.png";
            ImageNormal2ResName = "AddBookmark_false.png";
            ImageNormal1ResName = "AddBookmark_true.png";
            ImageOver2ResName = "AddBookmark_Hover.png";
            ImageOver1ResName = "AddBookmark_Hover.png";
            Location = new Point(0, 0);
            Name = "exBookmarkAddButton";
            ShowFocus = false;
            Size = new Size(16, 16);
            suspandInit = false;
            Init();
            Invalidate();
        }

        protected override void SetOver(object sender, EventArgs e)
        {
            var ce = new CancelEventArgs(false);
            InvokeBeforeOver(ce);
            if(ce.Cancel) return;
            base.SetOver(sender, e);
        }

        protected override void SetDown(object sender, MouseEventArgs e)
        {
            // A press also raises BeforeOver; setting Cancel leaves the pressed visual unapplied.
            var ce = new CancelEventArgs(false);
            InvokeBeforeOver(ce);
            if (ce.Cancel) return;
            base.SetDown(sender, e);
        }

        /// <summary>
        /// Occurs before button change to Over state, when button set - before button change to Down state
        /// </summary>
        public event CancelEventHandler BeforeOver;

        void InvokeBeforeOver(CancelEventArgs e)
        {
            // The handler is copied to a local first, so the null check and the call use the same
            // delegate even if subscribers change in between.
            CancelEventHandler handler = BeforeOver;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Occurs before button change to Down state, when button set - before button change to Up state
        /// </summary>
        public event CancelEventHandler BeforeDown;

        void InvokeBeforeDown(CancelEventArgs e)
        {
            CancelEventHandler handler = BeforeDown;
            if (handler != null) handler(this, e);
        }

    }
    

}
