namespace AlriTia.Controls.Complex.FloatControls
{
    partial class ConversationItemCreatorFloat
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.conversationItemCreator1 = new AlriTia.SideBar.ContentSidebar.FeedStrategies.ConversationItemCreator();
            this.SuspendLayout();
            // 
            // conversationItemCreator1
            // 
            this.conversationItemCreator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.conversationItemCreator1.Location = new System.Drawing.Point(4, 0);
            this.conversationItemCreator1.Name = "conversationItemCreator1";
            this.conversationItemCreator1.Size = new System.Drawing.Size(220, 94);
            this.conversationItemCreator1.TabIndex = 0;
            this.conversationItemCreator1.Visible = true;
            this.conversationItemCreator1.BackColor = System.Drawing.Color.White;
            // 
            // ConversationItemCreatorFloat
            // 
            this.Controls.Add(this.conversationItemCreator1);
            this.ResumeLayout(false);

        }

        #endregion

        private AlriTia.SideBar.ContentSidebar.FeedStrategies.ConversationItemCreator conversationItemCreator1;
    }
}
