/*
 * A 16x16 toggle button that shows either a shared image or a not-shared image. The constructor
 * builds two sets of visual states. Set 1 (ContentShared.png) is installed at start, and set 2
 * (ContentNotShared.png) is kept in fields for later. Each click flips stateNormal and swaps
 * Normal, Over and Down to the other set. ShareMode, UnShareMode and Switch(bool) act only when
 * the button is not already in the wanted state.
 */
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Strategies;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ExShare : ExBase
    {
        readonly ExVisualState Normal2;
        readonly ExVisualState Over2;
        readonly ExVisualState Down2;
        readonly ExVisualState Disabled2;
        readonly ExVisualState Normal1;
        readonly ExVisualState Over1;
        readonly ExVisualState Down1;
        readonly ExVisualState Disabled1;
        bool stateNormal;

        public ExShare()
        {
            // This flag is cleared before any state is assigned, because the state objects built
            // below are reused every time the button toggles.
            disposePropertyOnVisualChange = false;

            InitializeComponent();

            ExVisualState state;
            // Each state is assigned to the base property and also kept in a readonly field, so
            // Switch can put it back later.
            Normal = state = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ContentShared.png")));
            Normal1 = state;

            Over = state = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ContentShared.png")));
            Over1 = state;

            Down = state = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ContentShared.png")));
            Down1 = state;

            Disabled = state = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ContentShared.png")));
            Disabled1 = state;

            Normal2 = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ContentNotShared.png")));
            Over2 = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ContentNotShared.png")));
            Down2 = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ContentNotShared.png")));
            Disabled2 = new ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("ContentNotShared.png")));

            // True means shared, and IsShared reports this flag.
            stateNormal = true;
            Click += new System.EventHandler(Ex_Click);
            Current = Normal;
        }

        public bool IsShared
        {
            get { return stateNormal; }
        }

        void Ex_Click(object sender, System.EventArgs e)
        {
            Switch();
        }

        /// <summary>
        /// ShareMode and UnShareMode go through PerformClick, which is the same Click path a user
        /// click takes. They return early when the button is already in the wanted state, so a
        /// repeated call does not toggle it back.
        /// </summary>
        public void ShareMode()
        {
            if (stateNormal)
                return;

            PerformClick();
        }

        public void UnShareMode()
        {
            if (!stateNormal)
                return;

            PerformClick();
        }

        /// <summary>
        /// For example, Switch(true) while unshared toggles once, and Switch(true) while already
        /// shared does nothing.
        /// </summary>
        public void Switch(bool on)
        {
            if (on && !stateNormal)
                Switch();
            else if (!on && stateNormal)
                Switch();
        }

        public void Switch()
        {
            if (stateNormal)
            {
                stateNormal = false;

                Normal = Normal2;
                Over = Over2;
                Down = Down2;
            }
            else
            {
                stateNormal = true;

                Normal = Normal1;
                Over = Over1;
                Down = Down1;
            }
            // Current is reset to the new Normal and the control is invalidated, so the new image
            // is drawn at once.
            Current = Normal;
            Invalidate();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExShare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExShare";
            this.Size = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);

        }
    }
}
