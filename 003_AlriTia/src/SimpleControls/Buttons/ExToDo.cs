using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Strategies;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ExToDo : ExBase
    {
        readonly ExVisualState Normal2;
        readonly ExVisualState Over2;
        readonly ExVisualState Down2;
        readonly ExVisualState Normal1;
        readonly ExVisualState Over1;
        readonly ExVisualState Down1;
        bool stateNormal;
        bool changeOnClick;

        public ExToDo()
        {
            // This flag is cleared before any state is assigned, because the same state objects
            // are swapped in and out on every toggle.
            disposePropertyOnVisualChange = false;
            InitializeComponent();
            ExVisualState state;
            Normal1 = state = new ExVisualState(FactoryBackgrounds.SimpleImage(Properties.Resources.ToDo_true));
            Normal = state;

            Over1 = state = new ExVisualState(FactoryBackgrounds.SimpleImage(Properties.Resources.ToDo_Hover));
            Over = state;

            Down1 = state = new ExVisualState(FactoryBackgrounds.SimpleImage(Properties.Resources.ToDo_true));
            Down = state;

            Normal2 = new ExVisualState(FactoryBackgrounds.SimpleImage(Properties.Resources.ToDo_false));
            Over2 = new ExVisualState(FactoryBackgrounds.SimpleImage(Properties.Resources.ToDo_Hover));
            Down2 = new ExVisualState(FactoryBackgrounds.SimpleImage(Properties.Resources.ToDo_false));


            // The button starts checked, with set 1 showing.
            stateNormal = true;
            Click += new System.EventHandler(Ex_Click);

            Current = Normal;
        }

        public bool ChangeOnClick
        {
            get { return changeOnClick; }
            set { changeOnClick = value; }
        }

        /// <summary>
        /// When ChangeOnClick is false, the click still reaches other Click subscribers, but the
        /// image and the flag stay as they are.
        /// </summary>
        void Ex_Click(object sender, System.EventArgs e)
        {
            if (ChangeOnClick)
                Switch();
        }

        /// <summary>
        /// EnableMode and DisableMode act only when the state differs, and then they go through
        /// PerformClick. The Click they raise toggles only when ChangeOnClick is true, so while it
        /// is false these calls change nothing here.
        /// </summary>
        public void EnableMode()
        {
            if (stateNormal)
                return;

            PerformClick();
        }

        public void DisableMode()
        {
            if (!stateNormal)
                return;

            PerformClick();
        }

        public bool Checked
        {
            get
            {
                return stateNormal;
            }
            set
            {
                Switch(value);
            }
        }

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
            Current = Normal;
            Invalidate();
        }

        /// <summary>
        /// The control's size is taken from the FollowUpIndicator resource image.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExFollowUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExFollowUp";
            this.Size = Properties.Resources.FollowUpIndicator.Size;
            this.ResumeLayout(false);

        }
    }
}
