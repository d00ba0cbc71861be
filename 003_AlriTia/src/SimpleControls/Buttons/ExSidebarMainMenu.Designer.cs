using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    public partial class ExSidebarMainMenu
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExSidebarMainMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExSidebarMainMenu";
            this.Size = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
