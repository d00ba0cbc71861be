namespace AlriTia.Windows {
    partial class WelcomeWindow {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WelcomeWindow));
            this.windowButtonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.exCloseButton1 = new AlriTia.SimpleControls.Buttons.ExCloseButton();
            this.backgroundPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.backgroundPanel2 = new AlriTia.SimpleControls.BackgroundPanel();
            this.backgroundPanel8 = new AlriTia.SimpleControls.BackgroundPanel();
            this.pictureBoxCompleted6 = new System.Windows.Forms.PictureBox();
            this.pictureBoxTipIcon6 = new System.Windows.Forms.PictureBox();
            this.linkLabel6 = new System.Windows.Forms.LinkLabel();
            this.backgroundPanel7 = new AlriTia.SimpleControls.BackgroundPanel();
            this.pictureBoxCompleted5 = new System.Windows.Forms.PictureBox();
            this.pictureBoxTipIcon5 = new System.Windows.Forms.PictureBox();
            this.linkLabel5 = new System.Windows.Forms.LinkLabel();
            this.backgroundPanel6 = new AlriTia.SimpleControls.BackgroundPanel();
            this.pictureBoxCompleted4 = new System.Windows.Forms.PictureBox();
            this.pictureBoxTipIcon4 = new System.Windows.Forms.PictureBox();
            this.linkLabel4 = new System.Windows.Forms.LinkLabel();
            this.backgroundPanel5 = new AlriTia.SimpleControls.BackgroundPanel();
            this.pictureBoxCompleted3 = new System.Windows.Forms.PictureBox();
            this.pictureBoxTipIcon3 = new System.Windows.Forms.PictureBox();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.backgroundPanel4 = new AlriTia.SimpleControls.BackgroundPanel();
            this.pictureBoxCompleted2 = new System.Windows.Forms.PictureBox();
            this.pictureBoxTipIcon2 = new System.Windows.Forms.PictureBox();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.backgroundPanel3 = new AlriTia.SimpleControls.BackgroundPanel();
            this.pictureBoxCompleted1 = new System.Windows.Forms.PictureBox();
            this.pictureBoxTipIcon1 = new System.Windows.Forms.PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelGuide = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.checkBoxGettingStarted = new System.Windows.Forms.CheckBox();
            this.ContentPane.SuspendLayout();
            this.windowButtonsPanel.SuspendLayout();
            this.backgroundPanel.SuspendLayout();
            this.backgroundPanel2.SuspendLayout();
            this.backgroundPanel8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon6)).BeginInit();
            this.backgroundPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon5)).BeginInit();
            this.backgroundPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon4)).BeginInit();
            this.backgroundPanel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon3)).BeginInit();
            this.backgroundPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon2)).BeginInit();
            this.backgroundPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // ContentPane
            // 
            this.ContentPane.Controls.Add(this.checkBoxGettingStarted);
            this.ContentPane.Controls.Add(this.backgroundPanel);
            this.ContentPane.Controls.Add(this.windowButtonsPanel);
            this.ContentPane.Size = new System.Drawing.Size(582, 501);
            this.ContentPane.TabIndex = 0;
            // 
            // windowButtonsPanel
            // 
            this.windowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.windowButtonsPanel.Controls.Add(this.exCloseButton1);
            this.windowButtonsPanel.Location = new System.Drawing.Point(396, 466);
            this.windowButtonsPanel.Name = "windowButtonsPanel";
            this.windowButtonsPanel.Size = new System.Drawing.Size(175, 24);
            this.windowButtonsPanel.TabIndex = 0;
            this.windowButtonsPanel.Text = "backgroundPanel2";
            // 
            // exCloseButton1
            // 
            this.exCloseButton1.BackColor = System.Drawing.Color.Transparent;
            this.exCloseButton1.Caption = "Close";
            this.exCloseButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exCloseButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.exCloseButton1.Location = new System.Drawing.Point(120, 0);
            this.exCloseButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCloseButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCloseButton1.Name = "exCloseButton1";
            this.exCloseButton1.ShowFocus = true;
            this.exCloseButton1.Size = new System.Drawing.Size(55, 24);
            this.exCloseButton1.TabIndex = 0;
            this.exCloseButton1.Click += new System.EventHandler(this.exCloseButton1_Click);
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel.Controls.Add(this.backgroundPanel2);
            this.backgroundPanel.Controls.Add(this.pictureBox1);
            this.backgroundPanel.Location = new System.Drawing.Point(11, 9);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(560, 451);
            this.backgroundPanel.TabIndex = 1;
            this.backgroundPanel.Text = "backgroundPanel2";
            // 
            // backgroundPanel2
            // 
            this.backgroundPanel2.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel2.Controls.Add(this.backgroundPanel8);
            this.backgroundPanel2.Controls.Add(this.backgroundPanel7);
            this.backgroundPanel2.Controls.Add(this.backgroundPanel6);
            this.backgroundPanel2.Controls.Add(this.backgroundPanel5);
            this.backgroundPanel2.Controls.Add(this.backgroundPanel4);
            this.backgroundPanel2.Controls.Add(this.backgroundPanel3);
            this.backgroundPanel2.Controls.Add(this.pictureBox2);
            this.backgroundPanel2.Controls.Add(this.label1);
            this.backgroundPanel2.Controls.Add(this.labelGuide);
            this.backgroundPanel2.Location = new System.Drawing.Point(157, 0);
            this.backgroundPanel2.Name = "backgroundPanel2";
            this.backgroundPanel2.Size = new System.Drawing.Size(403, 451);
            this.backgroundPanel2.TabIndex = 4;
            this.backgroundPanel2.Text = "backgroundPanel2";
            // 
            // backgroundPanel8
            // 
            this.backgroundPanel8.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel8.Controls.Add(this.pictureBoxCompleted6);
            this.backgroundPanel8.Controls.Add(this.pictureBoxTipIcon6);
            this.backgroundPanel8.Controls.Add(this.linkLabel6);
            this.backgroundPanel8.Location = new System.Drawing.Point(9, 385);
            this.backgroundPanel8.Name = "backgroundPanel8";
            this.backgroundPanel8.Size = new System.Drawing.Size(382, 54);
            this.backgroundPanel8.TabIndex = 29;
            this.backgroundPanel8.Text = "backgroundPanel8";
            // 
            // pictureBoxCompleted6
            // 
            this.pictureBoxCompleted6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCompleted6.Image")));
            this.pictureBoxCompleted6.Location = new System.Drawing.Point(42, 32);
            this.pictureBoxCompleted6.Name = "pictureBoxCompleted6";
            this.pictureBoxCompleted6.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxCompleted6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCompleted6.TabIndex = 10;
            this.pictureBoxCompleted6.TabStop = false;
            // 
            // pictureBoxTipIcon6
            // 
            this.pictureBoxTipIcon6.Image = global::AlriTia.Properties.Resources.WelcomeFollowUp;
            this.pictureBoxTipIcon6.Location = new System.Drawing.Point(6, 6);
            this.pictureBoxTipIcon6.Name = "pictureBoxTipIcon6";
            this.pictureBoxTipIcon6.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxTipIcon6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTipIcon6.TabIndex = 9;
            this.pictureBoxTipIcon6.TabStop = false;
            // 
            // linkLabel6
            // 
            this.linkLabel6.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkLabel6.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLabel6.Location = new System.Drawing.Point(87, 5);
            this.linkLabel6.Name = "linkLabel6";
            this.linkLabel6.Size = new System.Drawing.Size(290, 40);
            this.linkLabel6.TabIndex = 18;
            this.linkLabel6.TabStop = true;
            this.linkLabel6.Text = "sentence 1 hello world";
            this.linkLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel6.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label1_LinkClicked);
            // 
            // backgroundPanel7
            // 
            this.backgroundPanel7.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel7.Controls.Add(this.pictureBoxCompleted5);
            this.backgroundPanel7.Controls.Add(this.pictureBoxTipIcon5);
            this.backgroundPanel7.Controls.Add(this.linkLabel5);
            this.backgroundPanel7.Location = new System.Drawing.Point(9, 333);
            this.backgroundPanel7.Name = "backgroundPanel7";
            this.backgroundPanel7.Size = new System.Drawing.Size(382, 54);
            this.backgroundPanel7.TabIndex = 28;
            this.backgroundPanel7.Text = "backgroundPanel7";
            // 
            // pictureBoxCompleted5
            // 
            this.pictureBoxCompleted5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCompleted5.Image")));
            this.pictureBoxCompleted5.Location = new System.Drawing.Point(42, 32);
            this.pictureBoxCompleted5.Name = "pictureBoxCompleted5";
            this.pictureBoxCompleted5.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxCompleted5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCompleted5.TabIndex = 10;
            this.pictureBoxCompleted5.TabStop = false;
            // 
            // pictureBoxTipIcon5
            // 
            this.pictureBoxTipIcon5.Image = global::AlriTia.Properties.Resources.WelcomeFollowUp;
            this.pictureBoxTipIcon5.Location = new System.Drawing.Point(6, 6);
            this.pictureBoxTipIcon5.Name = "pictureBoxTipIcon5";
            this.pictureBoxTipIcon5.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxTipIcon5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTipIcon5.TabIndex = 9;
            this.pictureBoxTipIcon5.TabStop = false;
            // 
            // linkLabel5
            // 
            this.linkLabel5.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkLabel5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLabel5.Location = new System.Drawing.Point(87, 5);
            this.linkLabel5.Name = "linkLabel5";
            this.linkLabel5.Size = new System.Drawing.Size(290, 40);
            this.linkLabel5.TabIndex = 18;
            this.linkLabel5.TabStop = true;
            this.linkLabel5.Text = "sentence 1 hello world";
            this.linkLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel5.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label1_LinkClicked);
            // 
            // backgroundPanel6
            // 
            this.backgroundPanel6.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel6.Controls.Add(this.pictureBoxCompleted4);
            this.backgroundPanel6.Controls.Add(this.pictureBoxTipIcon4);
            this.backgroundPanel6.Controls.Add(this.linkLabel4);
            this.backgroundPanel6.Location = new System.Drawing.Point(9, 280);
            this.backgroundPanel6.Name = "backgroundPanel6";
            this.backgroundPanel6.Size = new System.Drawing.Size(382, 54);
            this.backgroundPanel6.TabIndex = 27;
            this.backgroundPanel6.Text = "backgroundPanel6";
            // 
            // pictureBoxCompleted4
            // 
            this.pictureBoxCompleted4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCompleted4.Image")));
            this.pictureBoxCompleted4.Location = new System.Drawing.Point(42, 32);
            this.pictureBoxCompleted4.Name = "pictureBoxCompleted4";
            this.pictureBoxCompleted4.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxCompleted4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCompleted4.TabIndex = 10;
            this.pictureBoxCompleted4.TabStop = false;
            // 
            // pictureBoxTipIcon4
            // 
            this.pictureBoxTipIcon4.Image = global::AlriTia.Properties.Resources.WelcomeDiscuss;
            this.pictureBoxTipIcon4.Location = new System.Drawing.Point(6, 6);
            this.pictureBoxTipIcon4.Name = "pictureBoxTipIcon4";
            this.pictureBoxTipIcon4.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxTipIcon4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTipIcon4.TabIndex = 9;
            this.pictureBoxTipIcon4.TabStop = false;
            // 
            // linkLabel4
            // 
            this.linkLabel4.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkLabel4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLabel4.Location = new System.Drawing.Point(87, 5);
            this.linkLabel4.Name = "linkLabel4";
            this.linkLabel4.Size = new System.Drawing.Size(290, 40);
            this.linkLabel4.TabIndex = 18;
            this.linkLabel4.TabStop = true;
            this.linkLabel4.Text = "sentence 1 hello world";
            this.linkLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label1_LinkClicked);
            // 
            // backgroundPanel5
            // 
            this.backgroundPanel5.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel5.Controls.Add(this.pictureBoxCompleted3);
            this.backgroundPanel5.Controls.Add(this.pictureBoxTipIcon3);
            this.backgroundPanel5.Controls.Add(this.linkLabel3);
            this.backgroundPanel5.Location = new System.Drawing.Point(9, 227);
            this.backgroundPanel5.Name = "backgroundPanel5";
            this.backgroundPanel5.Size = new System.Drawing.Size(382, 54);
            this.backgroundPanel5.TabIndex = 26;
            this.backgroundPanel5.Text = "backgroundPanel5";
            // 
            // pictureBoxCompleted3
            // 
            this.pictureBoxCompleted3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCompleted3.Image")));
            this.pictureBoxCompleted3.Location = new System.Drawing.Point(42, 32);
            this.pictureBoxCompleted3.Name = "pictureBoxCompleted3";
            this.pictureBoxCompleted3.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxCompleted3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCompleted3.TabIndex = 10;
            this.pictureBoxCompleted3.TabStop = false;
            // 
            // pictureBoxTipIcon3
            // 
            this.pictureBoxTipIcon3.Image = global::AlriTia.Properties.Resources.WelcomeShare;
            this.pictureBoxTipIcon3.Location = new System.Drawing.Point(6, 6);
            this.pictureBoxTipIcon3.Name = "pictureBoxTipIcon3";
            this.pictureBoxTipIcon3.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxTipIcon3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTipIcon3.TabIndex = 9;
            this.pictureBoxTipIcon3.TabStop = false;
            // 
            // linkLabel3
            // 
            this.linkLabel3.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkLabel3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLabel3.Location = new System.Drawing.Point(87, 5);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(290, 40);
            this.linkLabel3.TabIndex = 18;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "sentence 1 hello world";
            this.linkLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label1_LinkClicked);
            // 
            // backgroundPanel4
            // 
            this.backgroundPanel4.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel4.Controls.Add(this.pictureBoxCompleted2);
            this.backgroundPanel4.Controls.Add(this.pictureBoxTipIcon2);
            this.backgroundPanel4.Controls.Add(this.linkLabel2);
            this.backgroundPanel4.Location = new System.Drawing.Point(9, 174);
            this.backgroundPanel4.Name = "backgroundPanel4";
            this.backgroundPanel4.Size = new System.Drawing.Size(382, 54);
            this.backgroundPanel4.TabIndex = 25;
            this.backgroundPanel4.Text = "backgroundPanel4";
            // 
            // pictureBoxCompleted2
            // 
            this.pictureBoxCompleted2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCompleted2.Image")));
            this.pictureBoxCompleted2.Location = new System.Drawing.Point(42, 32);
            this.pictureBoxCompleted2.Name = "pictureBoxCompleted2";
            this.pictureBoxCompleted2.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxCompleted2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCompleted2.TabIndex = 10;
            this.pictureBoxCompleted2.TabStop = false;
            // 
            // pictureBoxTipIcon2
            // 
            this.pictureBoxTipIcon2.Image = global::AlriTia.Properties.Resources.WelcomeShare;
            this.pictureBoxTipIcon2.Location = new System.Drawing.Point(6, 6);
            this.pictureBoxTipIcon2.Name = "pictureBoxTipIcon2";
            this.pictureBoxTipIcon2.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxTipIcon2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTipIcon2.TabIndex = 9;
            this.pictureBoxTipIcon2.TabStop = false;
            // 
            // linkLabel2
            // 
            this.linkLabel2.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkLabel2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLabel2.Location = new System.Drawing.Point(87, 5);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(290, 40);
            this.linkLabel2.TabIndex = 18;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "sentence 1 hello world";
            this.linkLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label1_LinkClicked);
            // 
            // backgroundPanel3
            // 
            this.backgroundPanel3.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel3.Controls.Add(this.pictureBoxCompleted1);
            this.backgroundPanel3.Controls.Add(this.pictureBoxTipIcon1);
            this.backgroundPanel3.Controls.Add(this.linkLabel1);
            this.backgroundPanel3.Location = new System.Drawing.Point(9, 121);
            this.backgroundPanel3.Name = "backgroundPanel3";
            this.backgroundPanel3.Size = new System.Drawing.Size(382, 54);
            this.backgroundPanel3.TabIndex = 24;
            this.backgroundPanel3.Text = "backgroundPanel3";
            // 
            // pictureBoxCompleted1
            // 
            this.pictureBoxCompleted1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxCompleted1.Image")));
            this.pictureBoxCompleted1.Location = new System.Drawing.Point(42, 32);
            this.pictureBoxCompleted1.Name = "pictureBoxCompleted1";
            this.pictureBoxCompleted1.Size = new System.Drawing.Size(24, 22);
            this.pictureBoxCompleted1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxCompleted1.TabIndex = 10;
            this.pictureBoxCompleted1.TabStop = false;
            // 
            // pictureBoxTipIcon1
            // 
            this.pictureBoxTipIcon1.Image = global::AlriTia.Properties.Resources.WelcomeTag;
            this.pictureBoxTipIcon1.Location = new System.Drawing.Point(6, 6);
            this.pictureBoxTipIcon1.Name = "pictureBoxTipIcon1";
            this.pictureBoxTipIcon1.Size = new System.Drawing.Size(40, 40);
            this.pictureBoxTipIcon1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBoxTipIcon1.TabIndex = 9;
            this.pictureBoxTipIcon1.TabStop = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkLabel1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLabel1.Location = new System.Drawing.Point(87, 5);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(290, 40);
            this.linkLabel1.TabIndex = 18;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "sentence 1 hello world";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label1_LinkClicked);
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AlriTia.Properties.Resources.GettingStartedIcon0;
            this.pictureBox2.Location = new System.Drawing.Point(15, 49);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(37, 35);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 7;
            this.pictureBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Segoe UI", 20.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.label1.Location = new System.Drawing.Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(224, 39);
            this.label1.TabIndex = 6;
            this.label1.Text = "Getting Started";
            this.label1.UseMnemonic = false;
            // 
            // labelGuide
            // 
            this.labelGuide.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelGuide.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelGuide.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelGuide.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.labelGuide.Location = new System.Drawing.Point(61, 49);
            this.labelGuide.Name = "labelGuide";
            this.labelGuide.Size = new System.Drawing.Size(330, 69);
            this.labelGuide.TabIndex = 4;
            this.labelGuide.Text = "QuameLia\r\nWelcome\r\nScreen";
            this.labelGuide.UseMnemonic = false;
            this.labelGuide.Click += new System.EventHandler(this.labelGuide_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::AlriTia.Properties.Resources.GettingStartedImage;
            this.pictureBox1.Location = new System.Drawing.Point(4, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 444);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // checkBoxGettingStarted
            // 
            this.checkBoxGettingStarted.AutoSize = true;
            this.checkBoxGettingStarted.Font = new System.Drawing.Font("Tahoma", 8F);
            this.checkBoxGettingStarted.Location = new System.Drawing.Point(15, 473);
            this.checkBoxGettingStarted.Name = "checkBoxGettingStarted";
            this.checkBoxGettingStarted.Size = new System.Drawing.Size(315, 17);
            this.checkBoxGettingStarted.TabIndex = 2;
            this.checkBoxGettingStarted.Text = "Show \'Getting Started\' ToolBar Button and ContextBar Panel";
            this.checkBoxGettingStarted.UseVisualStyleBackColor = true;
            this.checkBoxGettingStarted.CheckedChanged += new System.EventHandler(this.checkBoxGettingStarted_CheckedChanged);
            // 
            // WelcomeWindow
            // 
            this.AcceptButton = this.exCloseButton1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = null;
            this.ClientSize = new System.Drawing.Size(584, 530);
            this.Name = "WelcomeWindow";
            this.Text = "Getting Started";
            this.Title = "Getting Started";
            this.ContentPane.ResumeLayout(false);
            this.ContentPane.PerformLayout();
            this.windowButtonsPanel.ResumeLayout(false);
            this.backgroundPanel.ResumeLayout(false);
            this.backgroundPanel.PerformLayout();
            this.backgroundPanel2.ResumeLayout(false);
            this.backgroundPanel2.PerformLayout();
            this.backgroundPanel8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon6)).EndInit();
            this.backgroundPanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon5)).EndInit();
            this.backgroundPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon4)).EndInit();
            this.backgroundPanel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon3)).EndInit();
            this.backgroundPanel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon2)).EndInit();
            this.backgroundPanel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxCompleted1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxTipIcon1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel;
        private AlriTia.SimpleControls.BackgroundPanel windowButtonsPanel;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel2;
        private System.Windows.Forms.Label labelGuide;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxCompleted1;
        private System.Windows.Forms.PictureBox pictureBoxTipIcon1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private AlriTia.SimpleControls.Buttons.ExCloseButton exCloseButton1;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel3;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel4;
        private System.Windows.Forms.PictureBox pictureBoxCompleted2;
        private System.Windows.Forms.PictureBox pictureBoxTipIcon2;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel7;
        private System.Windows.Forms.PictureBox pictureBoxCompleted5;
        private System.Windows.Forms.PictureBox pictureBoxTipIcon5;
        private System.Windows.Forms.LinkLabel linkLabel5;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel6;
        private System.Windows.Forms.PictureBox pictureBoxCompleted4;
        private System.Windows.Forms.PictureBox pictureBoxTipIcon4;
        private System.Windows.Forms.LinkLabel linkLabel4;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel5;
        private System.Windows.Forms.PictureBox pictureBoxCompleted3;
        private System.Windows.Forms.PictureBox pictureBoxTipIcon3;
        private System.Windows.Forms.LinkLabel linkLabel3;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel8;
        private System.Windows.Forms.PictureBox pictureBoxCompleted6;
        private System.Windows.Forms.PictureBox pictureBoxTipIcon6;
        private System.Windows.Forms.LinkLabel linkLabel6;
        private System.Windows.Forms.CheckBox checkBoxGettingStarted;
    }
}
