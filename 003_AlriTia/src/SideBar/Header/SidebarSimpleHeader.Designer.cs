using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Diagnostic;

namespace AlriTia.SideBar.Header
{
    [System.ComponentModel.ToolboxItem(false)]
    [AlriTia.Auxilliary.UsingUIFacade(true)]
    [AlriTia.Auxilliary.UIFacadeAssigned(true)]
    public class SidebarSimpleHeader : System.Windows.Forms.UserControl, IUseUIFacade
    {
        private const bool SideBarDebugging = false;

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
            if (disposing && components != null)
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
            this.components        = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SidebarSimpleHeader));
            this.toolTip1          = new System.Windows.Forms.ToolTip(this.components);
            this.linkLike          = new System.Windows.Forms.LinkLabel();
            this.exLike            = new AlriTia.SimpleControls.Buttons.ExStar();
            this.exHelp            = new AlriTia.SimpleControls.Buttons.ExHelp();
            this.exDualModePrivate = new AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton();
            this.exDualModeProtected        = new AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton();
            this.exResetDocument            = new AlriTia.SimpleControls.Buttons.ExResetDocument();
            this.mainMenuButton             = new AlriTia.SimpleControls.Buttons.ExSidebarMainMenu();
            this.tagsToolStrip1             = new AlriTia.Controls.Complex.Tags.TagsToolStrip();
            this.exDualModeFinal            = new AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton();
            this.backgroundPanel1           = new AlriTia.SimpleControls.BackgroundPanel();
            this.linkLabelMakeOrOpenWorkspace = new System.Windows.Forms.LinkLabel();
            this.flowLayoutPanel1   = new System.Windows.Forms.FlowLayoutPanel();
            this.linkLabelEditWorkspaces = new System.Windows.Forms.LinkLabel();
            this.shareLineLabel     = new System.Windows.Forms.Label();
            this.linkFirstLine      = new System.Windows.Forms.LinkLabel();
            this.pictureBoxIcon     = new AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton();
            this.linkTitle          = new System.Windows.Forms.LinkLabel();
            this.labelFollowers     = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModePrivate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModeFinal)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModeProtected)).BeginInit();
            this.backgroundPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // linkLike
            // 
            this.linkLike.AutoEllipsis = true;
            this.linkLike.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.linkLike.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLike.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLike.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkLike.Location = new System.Drawing.Point(28, 85);
            this.linkLike.Name = "linkLike";
            this.linkLike.Size = new System.Drawing.Size(42, 14);
            this.linkLike.TabStop = true;
            this.linkLike.Text = "Like";
            this.toolTip1.SetToolTip(this.linkLike, "Click to Like");
            this.linkLike.UseCompatibleTextRendering = true;
            this.linkLike.UseMnemonic = false;
            // 
            // exLike
            // 
            this.exLike.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.exLike.BackColor = System.Drawing.Color.Transparent;
            this.exLike.Location = new System.Drawing.Point(6, 84);
            this.exLike.Name = "exLike";
            this.exLike.ShowFocus = false;
            this.exLike.Size = new System.Drawing.Size(16, 16);
            this.exLike.TabStop = false;
            this.toolTip1.SetToolTip(this.exLike, "Click to Like");
            // 
            // exHelp
            // 
            this.exHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exHelp.BackColor = System.Drawing.Color.Transparent;
            this.exHelp.Location = new System.Drawing.Point(244, 2);
            this.exHelp.MaximumSize = new System.Drawing.Size(16, 16);
            this.exHelp.MinimumSize = new System.Drawing.Size(16, 16);
            this.exHelp.Name = "exHelp";
            this.exHelp.ShowFocus = false;
            this.exHelp.Size = new System.Drawing.Size(16, 16);
            this.exHelp.TabStop = false;
            this.toolTip1.SetToolTip(this.exHelp, "Help");
            this.exHelp.Visible = false;
            this.exHelp.Click += new System.EventHandler(this.exHelp_Click);
            //
            // exDualModePrivate
            // 
            this.exDualModePrivate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exDualModePrivate.BackColor = System.Drawing.Color.Transparent;
            this.exDualModePrivate.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.exDualModePrivate.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exDualModePrivate.ImageDisabled1ResName = null;
            this.exDualModePrivate.ImageDisabled2ResName = null;
            this.exDualModePrivate.ImageDown1ResName = "ConfidentialFalse.png";
            this.exDualModePrivate.ImageDown2ResName = "ConfidentialTrue.png";
            this.exDualModePrivate.ImageNormal1ResName = "ConfidentialTrue.png";
            this.exDualModePrivate.ImageNormal2ResName = "ConfidentialFalse.png";
            this.exDualModePrivate.ImageOver1ResName = "ConfidentialHover.png";
            this.exDualModePrivate.ImageOver2ResName = "ConfidentialHover.png";
            this.exDualModePrivate.Location = new System.Drawing.Point(99, 3);
            this.exDualModePrivate.Lock = false;
            this.exDualModePrivate.Name = "exDualModePrivate";
            this.exDualModePrivate.ShowFocus = false;
            this.exDualModePrivate.Size = new System.Drawing.Size(18, 18);
            this.exDualModePrivate.TabStop = false;
            this.exDualModePrivate.AutoChangeMode = true;
            this.toolTip1.SetToolTip(this.exDualModePrivate, "Set as private or public");
            this.exDualModePrivate.Click += new System.EventHandler(this.ToggleElementPrivateProperty);
            // 
            // exResetDocument
            // 
            this.exResetDocument.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exResetDocument.BackColor = System.Drawing.Color.Transparent;
            this.exResetDocument.Location = new System.Drawing.Point(77, 1);
            this.exResetDocument.MaximumSize = new System.Drawing.Size(18, 18);
            this.exResetDocument.MinimumSize = new System.Drawing.Size(18, 18);
            this.exResetDocument.Name = "exResetDocument";
            this.exResetDocument.ShowFocus = false;
            this.exResetDocument.Size = new System.Drawing.Size(18, 18);
            this.exResetDocument.TabStop = false;
            this.toolTip1.SetToolTip(this.exResetDocument, "Reset Document.");
            this.exResetDocument.MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnResetDocument);
            // 
            // mainMenuButton
            // 
            this.mainMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mainMenuButton.BackColor = System.Drawing.Color.Transparent;
            this.mainMenuButton.Location = new System.Drawing.Point(262, 2);
            this.mainMenuButton.Name = "mainMenuButton";
            this.mainMenuButton.ShowFocus = false;
            this.mainMenuButton.Size = new System.Drawing.Size(16, 15);
            this.mainMenuButton.TabStop = false;
            this.toolTip1.SetToolTip(this.mainMenuButton, "Main Menu");
            this.mainMenuButton.Click += new System.EventHandler(this.mainMenuButton_Click);
            // 
            // tagsToolStrip1
            // 
            this.tagsToolStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top 
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tagsToolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.tagsToolStrip1.EmptyGroupLinkAction = null;
            this.tagsToolStrip1.EmptyTagCaption = "Click To Add To Workspace";
            this.tagsToolStrip1.EmptyTagLinkAction = null;
            this.tagsToolStrip1.FirstLineVisible = true;
            this.tagsToolStrip1.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.tagsToolStrip1.Location = new System.Drawing.Point(2, 59);
            this.tagsToolStrip1.Name = "tagsToolStrip1";
            this.tagsToolStrip1.Size = new System.Drawing.Size(218, 24);
            this.tagsToolStrip1.TabStop = false;
            this.toolTip1.SetToolTip(this.tagsToolStrip1, "Workspaces");
            // 
            // exDualModeFinal
            // 
            this.exDualModeFinal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exDualModeFinal.BackColor = System.Drawing.Color.Transparent;
            this.exDualModeFinal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.exDualModeFinal.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exDualModeFinal.ImageDisabled1ResName = null;
            this.exDualModeFinal.ImageDisabled2ResName = null;
            this.exDualModeFinal.ImageDown1ResName = "DocumentPublishedDown.png";
            this.exDualModeFinal.ImageDown2ResName = "DocumentPublishedDown.png";
            this.exDualModeFinal.ImageNormal1ResName = "DocumentPublished_True.png";
            this.exDualModeFinal.ImageNormal2ResName = "DocumentPublished_False.png";
            this.exDualModeFinal.ImageOver1ResName = "DocumentPublishedHover.png";
            this.exDualModeFinal.ImageOver2ResName = "DocumentPublishedHover.png";
            this.exDualModeFinal.Location = new System.Drawing.Point(198, 84);
            this.exDualModeFinal.Lock = false;
            this.exDualModeFinal.Name = "exDualModeFinal";
            this.exDualModeFinal.ShowFocus = false;
            this.exDualModeFinal.Size = new System.Drawing.Size(18, 18);
            this.exDualModeFinal.TabStop = false;
            this.exDualModeFinal.AutoChangeMode = false;
            this.exDualModeFinal.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnClickMakeFinal);
            this.toolTip1.SetToolTip(this.exDualModeFinal, "Click to mark as final version.");
            //
            // exDualModeProtected
            //
            this.exDualModeProtected.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exDualModeProtected.BackColor = System.Drawing.Color.Transparent;
            this.exDualModeProtected.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.exDualModeProtected.Cursor = System.Windows.Forms.Cursors.Hand;
            this.exDualModeProtected.ImageDisabled1ResName = null;
            this.exDualModeProtected.ImageDisabled2ResName = null;
            this.exDualModeProtected.ImageDown2ResName = "protected_false.png";
            this.exDualModeProtected.ImageDown1ResName = "protected_true.png";
            this.exDualModeProtected.ImageNormal2ResName = "protected_false.png";
            this.exDualModeProtected.ImageNormal1ResName = "protected_true.png";
            this.exDualModeProtected.ImageOver2ResName = "protected_hover.png";
            this.exDualModeProtected.ImageOver1ResName = "protected_hover.png";
            this.exDualModeProtected.Location = new System.Drawing.Point(198, 84);
            this.exDualModeProtected.Lock = false;
            this.exDualModeProtected.Name = "exDualModeFinal";
            this.exDualModeProtected.ShowFocus = false;
            this.exDualModeProtected.Size = new System.Drawing.Size(18, 18);
            this.exDualModeProtected.TabStop = false;
            this.exDualModeProtected.AutoChangeMode = false;
            this.exDualModeProtected.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnClickProtect);
            this.toolTip1.SetToolTip(this.exDualModeFinal, "Click to set protection mode.");
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.linkLabelMakeOrOpenWorkspace);
            this.backgroundPanel1.Controls.Add(this.exHelp);
            this.backgroundPanel1.Controls.Add(this.flowLayoutPanel1);
            this.backgroundPanel1.Controls.Add(this.linkLabelEditWorkspaces);
            this.backgroundPanel1.Controls.Add(this.shareLineLabel);
            this.backgroundPanel1.Controls.Add(this.linkFirstLine);
            this.backgroundPanel1.Controls.Add(this.mainMenuButton);
            this.backgroundPanel1.Controls.Add(this.pictureBoxIcon);
            this.backgroundPanel1.Controls.Add(this.linkTitle);
            this.backgroundPanel1.Controls.Add(this.tagsToolStrip1);
            this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Size = new System.Drawing.Size(281, 104);
            this.backgroundPanel1.TabIndex = 26;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // linkLabelMakeOrOpenWorkspace
            // 
            this.linkLabelMakeOrOpenWorkspace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelMakeOrOpenWorkspace.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelMakeOrOpenWorkspace.Font = new System.Drawing.Font("Tahoma", 7F);
            this.linkLabelMakeOrOpenWorkspace.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelMakeOrOpenWorkspace.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkLabelMakeOrOpenWorkspace.Location = new System.Drawing.Point(26, 21);
            this.linkLabelMakeOrOpenWorkspace.Name = "linkLabelMakeOrOpenWorkspace";
            this.linkLabelMakeOrOpenWorkspace.Size = new System.Drawing.Size(238, 12);
            this.linkLabelMakeOrOpenWorkspace.TabIndex = 37;
            this.linkLabelMakeOrOpenWorkspace.TabStop = true;
            this.linkLabelMakeOrOpenWorkspace.Text = "Make the conversation a topic";
            this.linkLabelMakeOrOpenWorkspace.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelMakeOrOpenWorkspace_LinkClicked);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            this.flowLayoutPanel1.Controls.Add(this.exDualModePrivate);
            this.flowLayoutPanel1.Controls.Add(this.exResetDocument);
            this.flowLayoutPanel1.Controls.Add(this.exDualModeFinal);
            this.flowLayoutPanel1.Controls.Add(this.exDualModeProtected);
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(161, 81);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(120, 23);
            this.flowLayoutPanel1.TabIndex = 38;
            // 
            // linkLabelEditWorkspaces
            // 
            this.linkLabelEditWorkspaces.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelEditWorkspaces.AutoEllipsis = true;
            this.linkLabelEditWorkspaces.Font = new System.Drawing.Font("Tahoma", 7F);
            this.linkLabelEditWorkspaces.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelEditWorkspaces.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(25)))), ((int)(((byte)(93)))), ((int)(((byte)(186)))));
            this.linkLabelEditWorkspaces.Location = new System.Drawing.Point(236, 64);
            this.linkLabelEditWorkspaces.Name = "linkLabelEditWorkspaces";
            this.linkLabelEditWorkspaces.Size = new System.Drawing.Size(41, 14);
            this.linkLabelEditWorkspaces.TabIndex = 30;
            this.linkLabelEditWorkspaces.TabStop = true;
            this.linkLabelEditWorkspaces.Text = "Choose";
            this.linkLabelEditWorkspaces.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.linkLabelEditWorkspaces.UseCompatibleTextRendering = true;
            this.linkLabelEditWorkspaces.UseMnemonic = false;
            this.linkLabelEditWorkspaces.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEditWorkspaces_LinkClicked);
            // 
            // shareLineLabel
            // 
            this.shareLineLabel.AutoSize = true;
            this.shareLineLabel.BackColor = System.Drawing.Color.Transparent;
            this.shareLineLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.shareLineLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.shareLineLabel.Location = new System.Drawing.Point(4, 62);
            this.shareLineLabel.Name = "shareLineLabel";
            this.shareLineLabel.Size = new System.Drawing.Size(82, 13);
            this.shareLineLabel.TabIndex = 22;
            this.shareLineLabel.Text = "In Workspaces:";
            this.shareLineLabel.Visible = false;
            // 
            // linkFirstLine
            // 
            this.linkFirstLine.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkFirstLine.AutoEllipsis = true;
            this.linkFirstLine.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkFirstLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkFirstLine.LinkArea =  new System.Windows.Forms.LinkArea(0, 0);
            this.linkFirstLine.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkFirstLine.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkFirstLine.Location = new System.Drawing.Point(4, 34);
            this.linkFirstLine.Name = "linkFirstLine";
            this.linkFirstLine.Size = new System.Drawing.Size(266, 30);
            this.linkFirstLine.TabIndex = 27;
            this.linkFirstLine.Text = "label2";
            this.linkFirstLine.UseCompatibleTextRendering = true;
            this.linkFirstLine.UseMnemonic = false;
            this.linkFirstLine.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkFirstLine_LinkClicked);
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxIcon.BorderSize = 0;
            this.pictureBoxIcon.ContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.pictureBoxIcon.CornersRadious = 4;
            this.pictureBoxIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxIcon.DialogResult = System.Windows.Forms.DialogResult.None;
            this.pictureBoxIcon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxIcon.Image")));
            this.pictureBoxIcon.ImageDownResName = null;
            this.pictureBoxIcon.ImageOverResName = null;
            this.pictureBoxIcon.ImageResName = "BlueBall.png";
            this.pictureBoxIcon.Location = new System.Drawing.Point(5, 4);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.OutlineDownPenColor = System.Drawing.Color.Black;
            this.pictureBoxIcon.OutlineNormalPenColor = System.Drawing.Color.Black;
            this.pictureBoxIcon.OutlineOverPenColor = System.Drawing.Color.Black;
            this.pictureBoxIcon.ShowFocus = false;
            this.pictureBoxIcon.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxIcon.TabIndex = 24;
            this.pictureBoxIcon.TabStop = false;
            // 
            // linkTitle
            // 
            this.linkTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.linkTitle.AutoEllipsis = true;
            this.linkTitle.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.linkTitle.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkTitle.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.linkTitle.Location = new System.Drawing.Point(26, 4);
            this.linkTitle.Name = "linkTitle";
            this.linkTitle.Size = new System.Drawing.Size(213, 14);
            this.linkTitle.TabIndex = 23;
            this.linkTitle.TabStop = true;
            this.linkTitle.Text = "linkLabel1";
            this.linkTitle.UseCompatibleTextRendering = true;
            this.linkTitle.UseMnemonic = false;
            this.linkTitle.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkTitle_LinkClicked);
            // 
            // labelFollowers
            // 
            this.labelFollowers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelFollowers.AutoEllipsis = true;
            this.labelFollowers.Font = new System.Drawing.Font("Tahoma", 7F);
            this.labelFollowers.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelFollowers.Location = new System.Drawing.Point(94, 88);
            this.labelFollowers.Name = "labelFollowers";
            this.labelFollowers.Size = new System.Drawing.Size(80, 12);
            this.labelFollowers.TabIndex = 21;
            this.labelFollowers.TabStop = true;
            this.labelFollowers.Text = "0 People like this";
            this.labelFollowers.UseCompatibleTextRendering = true;
            this.labelFollowers.UseMnemonic = false;
            // 
            // SidebarSimpleHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel1);
            this.Name = "SidebarSimpleHeader";
            this.Size = new System.Drawing.Size(281, 104);
            this.Load += new System.EventHandler(this.SidebarSimpleHeader_Load);
            ((System.ComponentModel.ISupportInitialize)(this.exDualModePrivate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModeFinal)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.exDualModeProtected)).EndInit();
            this.backgroundPanel1.ResumeLayout(false);
            this.backgroundPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label labelFollowers;
        private AlriTia.Controls.Complex.Tags.TagsToolStrip tagsToolStrip1;
        private AlriTia.SimpleControls.Buttons.ExStar exLike;
        private System.Windows.Forms.Label shareLineLabel;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExImageButton pictureBoxIcon;
        private System.Windows.Forms.LinkLabel linkTitle;
        private AlriTia.SimpleControls.Buttons.ExSidebarMainMenu mainMenuButton;
        private System.Windows.Forms.ToolTip toolTip1;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
        private System.Windows.Forms.LinkLabel linkFirstLine;
        private System.Windows.Forms.LinkLabel linkLike;
        private System.Windows.Forms.LinkLabel linkLabelEditWorkspaces;
        private AlriTia.SimpleControls.Buttons.ExResetDocument exResetDocument;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton exDualModePrivate;
        private AlriTia.SimpleControls.Buttons.ExHelp exHelp;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton exDualModeFinal;
        private AlriTia.SimpleControls.Buttons.Abstracts.ExDualModeButton exDualModeProtected;
        private System.Windows.Forms.LinkLabel linkLabelMakeOrOpenWorkspace;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;

        readonly bool _supportsPublish = QuariVia.Assistants.Configuration.Instance.SupportPublish;
        private static bool ProtectionModeEnabled = QuariVia.Assistants.Configuration.Instance.EnableProtect;                                                             

        Talnenor.Server.Client.TagCollaborationWatcher.ChangedEventHandler _headerWorkspaceChangedEventHandler =
            OnHeaderWorkspaceChanged;

        private bool _headerWorkspaceAssignedToEvent = false; // Keep track if it is already assigned
        private long _headerWorkspaceIdAssigned = 0; // Shadow workspace ID last assigned to the header; 0 when none.

        static private void OnHeaderWorkspaceChanged(object sender, Talnenor.Server.Client.TagCollaborationWatcher.ChangedEventArgs e)
        {
            QuariVia.Assistants.Exchange.Instance.Status.Synchronize(e.ID);
        }

        // async loads
        private System.Threading.Thread fieldAsyncLoadThread;
        private volatile int threadNumber = 0;

        public SidebarSimpleHeader()
        {
            this.InitializeComponent();
            this.backgroundPanel1.Background = UIInfrastructure.Strategies.FactoryBackgrounds.StrechedImage(AlriTia.Extra.More.GetImage("HeaderBackgroundTitle.png"));

            this.firstLineFont = AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFontCopy;
            this.firstLineFontBold = AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFontBoldCopy;

            if (!ProtectionModeEnabled)
            {
                this.exDualModeProtected.Visible = false;
            }
        }
                
        Font firstLineFont;
        Font firstLineFontBold;
        readonly System.Windows.Forms.LinkArea LinkAreaEmpty = new System.Windows.Forms.LinkArea(0, 0);

        /// <summary>
        /// Does a network call
        /// </summary>
        string GetHeaderFirstLine()
        {
            return this.DataProvider.HeaderExt.FirstLine;
        }

        /// <summary>
        /// It gets the data provider
        /// </summary>
        public AlriTia.Proxies.IQuameLiaCoreDataProvider DataProvider
        {
            get;
            private set;
        }

        /// <summary>
        /// Load the data provider
        /// </summary>
        /// <param name="dataProvider"></param>
        public void LoadDataProvider(AlriTia.Proxies.IQuameLiaCoreDataProvider dataProvider)
        {
            var oldDataProvider = this.DataProvider;
            
            this.DataProvider = dataProvider;

            if (this.Disposing || this.IsDisposed) return;

            // Cancel any async operation to load the first line
            if (fieldAsyncLoadThread != null)
            {
                this.threadNumber++;
            }

            QuariVia.Data.BaseContentClass currentElement = dataProvider.CurrentElement;

            if (currentElement != null)
            {
                System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 1-1 : header not null");

                // A different element than before clears the workspace assignment.
                if (_headerWorkspaceAssignedToEvent)
                {
                    if (
                        oldDataProvider == null ||
                        oldDataProvider.ElementIsNull ||
                        oldDataProvider.CurrentElement.ID != currentElement.ID
                    )
                    {
                        _headerWorkspaceAssignedToEvent = false;
                        _headerWorkspaceIdAssigned = 0;
                    }
                }
            }
            else
            {
                System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 1-1");
                if (oldDataProvider != null && !oldDataProvider.ElementIsNull)
                {
                    if (_headerWorkspaceAssignedToEvent)
                    {
                        _headerWorkspaceAssignedToEvent = false;
                        _headerWorkspaceIdAssigned = 0;
                    }
                }
            }

            System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 2/6");

            if (currentElement == null)
            {
                System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 2 : header is null. return.");
                return;
            }

            SideBarSimpleHeaderItemFormat Header = this.DataProvider.HeaderExt;

            System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 3/6");
            if (Header.ShadowWorkspaceID > 0)
            {
                if (_headerWorkspaceAssignedToEvent)
                {
                    if (_headerWorkspaceIdAssigned != Header.ShadowWorkspaceID)
                    {
                        _headerWorkspaceAssignedToEvent = true;
                        _headerWorkspaceIdAssigned = Header.ShadowWorkspaceID;
                    }
                }
                else
                {
                    _headerWorkspaceAssignedToEvent = true;
                    _headerWorkspaceIdAssigned = Header.ShadowWorkspaceID;
                }
            }

            this.DataProvider.LoadTags();
            this.DataProvider.LoadFolders();
        }

        public void LoadUI()
        {
            if (this.Disposing || this.IsDisposed) return;

            this.SuspendLayout();
            System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 1/6");
            try
            {
                SideBarSimpleHeaderItemFormat Header = this.DataProvider.HeaderExt;

                System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 3/6");

                QuariVia.Data.BaseContentClass currentElement = this.DataProvider.CurrentElement;

                if (Header.ShadowWorkspaceID > 0)
                {
                    if (currentElement.ObjectID == (long)QuariVia.Assistants.SystemObjects.Documents)
                                linkLabelMakeOrOpenWorkspace.Text = "Open document online workspace";
                    else if (currentElement.ObjectID == (long)QuariVia.Assistants.SystemObjects.Meetings)
                                linkLabelMakeOrOpenWorkspace.Text = "Open meeting online workspace";
                    else if (currentElement.ObjectID == (long)QuariVia.Assistants.SystemObjects.Tasks)
                                linkLabelMakeOrOpenWorkspace.Text = "Open task online workspace";
                         

                    this.linkLabelMakeOrOpenWorkspace.Visible = true;
                }
                else
                {
                    linkLabelMakeOrOpenWorkspace.Visible = false;
                }


                System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 4/6");
                UpdateTitleIcon(
                    Header.TitleIcon,
                    Header.ShadowWorkspaceID > 0,
                    currentElement.ObjectID == (long)QuariVia.Assistants.SystemObjects.EMails);
                
                UpdateTitle(
                    Header.Title,
                    new EventHandler(Header.TitleAction));
                                
                if (!Header.FirstLineLoadAsync) UpdateFirstLine(Header); else
                {
                    UpdateFirstLineAsync("Retrieving data..", new System.Func<string>(
                            this.GetHeaderFirstLine // Does a network call
                        ));
                }

                System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 5/6");

                List<QuariVia.Data.ITag> allTags = new List<QuariVia.Data.ITag>();
                
                if (this.DataProvider.Tags != null && this.DataProvider.Tags.Count > 0)
                    allTags.AddRange(this.DataProvider.Tags);

                if (currentElement.ObjectID == (long)QuariVia.Assistants.SystemObjects.EMails && currentElement.HasAttachments ||
                    currentElement.ObjectID == (long)QuariVia.Assistants.SystemObjects.Documents)
                    if (this.DataProvider.Folders != null && this.DataProvider.Folders.Count > 0)
                        allTags.AddRange(this.DataProvider.Folders);

                UpdateTagsLine(this.DataProvider, allTags, this.DataProvider.ShareWith);

                QuariVia.Data.BaseDocumentClass Document = this.DataProvider.ElementAsBaseDocumentClass;
                if (Document != null)
                {
                    exResetDocument.Visible = true;
                    if (ProtectionModeEnabled)
                    {
                        exDualModeProtected.Set(Document.ProtectedDocument);
                        this.toolTip1.SetToolTip(exDualModeProtected, Document.ProtectedDocument ? "Click to remove document protection." : "Click to make this document protected.");
                        exDualModeProtected.Visible = true;
                    }
                }
                else
                {
                    exResetDocument.Visible = false;
                    if (ProtectionModeEnabled)
                        exDualModeProtected.Visible = false;
                }

                if (this.DataProvider.IsInDocument)
                {
                    exResetDocument.Visible = true;
                }

                if (Document != null && _supportsPublish)
                {
                    this.exDualModeFinal.Visible = true;
                    this.exDualModeFinal.Set(Document.IsPublished);

                    this.exDualModeFinal.Lock = Document.IsPublished;

                    this.toolTip1.SetToolTip(this.exDualModeFinal, !Document.IsPublished ? "Click to publish" : "Click to unpublish");
                    
                }
                else
                    this.exDualModeFinal.Visible = false;

                // Do this last, should not update the database
                exDualModePrivate.Set(Header.Confidential);

                System.Diagnostics.Debug.WriteLineIf(SideBarDebugging, "Test Side Bar Document SimpleHeader LoadElement 6/6");
            }
            catch (Exception err)
            {
                Errors.OnError(this, err);
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        private void UpdateFirstLineAsync(string loadingString, System.Func<string> runMethod)
        {
            UpdateFirstLine(loadingString);

            var currentThreadNumber = this.threadNumber = this.threadNumber + 1;

            var asyncMethod = new System.Threading.ThreadStart(
                delegate()
                {
                    try
                    {
                        string result = runMethod();
                        if (this.threadNumber == currentThreadNumber)
                        {
                            this.UpdateFirstLine(result);
                            this.threadNumber = 0;
                        }
                    }
                    catch (Exception err)
                    {
                        Errors.OnError(this, err);
                    }
                });

            fieldAsyncLoadThread = new System.Threading.Thread(asyncMethod);
            fieldAsyncLoadThread.Start();
        }
       
        // Display Title
        const string NoTitle_Text = "<no title>";
                  EventHandler TitleLinkClicked;
                  
        #region Update UI Methods

        void UpdateTitle(string caption, EventHandler linkClickAction)
        {
            linkTitle.Text = caption ?? NoTitle_Text;
            TitleLinkClicked = linkClickAction;
            this.toolTip1.SetToolTip(linkTitle, caption);
        }

        void UpdateFirstLine(SideBarSimpleHeaderItemFormat headerExt)
        {
            if (this.InvokeRequired)
            {
                var del = new System.Action<SideBarSimpleHeaderItemFormat>(this.UpdateFirstLine);
                this.Invoke(del, headerExt);
            }
            else
            {
                String captionText = String.Format("{0}", headerExt.FirstLine);
                linkFirstLine.Text = captionText;

                // It is a link caption
                if (headerExt.FirstLineIsLink)
                {
                    linkFirstLine.LinkArea = new System.Windows.Forms.LinkArea (0, captionText.Length);
                }
                else
                {
                    linkFirstLine.LinkArea = this.LinkAreaEmpty; 
                }

                if (linkFirstLine.Font.Bold != headerExt.FirstLineIsBold)
                {
                    linkFirstLine.Font = headerExt.FirstLineIsBold ? this.firstLineFontBold : this.firstLineFont;
                }

                linkFirstLine.LinkColor = headerExt.FirstLineLinkActiveColor;
                this.toolTip1.SetToolTip(linkFirstLine, headerExt.FirstLineToolTip);
            }
        }

        void UpdateFirstLine(string caption)
        {
            if (this.InvokeRequired)
            {
                var del = new System.Action<string>(this.UpdateFirstLine);
                this.Invoke(del, caption);
            }
            else
            {
                String captionText = String.Format("{0}", caption);
                linkFirstLine.Text = captionText;

                // It is a link caption
                if (this.DataProvider.HeaderExt.FirstLineIsLink)
                {
                    linkFirstLine.LinkArea = new System.Windows.Forms.LinkArea(0, captionText.Length);
                }
                else
                {
                    linkFirstLine.LinkArea = this.LinkAreaEmpty;
                }

                if (linkFirstLine.Font.Bold != this.DataProvider.HeaderExt.FirstLineIsBold)
                {
                    linkFirstLine.Font = this.DataProvider.HeaderExt.FirstLineIsBold ? this.firstLineFontBold : this.firstLineFont;
                }

                linkFirstLine.LinkColor = this.DataProvider.HeaderExt.FirstLineLinkActiveColor;
                this.toolTip1.SetToolTip(linkFirstLine, captionText);
            }
        }

        void UpdateTitleIcon(System.Drawing.Image icon, bool isWorkspace, bool canBeSetAsWorkspace)
        {
            if (this.Disposing || this.IsDisposed) return;

            try
            {
                pictureBoxIcon.BeginInit();
                pictureBoxIcon.Visible = icon != null && !icon.Size.IsEmpty;
                pictureBoxIcon.Image = icon;
                pictureBoxIcon.BackColor = System.Drawing.Color.Transparent;
                pictureBoxIcon.EndInit();
            }
            catch (Exception err)
            {
                Errors.OnError(this, err);
            }
        }

        public void UpdateTagsLine(
            AlriTia.Proxies.IQuameLiaCoreDataProvider dataProvider, 
            List<QuariVia.Data.ITag> tags, 
            List<QuariVia.Data.IShareWith> shareWithLine)
        {
            if (tags != null || shareWithLine != null)
            {
                List<QuariVia.Data.ITag> tagsCollection = new List<QuariVia.Data.ITag>();
                
                if (tags != null)
                {
                    tagsCollection.AddRange(tags);
                }
                if (shareWithLine != null)
                {
                    tagsCollection.AddRange(
                        shareWithLine
                            .FindAll((shareWithItem)=> shareWithItem is QuariVia.Data.ITag )
                            .ConvertAll<QuariVia.Data.ITag>((tag) => tag as QuariVia.Data.ITag)
                    );
                }

                this.tagsToolStrip1.EmptyTagsButton = this.UIFacade.FactoryQuickActions.AddToWorkspacesAndFoldersTextActionInstance(this.Handle, dataProvider, this.Width);
                this.tagsToolStrip1.EmptyTagsButton.Text = "Click here to add to Workspace";

                linkLabelEditWorkspaces.Visible = tagsCollection.Count > 0;
                
                this.tagsToolStrip1.ReloadFirstLine(
                    tagsCollection,
                    dataProvider.CurrentElement);

                this.tagsToolStrip1.FirstLineVisible = true;
            }
            else
            {
                this.linkLabelEditWorkspaces.Visible = false;
                this.tagsToolStrip1.FirstLineVisible = false;
            }
        }

        #endregion

        #region Control actions
        
        private bool _loaded;
        
        private void LoadCustomControls()
        {
            if (_loaded) return;

            _loaded = true;
        }

        private void linkLabelMakeOrOpenWorkspace_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            QuariVia.Drivers.LocalDriversEngine.Instance.OpenWorkspacePageByWorkspaceID(this.DataProvider.HeaderExt.ShadowWorkspaceID);
        }

        private void linkTitle_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            if (this.TitleLinkClicked != null) this.TitleLinkClicked(sender, e);
        }

        private void linkFirstLine_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button != MouseButtons.Left) return;

            this.DataProvider.HeaderExt.FirstLineAction(sender, e);
        }

        private void linkLabelEditWorkspaces_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left) return;

            Action action = this.tagsToolStrip1.EmptyTagLinkAction;

            if (action != null)
                this.UIFacade.FactoryQuickActions.AddToWorkspacesAndFoldersTextAction(
                    this.tagsToolStrip1.ToolStrip,
                    this.Handle,
                    this.DataProvider,
                    this.Width
                    );
        }

        private void pictureBoxIcon_Click(object sender, EventArgs e)
        {
        }
        #endregion

        // An event to send the control that requires the help panel semi-visible.
        public event EventHandler HelpPanelRequest;

        // A method so that the containers use to invoke the event.
        public void InvokeHelpPanelRequest(EventArgs e)
        {
            // Event will be null if there are no subscribers
            if (HelpPanelRequest != null)
                // Use the () operator to raise the event.
                HelpPanelRequest(this, e);
        }

        private void mainMenuButton_Click(object sender, EventArgs e)
        {
            AlriTia.Data.Menus.MainMenu.GenerateMenu(
                this.mainMenuButton, 
                "OutlookControl", 
                this.UIFacade);
        }

        private void OnResetDocument(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            QuariVia.Data.BaseDocumentClass document = this.DataProvider.ElementAsBaseDocumentClass;
            
            if (document != null)
            {
                var result = AlriTia.Proxies.ConfirmationProxy.SideBar.ResetDocumentConfirmation();
                if (result != System.Windows.Forms.DialogResult.OK) 
                {
                    return;
                }

                document.ResetDocument();   
            }
        }

        private void ToggleElementPrivateProperty(object sender, EventArgs e)
        {
            this.DataProvider.HeaderExt.Confidential = exDualModePrivate.IsSet;
        }

        private void OnClickMakeFinal(object sender, MouseEventArgs e)
        {
            QuariVia.Data.BaseDocumentClass document = this.DataProvider.ElementAsBaseDocumentClass;

            if (document == null) return;

            System.Windows.Forms.DialogResult result;

            if (!document.IsPublished)
            {
                result = AlriTia.Proxies.ConfirmationProxy.SideBar.PublishItem(document.DocumentName);
                if (DialogResult.Yes == result)
                {
                    document.IsPublished = true;
                    QuariVia.Assistants.Explore.Instance.PublishDocument(document.ID);
                    exDualModeFinal.Set(true);
                    this.toolTip1.SetToolTip(this.exDualModeFinal, "Click to mark as not final.");
                }
                else if (DialogResult.No == result)
                {
                    exDualModeFinal.Set(false);
                }
            }
            else
            {
                result = AlriTia.Proxies.ConfirmationProxy.SideBar.UnPublishItem();
                if (DialogResult.Yes == result)
                {
                    document.IsPublished = false;
                    QuariVia.Assistants.Explore.Instance.UnPublishDocument(document.ID);
                    exDualModeFinal.Set(false);
                    this.toolTip1.SetToolTip(this.exDualModeFinal, "Click to mark as final.");
                }
                else if (DialogResult.No == result)
                {
                    exDualModeFinal.Set(true);
                }
            }
        }

        private void OnClickProtect(object sender, MouseEventArgs e)
        {
            QuariVia.Data.BaseDocumentClass document = this.DataProvider.ElementAsBaseDocumentClass;

            if (document == null) return;

            System.Windows.Forms.DialogResult result;

            if (!document.ProtectedDocument)
            {
                #region Question
                result = DialogResult.Yes;
                if (DialogResult.Yes == result)
                {
                    document.ProtectedDocument = true;
                    QuariVia.Assistants.Explore.Instance.ProtectDocument(document.ID, document.Path);
                    exDualModeProtected.Set(true);
                    toolTip1.SetToolTip(this.exDualModeProtected, "Click to remove document protection.");
                    this.SideBarContentControl.ElementProtectionUpdated();
                }
                else if (DialogResult.No == result)
                {
                    exDualModeProtected.Set(false);
                }
                #endregion
            }
            else
            {
                #region Question
                result = DialogResult.Yes;
                if (DialogResult.Yes == result)
                {
                    document.ProtectedDocument = false;
                    QuariVia.Assistants.Explore.Instance.UnProtectDocument(document.ID);
                    this.exDualModeProtected.Set(false);
                    this.toolTip1.SetToolTip(this.exDualModeProtected, "Click to make this document protected.");
                    this.SideBarContentControl.ElementProtectionUpdated();
                }
                else if (DialogResult.No == result)
                {
                    this.exDualModeProtected.Set(true);
                }
                #endregion
            }
        }

        private void exHelp_Click(object sender, EventArgs e)
        {
            this.InvokeHelpPanelRequest(e);
        }

        private void SidebarSimpleHeader_Load(object sender, EventArgs e)
        {
            if (_loaded) return;

            LoadCustomControls();

            _loaded = true;
        }

        #region Sidebar properties

        // UIFacade General General
        // It is the UIFaced property
        private UIFacade uiFacade;
        /// <summary>
        /// It gets the UIFacil Property
        /// </summary>
        public UIFacade UIFacade
        {
            get { return this.uiFacade; }
            private set
            {
                this.uiFacade = value; 
            }
        }

        /// <summary>
        /// Set the priperty in a farther control.
        /// It is a safer way to call SideBarContentControl.UIFacade = value;
        /// </summary>
        /// <param name="facade"></param>
        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
            if (this.tagsToolStrip1 != null) this.tagsToolStrip1.SetUIFacade(facade);
        }

        AlriTia.SideBar.ContentSidebar.SidebarContentControl sidebarContentControl;

        public AlriTia.SideBar.ContentSidebar.SidebarContentControl SideBarContentControl
        {
            get { return this.sidebarContentControl; }
            private set { this.sidebarContentControl = value; }
        }

        /// <summary>
        /// Sets the property in the control two levels above.
        /// It is a safer way to call SideBarContentControl.SideBarContentControl = value;
        /// </summary>
        /// <param name="sideBarContentControl"></param>
        public void SetSideBarContentControl(AlriTia.SideBar.ContentSidebar.SidebarContentControl sideBarContentControl)
        {
            this.SideBarContentControl = sideBarContentControl;
        }


        #endregion

        #region Debugging
        /// <summary>
        /// This editor is used to test things during the development.
        /// </summary>
        [Conditional("DEBUG")]
        public void Test()
        {
        }
        #endregion

    }
}
