/*
 * Modal dialog that wraps a WorkspaceAdvancedOptionsControl and exposes its Keywords, UseKeywords
 * and TagsList through pass-through properties that keep no copy of their own. A facade given to
 * SetUIFacade is stored and forwarded to the inner control, and LoadWorkspace hands a workspace
 * tag straight to that control. OK and Cancel are wired as the accept and cancel buttons, and both
 * handlers close the form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.Windows.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.Windows.Manage
{


	[UIFacadeAssigned(true)]
	[UsingUIFacade(true)]
	public class WorkspaceAdvancedOptionsDialog : DialogBase, IUseUIFacade
	{
		private BackgroundPanel backgroundPanel;
		private BackgroundPanel windowButtonsPanel;
		private ExTextButton exCancelButton;
		private ExTextButton exOKButton;
		Controls.Tagging.Manage.WorkspaceAdvancedOptionsControl workspaceAdvancedOptionsControl1;

		/// <summary>
		/// Guards the Load handler so its body runs once even if Load fires again.
		/// </summary>
		private bool _loaded;
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.windowButtonsPanel = new BackgroundPanel();
			this.exOKButton = new ExTextButton();
			this.exCancelButton = new ExTextButton();
			this.backgroundPanel = new BackgroundPanel();
			this.workspaceAdvancedOptionsControl1 = new AlriTia.Controls.Tagging.Manage.WorkspaceAdvancedOptionsControl();
			this.backgroundPanel1.SuspendLayout();
			this.ContentPane.SuspendLayout();
			this.windowButtonsPanel.SuspendLayout();
			this.backgroundPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// backgroundPanel1
			// 
			this.backgroundPanel1.Size = new System.Drawing.Size(251, 213);
			// 
			// ContentPane
			// 
			this.ContentPane.Controls.Add(this.backgroundPanel);
			this.ContentPane.Controls.Add(this.windowButtonsPanel);
			this.ContentPane.Size = new System.Drawing.Size(249, 184);
			this.ContentPane.TabIndex = 0;
			// 
			// windowButtonsPanel
			// 
			this.windowButtonsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.windowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
			this.windowButtonsPanel.Controls.Add(this.exOKButton);
			this.windowButtonsPanel.Controls.Add(this.exCancelButton);
			this.windowButtonsPanel.Location = new System.Drawing.Point(67, 153);
			this.windowButtonsPanel.Name = "windowButtonsPanel";
			this.windowButtonsPanel.Size = new System.Drawing.Size(175, 24);
			this.windowButtonsPanel.TabIndex = 1;
			this.windowButtonsPanel.Text = "backgroundPanel2";
			// 
			// exOKButton
			// 
			this.exOKButton.BackColor = System.Drawing.Color.Transparent;
			this.exOKButton.Caption = "OK";
			this.exOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.exOKButton.Location = new System.Drawing.Point(59, 0);
			this.exOKButton.MaximumSize = new System.Drawing.Size(55, 24);
			this.exOKButton.MinimumSize = new System.Drawing.Size(55, 24);
			this.exOKButton.Name = "exOKButton";
			this.exOKButton.ShowFocus = true;
			this.exOKButton.Size = new System.Drawing.Size(55, 24);
			this.exOKButton.TabIndex = 0;
			this.exOKButton.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
			this.exOKButton.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.exOKButton.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
			this.exOKButton.Click += new System.EventHandler(this.exOKButton_Click);
			// 
			// exCancelButton
			// 
			this.exCancelButton.BackColor = System.Drawing.Color.Transparent;
			this.exCancelButton.Caption = "Cancel";
			this.exCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.exCancelButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.exCancelButton.Location = new System.Drawing.Point(120, 0);
			this.exCancelButton.MaximumSize = new System.Drawing.Size(55, 24);
			this.exCancelButton.MinimumSize = new System.Drawing.Size(55, 24);
			this.exCancelButton.Name = "exCancelButton";
			this.exCancelButton.ShowFocus = true;
			this.exCancelButton.Size = new System.Drawing.Size(55, 24);
			this.exCancelButton.TabIndex = 1;
			this.exCancelButton.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
			this.exCancelButton.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.exCancelButton.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
			this.exCancelButton.Click += new System.EventHandler(this.exCloseButton1_Click);
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel.Controls.Add(this.workspaceAdvancedOptionsControl1);
			this.backgroundPanel.Location = new System.Drawing.Point(7, 9);
			this.backgroundPanel.Name = "backgroundPanel";
			this.backgroundPanel.Padding = new System.Windows.Forms.Padding(2);
			this.backgroundPanel.Size = new System.Drawing.Size(235, 142);
			this.backgroundPanel.TabIndex = 0;
			this.backgroundPanel.Text = "backgroundPanel2";
			// 
			// workspaceAdvancedOptionsControl1
			// 
			this.workspaceAdvancedOptionsControl1.Dock = System.Windows.Forms.DockStyle.Top;
			this.workspaceAdvancedOptionsControl1.Keywords = "";
			this.workspaceAdvancedOptionsControl1.Location = new System.Drawing.Point(2, 2);
			this.workspaceAdvancedOptionsControl1.Name = "workspaceAdvancedOptionsControl1";
			this.workspaceAdvancedOptionsControl1.Size = new System.Drawing.Size(231, 138);
			this.workspaceAdvancedOptionsControl1.TabIndex = 0;
			this.workspaceAdvancedOptionsControl1.UseKeywords = false;
			// 
			// WorkspaceAdvancedOptionsDialog
			// 
			this.AcceptButton = this.exOKButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.exCancelButton;
			this.ClientSize = new System.Drawing.Size(251, 213);
			this.Name = "WorkspaceAdvancedOptionsDialog";
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Workspace Advanced Options";
			this.Title = "Workspace Advanced Options";
			this.Load += new System.EventHandler(this.CreateWorkspaceDialog_Load);
			this.backgroundPanel1.ResumeLayout(false);
			this.ContentPane.ResumeLayout(false);
			this.windowButtonsPanel.ResumeLayout(false);
			this.backgroundPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Properties IUseUIFacade Members

		public UIFacade UIFacade { get; private set; }

		public void SetUIFacade(UIFacade facade)
		{
			this.UIFacade = facade;
			// Forwards the facade so the inner control works with the same one as the dialog.
			workspaceAdvancedOptionsControl1.SetUIFacade(facade);
		}

		#endregion
		public WorkspaceAdvancedOptionsDialog()
		{
			InitializeComponent();
			backgroundPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(Color.White);
			windowButtonsPanel.Background = FactoryBackgrounds.NoBackground;
		}


		private void CreateWorkspaceDialog_Load(object sender, EventArgs e)
		{
			if (_loaded)
				return;
			_loaded = true;
			// Only writes a debug message when the form is already open; loading goes on either
			// way.
			if (QuariVia.Assistants.General.IsFormOpened(this))
			{
				Debug.WriteLine(this.GetType().Name + " already opened", "Load");
			}

		}

		public void LoadWorkspace(QuariVia.Data.ITag workspace)
		{
			workspaceAdvancedOptionsControl1.LoadWorkspace(workspace);
		}

		public string Keywords
		{
			get
			{
				return (workspaceAdvancedOptionsControl1.Keywords);
			}
			set
			{
				workspaceAdvancedOptionsControl1.Keywords = value;
			}
		}

		public bool UseKeywords
		{
			get
			{
				return (workspaceAdvancedOptionsControl1.UseKeywords);
			}
			set
			{
				workspaceAdvancedOptionsControl1.UseKeywords = value;
			}
		}

		public List<ITag> TagsList
		{
			get
			{
				return (workspaceAdvancedOptionsControl1.TagsList);
			}
		}

		private void exCloseButton1_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void exOKButton_Click(object sender, EventArgs e)
		{
			// Sets OK explicitly before closing, matching the button's own DialogResult.
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}


	}
}
