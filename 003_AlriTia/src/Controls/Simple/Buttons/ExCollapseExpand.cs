/*
 * A small image button that toggles between a collapse image and an expand image on each click.
 * The constructor builds two sets of Normal, Over and Down visual states. Only the first set, with
 * the collapse image, is assigned to the base at the start. The Click event is wired to Switch,
 * which swaps the whole set and flips stateNormal. Expand and Collapse check stateNormal first,
 * and only call PerformClick when the state actually has to change.
 */
using System.Windows.Forms;
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Simple.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ExCollapseExpand : ExBase
    {
        /// <summary>
        /// The second set uses the expand image and is installed by Switch when stateNormal turns
        /// false.
        /// </summary>
        private readonly ExVisualState Normal2;

        private readonly ExVisualState Over2;
        private readonly ExVisualState Down2;

        /// <summary>
        /// These keep the first, collapse-image set so Switch can restore it; each is the same
        /// object that is assigned to the base property alongside it.
        /// </summary>
        private readonly IExVisualState Normal1;
        private readonly IExVisualState Over1;
        private readonly IExVisualState Down1;

        private bool stateNormal;

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExCollapseExpand"/> class.
        /// </summary>
        public ExCollapseExpand()
        {
            // This is set before any visual state is assigned, because Switch later swaps these
            // six state objects in and out repeatedly.
            disposePropertyOnVisualChange = false;

            InitializeComponent();
            Normal2 =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(More.GetImage("WallItemExpand.png")));
            Over2 =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(More.GetImage("WallItemExpand.png")));
            Down2 =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(More.GetImage("WallItemExpand.png")));

            Normal1 =
                Normal =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(More.GetImage("WallItemCollapse.png")));
            Over1 =
                Over =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(More.GetImage("WallItemCollapse.png")));
            Down1 =
                Down =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(More.GetImage("WallItemCollapse.png")));

            // True means the collapse set is showing; it must agree with the states assigned just
            // above.
            stateNormal = true;

            Click +=
                Ex_Click;

            Current = Normal;
        }

        /// <summary>
        /// Handles the Click event of the Ex control.
        /// </summary>
        private void Ex_Click(object sender, System.EventArgs e)
        {
            Switch();
        }

        /// <summary>
        ///     Expands this instance.
        /// </summary>
        public void Expand()
        {
            // This returns at once while stateNormal is true. A click only happens when the expand
            // set is showing, and it switches back to the collapse set.
            if (stateNormal) return;

            PerformClick();
        }

        /// <summary>
        ///     Collapses this instance.
        /// </summary>
        public void Collapse()
        {
            // This acts only while stateNormal is true, moving to the expand set.
            if (!stateNormal) return;

            PerformClick();
        }

        /// <summary>
        /// Switches this instance between expanded and collapsed.
        /// </summary>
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

            // The shown state is reset to Normal even if the pointer is over the button, and
            // Invalidate repaints it with the new image.
            Current = Normal;
            Invalidate();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExCollapseExpand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExCollapseExpand";
            this.Size = new System.Drawing.Size(12, 11);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
