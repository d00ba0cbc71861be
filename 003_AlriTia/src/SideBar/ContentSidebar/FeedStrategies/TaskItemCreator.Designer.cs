namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    /// <summary>
    /// Creator class for a Task v3.0.
    /// </summary>
    public partial class TaskItemCreator 
    {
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskItemCreator));
            this.buttonShare = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.exBookmarkAddButton1 = new AlriTia.SimpleControls.Buttons.ExBookmarkAddButton();
            this.backgroundDueDate = new AlriTia.SimpleControls.BackgroundPanel();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.exDualModeSendEmail = new AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton();
            this.exDualModePrivate = new AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton();
            this.textBox1 = new AlriTia.SimpleControls.ExTextBox();
            this.shareFieldBorder = new AlriTia.SimpleControls.BackgroundPanel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModePrivate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModeSendEmail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exBookmarkAddButton1)).BeginInit();
            this.backgroundDueDate.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonShare
            // 
            this.buttonShare.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShare.Enabled = false;
            this.buttonShare.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShare.Location = new System.Drawing.Point(179, 70);
            this.buttonShare.Name = "buttonShare";
            this.buttonShare.Size = new System.Drawing.Size(48, 23);
            this.buttonShare.TabIndex = 0;
            this.buttonShare.Text = "Assign";
            this.buttonShare.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolTip1.SetToolTip(this.buttonShare, "Assign");
            this.buttonShare.UseVisualStyleBackColor = true;
            this.buttonShare.Click += new System.EventHandler(this.buttonShare_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(2, 4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // exBookmarkAddButton1
            // 
            this.exBookmarkAddButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exBookmarkAddButton1.BackColor = System.Drawing.Color.Transparent;
            this.exBookmarkAddButton1.Location = new System.Drawing.Point(17, 73);
            this.exBookmarkAddButton1.Lock = false;
            this.exBookmarkAddButton1.Name = "exBookmarkAddButton1";
            this.exBookmarkAddButton1.ShowFocus = false;
            this.exBookmarkAddButton1.Size = new System.Drawing.Size(16, 16);
            this.exBookmarkAddButton1.TabIndex = 8;
            // 
            // backgroundDueDate
            // 
            this.backgroundDueDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.backgroundDueDate.BackColor = System.Drawing.Color.Transparent;
            this.backgroundDueDate.Controls.Add(this.dateTimePicker1);
            this.backgroundDueDate.Controls.Add(this.dateTimePicker2);
            this.backgroundDueDate.Location = new System.Drawing.Point(40, 69);
            this.backgroundDueDate.Name = "backgroundDueDate";
            this.backgroundDueDate.Padding = new System.Windows.Forms.Padding(1);
            this.backgroundDueDate.Size = new System.Drawing.Size(112, 22);
            this.backgroundDueDate.TabIndex = 6;
            this.backgroundDueDate.Text = "backgroundPanelShareFieldBorder";
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "dd/MM/yyyy";
            this.dateTimePicker1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(29, 1);
            this.dateTimePicker1.MinDate = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(82, 20);
            this.dateTimePicker1.TabIndex = 0;
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "HH:mm";
            this.dateTimePicker2.Dock = System.Windows.Forms.DockStyle.Left;
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(1, 1);
            this.dateTimePicker2.MinDate = new System.DateTime(2011, 1, 1, 0, 0, 0, 0);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowUpDown = true;
            this.dateTimePicker2.Size = new System.Drawing.Size(28, 20);
            this.dateTimePicker2.TabIndex = 1;
            this.dateTimePicker2.Visible = false;
            // 
            // exDualModeSendEmail
            // 
            this.exDualModeSendEmail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exDualModeSendEmail.BackColor = System.Drawing.Color.Transparent;
            this.exDualModeSendEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.exDualModeSendEmail.Location = new System.Drawing.Point(17, 49);
            this.exDualModeSendEmail.Lock = false;
            this.exDualModeSendEmail.Name = "exDualModeSendEmail";
            this.exDualModeSendEmail.ShowFocus = false;
            this.exDualModeSendEmail.Size = new System.Drawing.Size(16, 15);
            this.exDualModeSendEmail.TabIndex = 5;
            // 
            // exDualModePrivate
            // 
            this.exDualModePrivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exDualModePrivate.BackColor = System.Drawing.Color.Transparent;
            this.exDualModePrivate.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.exDualModePrivate.Location = new System.Drawing.Point(158, 71);
            this.exDualModePrivate.Lock = false;
            this.exDualModePrivate.Name = "exDualModePrivate";
            this.exDualModePrivate.ShowFocus = false;
            this.exDualModePrivate.Size = new System.Drawing.Size(16, 18);
            this.exDualModePrivate.TabIndex = 4;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.AutoStandBy = true;
            this.textBox1.BackColor = System.Drawing.Color.Transparent;
            this.textBox1.Location = new System.Drawing.Point(40, 4);
            this.textBox1.MinimumSize = new System.Drawing.Size(20, 20);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = false;
            this.textBox1.SelectedText = "";
            this.textBox1.SelectionLength = 0;
            this.textBox1.SelectionStart = 0;
            this.textBox1.Size = new System.Drawing.Size(187, 40);
            this.textBox1.StandByText = "What needs to be done?";
            this.textBox1.TabIndex = 2;
            this.textBox1.TextChangedEvent += new System.EventHandler(this.textBox1_TextChangedEvent);
            // 
            // shareFieldBorder
            // 
            this.shareFieldBorder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.shareFieldBorder.BackColor = System.Drawing.Color.Transparent;
            this.shareFieldBorder.Location = new System.Drawing.Point(40, 46);
            this.shareFieldBorder.Name = "shareFieldBorder";
            this.shareFieldBorder.Padding = new System.Windows.Forms.Padding(1);
            this.shareFieldBorder.Size = new System.Drawing.Size(187, 20);
            this.shareFieldBorder.TabIndex = 1;
            this.shareFieldBorder.Text = "backgroundPanelShareFieldBorder";
            // 
            // TaskItemCreator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exBookmarkAddButton1);
            this.Controls.Add(this.backgroundDueDate);
            this.Controls.Add(this.exDualModeSendEmail);
            this.Controls.Add(this.exDualModePrivate);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonShare);
            this.Controls.Add(this.shareFieldBorder);
            this.Name = "TaskItemCreator";
            this.Size = new System.Drawing.Size(230, 94);
            this.Load += new System.EventHandler(this.TaskItemCreator_Load);
            ((System.ComponentModel.ISupportInitialize)(this.exDualModePrivate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModeSendEmail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exBookmarkAddButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.backgroundDueDate.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// Set a new UI Facade for the object and all internal references.
        /// </summary>
        /// <param name="facade"></param>
        public void SetUIFacade(AlriTia.UIFacade facade)
        {
            this.UIFacade = facade;

            if (shareWithField != null)
                shareWithField.SetUIFacade(facade);
        }
        public AlriTia.UIFacade UIFacade { get; private set; }

        private System.Windows.Forms.Button buttonShare;
        private System.Windows.Forms.PictureBox pictureBox1;

        private AlriTia.SimpleControls.ExTextBox textBox1;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton exDualModePrivate;
        private AlriTia.SimpleControls.BackgroundPanel shareFieldBorder;
        

        private AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip shareWithField;
    private AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton exDualModeSendEmail;
    private SimpleControls.BackgroundPanel backgroundDueDate;
    private System.Windows.Forms.DateTimePicker dateTimePicker1;
    private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.ToolTip toolTip1;
        private SimpleControls.Buttons.ExBookmarkAddButton exBookmarkAddButton1;
    }
}
