namespace AlriTia.Windows.GettingStarted.WizardSolutionPages.Parts {
	partial class EngageDocumentsHabits {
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.labelTitle = new System.Windows.Forms.Label();
			this.radioServer = new System.Windows.Forms.RadioButton();
			this.radioLocal = new System.Windows.Forms.RadioButton();
			this.radioWeb = new System.Windows.Forms.RadioButton();
			this.linkLocationLocal = new System.Windows.Forms.LinkLabel();
			this.linkLocationServer = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// labelTitle
			// 
			this.labelTitle.AutoSize = true;
			this.labelTitle.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
			this.labelTitle.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
			this.labelTitle.Location = new System.Drawing.Point(11, 0);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(243, 13);
			this.labelTitle.TabIndex = 16;
			this.labelTitle.Text = "Step 1 : Where do you keep your content?";
			this.labelTitle.UseMnemonic = false;
			// 
			// radioServer
			// 
			this.radioServer.AutoSize = true;
			this.radioServer.Font = new System.Drawing.Font("Tahoma", 8F);
			this.radioServer.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
			this.radioServer.Location = new System.Drawing.Point(36, 61);
			this.radioServer.Name = "radioServer";
			this.radioServer.Size = new System.Drawing.Size(185, 17);
			this.radioServer.TabIndex = 19;
			this.radioServer.Text = "In folders on the company server";
			this.radioServer.UseVisualStyleBackColor = true;
			this.radioServer.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioLocal
			// 
			this.radioLocal.AutoSize = true;
			this.radioLocal.Font = new System.Drawing.Font("Tahoma", 8F);
			this.radioLocal.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
			this.radioLocal.Location = new System.Drawing.Point(36, 20);
			this.radioLocal.Name = "radioLocal";
			this.radioLocal.Size = new System.Drawing.Size(159, 17);
			this.radioLocal.TabIndex = 18;
			this.radioLocal.Text = "In folders on your computer";
			this.radioLocal.UseVisualStyleBackColor = true;
			this.radioLocal.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// radioWeb
			// 
			this.radioWeb.AutoSize = true;
			this.radioWeb.Font = new System.Drawing.Font("Tahoma", 8F);
			this.radioWeb.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
			this.radioWeb.Location = new System.Drawing.Point(36, 103);
			this.radioWeb.Name = "radioWeb";
			this.radioWeb.Size = new System.Drawing.Size(119, 17);
			this.radioWeb.TabIndex = 20;
			this.radioWeb.Text = "In your web folders";
			this.radioWeb.UseVisualStyleBackColor = true;
			this.radioWeb.CheckedChanged += new System.EventHandler(this.radio_CheckedChanged);
			// 
			// linkLocationLocal
			// 
			this.linkLocationLocal.Enabled = false;
			this.linkLocationLocal.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.linkLocationLocal.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
			this.linkLocationLocal.Location = new System.Drawing.Point(52, 41);
			this.linkLocationLocal.Name = "linkLocationLocal";
			this.linkLocationLocal.Size = new System.Drawing.Size(336, 13);
			this.linkLocationLocal.TabIndex = 21;
			this.linkLocationLocal.TabStop = true;
			this.linkLocationLocal.Text = browseLocation;
			this.linkLocationLocal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLocationLocal_LinkClicked);
			// 
			// linkLocationServer
			// 
			this.linkLocationServer.Enabled = false;
			this.linkLocationServer.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.linkLocationServer.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
			this.linkLocationServer.Location = new System.Drawing.Point(52, 84);
			this.linkLocationServer.Name = "linkLocationServer";
			this.linkLocationServer.Size = new System.Drawing.Size(336, 13);
			this.linkLocationServer.TabIndex = 22;
			this.linkLocationServer.TabStop = true;
			this.linkLocationServer.Text = browseLocation;
			this.linkLocationServer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLocationServer_LinkClicked);
			// 
			// EngageDocumentsHabits
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.linkLocationServer);
			this.Controls.Add(this.linkLocationLocal);
			this.Controls.Add(this.radioWeb);
			this.Controls.Add(this.radioServer);
			this.Controls.Add(this.radioLocal);
			this.Controls.Add(this.labelTitle);
			this.Name = "EngageDocumentsHabits";
			this.Size = new System.Drawing.Size(403, 126);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.RadioButton radioServer;
		private System.Windows.Forms.RadioButton radioLocal;
		private System.Windows.Forms.RadioButton radioWeb;
		private System.Windows.Forms.LinkLabel linkLocationLocal;
		private System.Windows.Forms.LinkLabel linkLocationServer;
	}
}
