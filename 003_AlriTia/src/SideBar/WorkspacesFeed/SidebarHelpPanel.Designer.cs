namespace AlriTia.SideBar.WorkspacesFeed
{
    partial class SidebarHelpPanel
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            UIInfrastructure.Strategies.BackgroundEmpty backgroundEmpty1 = new UIInfrastructure.Strategies.BackgroundEmpty();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panelHelpNavigate = new System.Windows.Forms.Panel();
            this.exImageButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
            this.exImageButton7 = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
            this.exImageButton6 = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
            this.exImageButton5 = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
            this.exImageButton3 = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
            this.exImageButton2 = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
            this.exTextButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.mainMenuButton = new AlriTia.SimpleControls.Buttons.ExSidebarMainMenu();
            this.pictureBoxDrillDown = new System.Windows.Forms.PictureBox();
            this.panelHelpContent = new System.Windows.Forms.Panel();
            this.exTextButtonAsk = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
            this.exTextBoxAsk = new AlriTia.SimpleControls.ExTextBox();
            this.stringsListBox1 = new AlriTia.Windows.Parts.StringsListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelDetails = new System.Windows.Forms.Label();
            this.labelTask6 = new System.Windows.Forms.LinkLabel();
            this.labelTask5 = new System.Windows.Forms.LinkLabel();
            this.labelTask4 = new System.Windows.Forms.LinkLabel();
            this.labelTask3 = new System.Windows.Forms.LinkLabel();
            this.labelTask2 = new System.Windows.Forms.LinkLabel();
            this.labelTask1 = new System.Windows.Forms.LinkLabel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.backgroundPanel.SuspendLayout();
            this.panelHelpNavigate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDrillDown)).BeginInit();
            this.panelHelpContent.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton7)).BeginInit();
            this.SuspendLayout();
            // 
            // backgroundPanel
            // 
            this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel.Controls.Add(this.labelTitle);
            this.backgroundPanel.Controls.Add(this.panelHelpNavigate);
            this.backgroundPanel.Controls.Add(this.exTextButton1);
            this.backgroundPanel.Controls.Add(this.mainMenuButton);
            this.backgroundPanel.Controls.Add(this.pictureBoxDrillDown);
            this.backgroundPanel.Controls.Add(this.panelHelpContent);
            this.backgroundPanel.Controls.Add(this.pictureBox1);
            this.backgroundPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel.Name = "backgroundPanel";
            this.backgroundPanel.Size = new System.Drawing.Size(270, 498);
            this.backgroundPanel.TabIndex = 5;
            this.backgroundPanel.Text = "backgroundPanel1";
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelTitle.Location = new System.Drawing.Point(8, 4);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(109, 25);
            this.labelTitle.TabIndex = 45;
            this.labelTitle.Text = "How to...";
            // 
            // panelHelpNavigate
            // 
            this.panelHelpNavigate.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHelpNavigate.Controls.Add(this.exImageButton1);
            this.panelHelpNavigate.Controls.Add(this.exImageButton7);
            this.panelHelpNavigate.Controls.Add(this.exImageButton6);
            this.panelHelpNavigate.Controls.Add(this.exImageButton5);
            this.panelHelpNavigate.Controls.Add(this.exImageButton3);
            this.panelHelpNavigate.Controls.Add(this.exImageButton2);
            this.panelHelpNavigate.Location = new System.Drawing.Point(0, 33);
            this.panelHelpNavigate.Name = "panelHelpNavigate";
            this.panelHelpNavigate.Size = new System.Drawing.Size(270, 44);
            this.panelHelpNavigate.TabIndex = 44;
            // 
            // exImageButton1
            // 
            this.exImageButton1.BackColor = System.Drawing.Color.Transparent;
            this.exImageButton1.BorderSize = 1;
            this.exImageButton1.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.exImageButton1.CornersRadious = 4;
            this.exImageButton1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exImageButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exImageButton1.ImageResName = "Guide_Q.png";
            this.exImageButton1.Location = new System.Drawing.Point(196, 6);
            this.exImageButton1.Name = "exImageButton1";
            this.exImageButton1.OutlineDownPenColor = System.Drawing.Color.Red;
            this.exImageButton1.OutlineNormalPenColor = System.Drawing.Color.Transparent;
            this.exImageButton1.OutlineOverPenColor = System.Drawing.Color.DodgerBlue;
            this.exImageButton1.ShowFocus = false;
            this.exImageButton1.Size = new System.Drawing.Size(32, 32);
            this.exImageButton1.TabIndex = 7;
            this.exImageButton1.Click += new System.EventHandler(this.exImageButton1_Click);
            // 
            // exImageButton7
            // 
            this.exImageButton7.BackColor = System.Drawing.Color.Transparent;
            this.exImageButton7.BorderSize = 1;
            this.exImageButton7.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.exImageButton7.CornersRadious = 4;
            this.exImageButton7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exImageButton7.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exImageButton7.ImageResName = "Guide_Web.png";
            this.exImageButton7.Location = new System.Drawing.Point(9, 6);
            this.exImageButton7.Name = "exImageButton7";
            this.exImageButton7.OutlineDownPenColor = System.Drawing.Color.Red;
            this.exImageButton7.OutlineNormalPenColor = System.Drawing.Color.Transparent;
            this.exImageButton7.OutlineOverPenColor = System.Drawing.Color.DodgerBlue;
            this.exImageButton7.ShowFocus = false;
            this.exImageButton7.Size = new System.Drawing.Size(32, 32);
            this.exImageButton7.TabIndex = 6;
            this.exImageButton7.Click += new System.EventHandler(this.exImageButton7_Click);
            // 
            // exImageButton6
            // 
            this.exImageButton6.BackColor = System.Drawing.Color.Transparent;
            this.exImageButton6.BorderSize = 1;
            this.exImageButton6.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.exImageButton6.CornersRadious = 4;
            this.exImageButton6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exImageButton6.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exImageButton6.ImageResName = "Guide_Outlook.png";
            this.exImageButton6.Location = new System.Drawing.Point(47, 6);
            this.exImageButton6.Name = "exImageButton6";
            this.exImageButton6.OutlineDownPenColor = System.Drawing.Color.Red;
            this.exImageButton6.OutlineNormalPenColor = System.Drawing.Color.Transparent;
            this.exImageButton6.OutlineOverPenColor = System.Drawing.Color.DodgerBlue;
            this.exImageButton6.ShowFocus = false;
            this.exImageButton6.Size = new System.Drawing.Size(32, 32);
            this.exImageButton6.TabIndex = 5;
            this.exImageButton6.Click += new System.EventHandler(this.exImageButton6_Click);
            // 
            // exImageButton5
            // 
            this.exImageButton5.BackColor = System.Drawing.Color.Transparent;
            this.exImageButton5.BorderSize = 1;
            this.exImageButton5.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.exImageButton5.CornersRadious = 4;
            this.exImageButton5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exImageButton5.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exImageButton5.ImageResName = "Guide_Shell.png";
            this.exImageButton5.Location = new System.Drawing.Point(158, 6);
            this.exImageButton5.Name = "exImageButton5";
            this.exImageButton5.OutlineDownPenColor = System.Drawing.Color.Red;
            this.exImageButton5.OutlineNormalPenColor = System.Drawing.Color.Transparent;
            this.exImageButton5.OutlineOverPenColor = System.Drawing.Color.DodgerBlue;
            this.exImageButton5.ShowFocus = false;
            this.exImageButton5.Size = new System.Drawing.Size(32, 32);
            this.exImageButton5.TabIndex = 4;
            this.exImageButton5.Click += new System.EventHandler(this.exImageButton5_Click);
            // 
            // exImageButton3
            // 
            this.exImageButton3.BackColor = System.Drawing.Color.Transparent;
            this.exImageButton3.BorderSize = 1;
            this.exImageButton3.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.exImageButton3.CornersRadious = 4;
            this.exImageButton3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exImageButton3.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exImageButton3.ImageResName = "Guide_Document.png";
            this.exImageButton3.Location = new System.Drawing.Point(122, 6);
            this.exImageButton3.Name = "exImageButton3";
            this.exImageButton3.OutlineDownPenColor = System.Drawing.Color.Red;
            this.exImageButton3.OutlineNormalPenColor = System.Drawing.Color.Transparent;
            this.exImageButton3.OutlineOverPenColor = System.Drawing.Color.DodgerBlue;
            this.exImageButton3.ShowFocus = false;
            this.exImageButton3.Size = new System.Drawing.Size(32, 32);
            this.exImageButton3.TabIndex = 2;
            this.exImageButton3.Click += new System.EventHandler(this.exImageButton3_Click);
            // 
            // exImageButton2
            // 
            this.exImageButton2.BackColor = System.Drawing.Color.Transparent;
            this.exImageButton2.BorderSize = 1;
            this.exImageButton2.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.exImageButton2.CornersRadious = 4;
            this.exImageButton2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exImageButton2.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exImageButton2.ImageResName = "Guide_Meeting.png";
            this.exImageButton2.Location = new System.Drawing.Point(85, 6);
            this.exImageButton2.Name = "exImageButton2";
            this.exImageButton2.OutlineDownPenColor = System.Drawing.Color.Red;
            this.exImageButton2.OutlineNormalPenColor = System.Drawing.Color.Transparent;
            this.exImageButton2.OutlineOverPenColor = System.Drawing.Color.DodgerBlue;
            this.exImageButton2.ShowFocus = false;
            this.exImageButton2.Size = new System.Drawing.Size(32, 32);
            this.exImageButton2.TabIndex = 1;
            this.exImageButton2.Click += new System.EventHandler(this.exImageButton2_Click);
            // 
            // exTextButton1
            // 
            this.exTextButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.exTextButton1.BackColor = System.Drawing.Color.Transparent;
            this.exTextButton1.Caption = "Click here to start using LiveDox!";
            this.exTextButton1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exTextButton1.Icon = global::AlriTia.Properties.Resources.StartUsingArrow;
            this.exTextButton1.Location = new System.Drawing.Point(17, 456);
            this.exTextButton1.Name = "exTextButton1";
            this.exTextButton1.ShowFocus = false;
            this.exTextButton1.Size = new System.Drawing.Size(242, 24);
            this.exTextButton1.TabIndex = 41;
            this.exTextButton1.TextColorDown = System.Drawing.Color.FromArgb(56, 56, 56);
            this.exTextButton1.TextColorNormal = System.Drawing.Color.FromArgb(21, 66, 139);
            this.exTextButton1.TextColorOver = System.Drawing.Color.FromArgb(56, 56, 56);
            this.exTextButton1.Click += new System.EventHandler(this.exButton_ToContextBar);
            // 
            // mainMenuButton
            // 
            this.mainMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mainMenuButton.BackColor = System.Drawing.Color.Transparent;
            this.mainMenuButton.Location = new System.Drawing.Point(251, 2);
            this.mainMenuButton.Name = "mainMenuButton";
            this.mainMenuButton.ShowFocus = false;
            this.mainMenuButton.Size = new System.Drawing.Size(16, 15);
            this.mainMenuButton.TabIndex = 43;
            this.mainMenuButton.TabStop = false;
            this.mainMenuButton.Click += new System.EventHandler(this.mainMenuButton_Click);
            // 
            // pictureBoxDrillDown
            // 
            this.pictureBoxDrillDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxDrillDown.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxDrillDown.Image = global::AlriTia.Properties.Resources.actions_menu_drilldown;
            this.pictureBoxDrillDown.Location = new System.Drawing.Point(232, 1);
            this.pictureBoxDrillDown.Name = "pictureBoxDrillDown";
            this.pictureBoxDrillDown.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxDrillDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxDrillDown.TabIndex = 40;
            this.pictureBoxDrillDown.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBoxDrillDown, "Click to switch to the Context Bar");
            this.pictureBoxDrillDown.Click += new System.EventHandler(this.exButton_ToContextBar);
            // 
            // panelHelpContent
            // 
            this.panelHelpContent.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelHelpContent.AutoScroll = true;
            this.panelHelpContent.Controls.Add(this.exTextButtonAsk);
            this.panelHelpContent.Controls.Add(this.exTextBoxAsk);
            this.panelHelpContent.Controls.Add(this.stringsListBox1);
            this.panelHelpContent.Controls.Add(this.panel2);
            this.panelHelpContent.Controls.Add(this.labelTask6);
            this.panelHelpContent.Controls.Add(this.labelTask5);
            this.panelHelpContent.Controls.Add(this.labelTask4);
            this.panelHelpContent.Controls.Add(this.labelTask3);
            this.panelHelpContent.Controls.Add(this.labelTask2);
            this.panelHelpContent.Controls.Add(this.labelTask1);
            this.panelHelpContent.Location = new System.Drawing.Point(0, 79);
            this.panelHelpContent.Name = "panelHelpContent";
            this.panelHelpContent.Size = new System.Drawing.Size(270, 361);
            this.panelHelpContent.TabIndex = 35;
            // 
            // exTextButtonAsk
            // 
            this.exTextButtonAsk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exTextButtonAsk.BackColor = System.Drawing.Color.Transparent;
            this.exTextButtonAsk.Caption = "Submit";
            this.exTextButtonAsk.DialogResult = System.Windows.Forms.DialogResult.None;
            this.exTextButtonAsk.Icon = null;
            this.exTextButtonAsk.Location = new System.Drawing.Point(211, 0);
            this.exTextButtonAsk.Name = "exTextButtonAsk";
            this.exTextButtonAsk.ShowFocus = false;
            this.exTextButtonAsk.Size = new System.Drawing.Size(55, 19);
            this.exTextButtonAsk.TabIndex = 26;
            this.exTextButtonAsk.TextColorDown = System.Drawing.Color.FromArgb(56, 56, 56);
            this.exTextButtonAsk.TextColorNormal = System.Drawing.Color.FromArgb(21, 66, 139);
            this.exTextButtonAsk.TextColorOver = System.Drawing.Color.FromArgb(56, 56, 56);
            this.exTextButtonAsk.Visible = false;
            this.exTextButtonAsk.Click += new System.EventHandler(this.exTextButtonAsk_Click);
            // 
            // exTextBoxAsk
            // 
            this.exTextBoxAsk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.exTextBoxAsk.AutoStandBy = true;
            this.exTextBoxAsk.BackColor = System.Drawing.Color.Transparent;
            this.exTextBoxAsk.Location = new System.Drawing.Point(1, 0);
            this.exTextBoxAsk.MinimumSize = new System.Drawing.Size(20, 20);
            this.exTextBoxAsk.Multiline = false;
            this.exTextBoxAsk.Name = "exTextBoxAsk";
            this.exTextBoxAsk.ReadOnly = false;
            this.exTextBoxAsk.SelectedText = "";
            this.exTextBoxAsk.SelectionLength = 0;
            this.exTextBoxAsk.SelectionStart = 0;
            this.exTextBoxAsk.Size = new System.Drawing.Size(205, 20);
            this.exTextBoxAsk.StandByText = "Ask your own question";
            this.exTextBoxAsk.TabIndex = 25;
            this.exTextBoxAsk.Visible = false;
            this.exTextBoxAsk.TextChangedEvent += new System.EventHandler(this.exTextBoxAsk_TextChangedEvent);
            // 
            // stringsListBox1
            // 
            this.stringsListBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            backgroundEmpty1.Enabled = true;
            backgroundEmpty1.HoldDispose = false;
            this.stringsListBox1.Background = backgroundEmpty1;
            this.stringsListBox1.Location = new System.Drawing.Point(0, 0);
            this.stringsListBox1.MultiSelect = false;
            this.stringsListBox1.Name = "stringsListBox1";
            this.stringsListBox1.RegisterControl = false;
            this.stringsListBox1.SelectedIndex = -1;
            this.stringsListBox1.ShowFilter = false;
            this.stringsListBox1.Size = new System.Drawing.Size(270, 104);
            this.stringsListBox1.TabIndex = 24;
            this.stringsListBox1.TopIndex = 0;
            this.stringsListBox1.SelectedIndexChanged += new System.EventHandler(this.stringsListBox1_SelectedIndexChanged);
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.AutoScroll = true;
            this.panel2.AutoScrollMinSize = new System.Drawing.Size(0, 255);
            this.panel2.Controls.Add(this.pictureBox);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Location = new System.Drawing.Point(1, 105);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(269, 255);
            this.panel2.TabIndex = 23;
            // 
            // pictureBox
            // 
            this.pictureBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBox.Location = new System.Drawing.Point(0, 0);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(269, 190);
            this.pictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox.TabIndex = 20;
            this.pictureBox.TabStop = false;
            this.pictureBox.MouseLeave += new System.EventHandler(this.pictureBox_MouseLeave);
            this.pictureBox.MouseEnter += new System.EventHandler(this.pictureBox_MouseEnter);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.labelDetails);
            this.panel1.Location = new System.Drawing.Point(0, 191);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(230, 63);
            this.panel1.TabIndex = 22;
            // 
            // labelDetails
            // 
            this.labelDetails.AutoSize = true;
            this.labelDetails.Location = new System.Drawing.Point(3, 5);
            this.labelDetails.Name = "labelDetails";
            this.labelDetails.Size = new System.Drawing.Size(0, 13);
            this.labelDetails.TabIndex = 21;
            // 
            // labelTask6
            // 
            this.labelTask6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTask6.AutoEllipsis = true;
            this.labelTask6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelTask6.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelTask6.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelTask6.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.labelTask6.Location = new System.Drawing.Point(14, 78);
            this.labelTask6.Name = "labelTask6";
            this.labelTask6.Size = new System.Drawing.Size(286, 14);
            this.labelTask6.TabIndex = 19;
            this.labelTask6.TabStop = true;
            this.labelTask6.Text = "label1";
            this.labelTask6.Visible = false;
            this.labelTask6.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelTask2_LinkClicked);
            // 
            // labelTask5
            // 
            this.labelTask5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTask5.AutoEllipsis = true;
            this.labelTask5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelTask5.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelTask5.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelTask5.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.labelTask5.Location = new System.Drawing.Point(14, 63);
            this.labelTask5.Name = "labelTask5";
            this.labelTask5.Size = new System.Drawing.Size(286, 14);
            this.labelTask5.TabIndex = 18;
            this.labelTask5.TabStop = true;
            this.labelTask5.Text = "label1";
            this.labelTask5.Visible = false;
            this.labelTask5.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelTask2_LinkClicked);
            // 
            // labelTask4
            // 
            this.labelTask4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTask4.AutoEllipsis = true;
            this.labelTask4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelTask4.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelTask4.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelTask4.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.labelTask4.Location = new System.Drawing.Point(14, 49);
            this.labelTask4.Name = "labelTask4";
            this.labelTask4.Size = new System.Drawing.Size(286, 14);
            this.labelTask4.TabIndex = 17;
            this.labelTask4.TabStop = true;
            this.labelTask4.Text = "label1";
            this.labelTask4.Visible = false;
            this.labelTask4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelTask2_LinkClicked);
            // 
            // labelTask3
            // 
            this.labelTask3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTask3.AutoEllipsis = true;
            this.labelTask3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelTask3.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelTask3.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelTask3.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.labelTask3.Location = new System.Drawing.Point(14, 34);
            this.labelTask3.Name = "labelTask3";
            this.labelTask3.Size = new System.Drawing.Size(286, 14);
            this.labelTask3.TabIndex = 16;
            this.labelTask3.TabStop = true;
            this.labelTask3.Text = "label1";
            this.labelTask3.Visible = false;
            this.labelTask3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelTask2_LinkClicked);
            // 
            // labelTask2
            // 
            this.labelTask2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTask2.AutoEllipsis = true;
            this.labelTask2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelTask2.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelTask2.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelTask2.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.labelTask2.Location = new System.Drawing.Point(14, 19);
            this.labelTask2.Name = "labelTask2";
            this.labelTask2.Size = new System.Drawing.Size(286, 14);
            this.labelTask2.TabIndex = 15;
            this.labelTask2.TabStop = true;
            this.labelTask2.Text = "label1";
            this.labelTask2.Visible = false;
            this.labelTask2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelTask2_LinkClicked);
            // 
            // labelTask1
            // 
            this.labelTask1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTask1.AutoEllipsis = true;
            this.labelTask1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.labelTask1.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            this.labelTask1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.labelTask1.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.labelTask1.Location = new System.Drawing.Point(14, 4);
            this.labelTask1.Name = "labelTask1";
            this.labelTask1.Size = new System.Drawing.Size(286, 14);
            this.labelTask1.TabIndex = 14;
            this.labelTask1.TabStop = true;
            this.labelTask1.Text = "label1";
            this.labelTask1.Visible = false;
            this.labelTask1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.labelTask2_LinkClicked);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBox1.Image = global::AlriTia.Properties.Resources.logo_horizontal;
            this.pictureBox1.Location = new System.Drawing.Point(1, -3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(155, 46);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // SidebarHelpPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel);
            this.Name = "SidebarHelpPanel";
            this.Size = new System.Drawing.Size(270, 498);
            this.Load += new System.EventHandler(this.SidebarHelpPanel_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exImageButton7)).EndInit();
            this.backgroundPanel.ResumeLayout(false);
            this.backgroundPanel.PerformLayout();
            this.panelHelpNavigate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDrillDown)).EndInit();
            this.panelHelpContent.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panelHelpContent;
        private System.Windows.Forms.PictureBox pictureBoxDrillDown;
        private System.Windows.Forms.ToolTip toolTip1;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton exTextButton1;
        private AlriTia.SimpleControls.Buttons.ExSidebarMainMenu mainMenuButton;
        private System.Windows.Forms.Panel panelHelpNavigate;
        private System.Windows.Forms.PictureBox pictureBox;
        private System.Windows.Forms.LinkLabel labelTask6;
        private System.Windows.Forms.LinkLabel labelTask5;
        private System.Windows.Forms.LinkLabel labelTask4;
        private System.Windows.Forms.LinkLabel labelTask3;
        private System.Windows.Forms.LinkLabel labelTask2;
        private System.Windows.Forms.LinkLabel labelTask1;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exImageButton5;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exImageButton3;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exImageButton2;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exImageButton6;
        private System.Windows.Forms.Label labelDetails;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exImageButton7;
        private System.Windows.Forms.Label labelTitle;
        private AlriTia.Windows.Parts.StringsListBox stringsListBox1;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton exImageButton1;
        private AlriTia.SimpleControls.ExTextBox exTextBoxAsk;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton exTextButtonAsk;
    }
}
