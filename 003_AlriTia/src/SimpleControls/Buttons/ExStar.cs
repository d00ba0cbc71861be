/*
 * Draws a 16 by 16 star button that flips between two image sets on each click. The constructor
 * builds eight visual states up front: set 1 shows the followed image for normal and pressed, set
 * 2 shows the not-followed image, and both share the hover image. ToggleSet swaps the normal,
 * hover and pressed states and repaints, and Set toggles only when the requested state differs.
 * IsStarred reports which set is shown, and Dispose releases all eight states.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using SuperTextBox;
using AlriTia.Extra;
using UIInfrastructure.Extra;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ExStar : Buttons.Abstracts.ExBase
    {
        private readonly Buttons.Abstracts.ExVisualState Normal2;
        private readonly Buttons.Abstracts.ExVisualState Over2;
        private readonly Buttons.Abstracts.ExVisualState Down2;
        private readonly Buttons.Abstracts.ExVisualState Disabled2;

        private readonly Buttons.Abstracts.ExVisualState Normal1;
        private readonly Buttons.Abstracts.ExVisualState Over1;
        private readonly Buttons.Abstracts.ExVisualState Down1;
        private readonly Buttons.Abstracts.ExVisualState Disabled1;

        private bool stateNormal;

        public ExStar()
        {
            // Cleared before InitializeComponent and before any state is assigned; the states
            // built here are swapped in and out by ToggleSet and released by this class's Dispose.
            this.disposePropertyOnVisualChange = false;
            
            this.InitializeComponent();
            System.Drawing.Image hoverImage = AlriTia.Extra.More.GetImage("Followed_Hover.png");
            System.Drawing.Image followedImage = AlriTia.Extra.More.GetImage("Followed_true.png");
            System.Drawing.Image disabledImage = AlriTia.Extra.More.GetImage("Followed_Disabled.png");
            System.Drawing.Image notFollowedImage = AlriTia.Extra.More.GetImage("Followed_false.png");

            Normal = Normal1 = new Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(followedImage));
            Over = Over1 = new Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(hoverImage));
            Down = Down1 = new Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(followedImage));

            Disabled = Disabled1 = new Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(GraphicAssistant.DrawImageDisabled(disabledImage, System.Drawing.Color.Transparent)));


            Normal2 = new Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(notFollowedImage));
            Over2 = new Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(hoverImage));
            Down2 = new Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(notFollowedImage));
            Disabled2 = new Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(GraphicAssistant.DrawImageDisabled(disabledImage, System.Drawing.Color.Transparent)));

            // Starts in set 1, so IsStarred is true for a new button.
            this.stateNormal = true;
            // Subscribed through Control.Click, so subclasses that hide Click with their own event
            // do not replace this toggle.
            this.Click += new EventHandler(Ex_Click);

            this.Current = this.Normal;
        }

        public bool IsStarred
        {
            get
            {
                return stateNormal;
            }
        }

        void Ex_Click(object sender, EventArgs e)
        {
            ToggleSet();
        }

        /// <summary>
        /// Toggles only on a mismatch: Set(true) while IsStarred is already true does nothing,
        /// while Set(false) then toggles once to set 2.
        /// </summary>
        public void Set(bool on)
        {
            if (on && !this.stateNormal)
                ToggleSet();
            else if (!on && this.stateNormal)
                ToggleSet();
        }

        /// <summary>
        /// Disabled is not swapped, so it keeps the state assigned in the constructor.
        /// </summary>
        public void ToggleSet()
        {
            if (this.stateNormal)
            {
                this.stateNormal = false;
                this.Normal = Normal2;
                this.Over = Over2;
                this.Down = Down2;
            }
            else
            {
                this.stateNormal = true;
                this.Normal = Normal1;
                this.Over = Over1;
                this.Down = Down1;
            }
            // Shows the new Normal state at once and asks for a repaint.
            this.Current = this.Normal;
            this.Invalidate();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExStar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExStar";
            this.Size = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);

        }
        protected override void Dispose(bool disposing)
        {
            // The eight states are released only on explicit disposal, each one null-checked,
            // before the base control disposes.
            if (disposing)
            {
                if (Normal2 != null)
                    Normal2.Dispose();
                if (Over2 != null)
                    Over2.Dispose();
                if (Down2 != null)
                    Down2.Dispose();
                if (Disabled2 != null)
                    Disabled2.Dispose();

                if (Normal1 != null)
                    Normal1.Dispose();
                if (Over1 != null)
                    Over1.Dispose();
                if (Down1 != null)
                    Down1.Dispose();
                if (Disabled1 != null)
                    Disabled1.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
