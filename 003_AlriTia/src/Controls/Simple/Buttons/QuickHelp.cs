/*
 * A 14 by 14 icon button that carries a balloon tooltip. InitializeComponent creates the tooltip
 * with the text "Help" before the constructor assigns states, and the ToolTip property then reads
 * and rewrites that text.
 */
using System.ComponentModel;
using System.Windows.Forms;

using AlriTia.Extra;
using UIInfrastructure.Strategies;

using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons
{
    [ToolboxItem(false)]
    public class QuickHelp : ExBase
    {
        public QuickHelp() : base()
        {
            InitializeComponent();

            // The same icon file backs the normal, hover and pressed states, so the look does not
            // change on interaction; no disabled state is assigned here.
            Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("QuickHelpIcon.png")));
            Over   = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("QuickHelpIcon.png")));
            Down   = new ExVisualState(FactoryBackgrounds.SimpleImage(More.GetImage("QuickHelpIcon.png")));
            // With TabStop false, Tab key navigation skips this button.
            this.TabStop = false;
            Current = Normal;
        }

        System.Windows.Forms.ToolTip toolTip1;
        System.ComponentModel.IContainer components;

        /// <summary>
        /// Depends on toolTip1 having been created by InitializeComponent, which the constructor
        /// runs first.
        /// </summary>
        public string ToolTip
        {
            get { return toolTip1.GetToolTip(this); }
            set { toolTip1.SetToolTip(this, value); }
        }

        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();

            // toolTip1
            this.toolTip1.AutomaticDelay = 10;
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 10;
            this.toolTip1.ReshowDelay = 2;
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.toolTip1.IsBalloon = true;
            // this
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "QuickHelp";
            this.Size = new System.Drawing.Size(14, 14);
            this.toolTip1.SetToolTip(this, "Help");
            this.ResumeLayout(false);
        }
    }
}
