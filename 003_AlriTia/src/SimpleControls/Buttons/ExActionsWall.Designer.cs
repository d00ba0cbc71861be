namespace AlriTia.SimpleControls.Buttons
{
    public partial class ExActionsWall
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
            // ExAction
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExAction";
            this.Size = new System.Drawing.Size(67, 17);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
