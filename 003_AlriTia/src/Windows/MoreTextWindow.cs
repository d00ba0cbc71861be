/*
 * Read-only dialog that shows a caption over a multiline text block and offers a single Close
 * button. Callers set CaptionText and TextContent before showing it; setting TextContent also
 * resets the selection length to zero.
 */
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.SimpleControls;
using AlriTia.Windows.Abstracts;

namespace AlriTia.Windows
{
	public class MoreTextWindow : DialogBase
	{
		private BackgroundPanel backgroundPanel;
		private BackgroundPanel windowButtonsPanel;
		private Label labelName;
		private ExTextBox textBox;

		private System.ComponentModel.IContainer components = null;
		private SimpleControls.Buttons.Abstracts.ExTextButton exTextButton1;
		public MoreTextWindow()
		{
			InitializeComponent();
			backgroundPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.BoundedBox(System.Drawing.Color.White);
			windowButtonsPanel.Background = UIInfrastructure.Strategies.FactoryBackgrounds.NoBackground;
		}

		public string CaptionText
		{
			get
			{
				return labelName.Text;
			}
			set
			{
				labelName.Text = value;
			}
		}

		public string TextContent
		{
			get
			{
				return textBox.Text;
			}
			set
			{
				textBox.Text = value;
				textBox.SelectionLength = 0;
			}
		}

		/// <summary>
		/// The Close button has DialogResult None and CancelButton is null, so closing relies on
		/// this handler rather than on a dialog result.
		/// </summary>
		private void exTextButton1_Click(object sender, System.EventArgs e)
		{
			Close();
		}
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
			this.exTextButton1 = new AlriTia.SimpleControls.Buttons.Abstracts.ExTextButton();
			this.backgroundPanel = new BackgroundPanel();
			this.labelName = new System.Windows.Forms.Label();
			this.textBox = new AlriTia.SimpleControls.ExTextBox();
			this.backgroundPanel1.SuspendLayout();
			this.ContentPane.SuspendLayout();
			this.windowButtonsPanel.SuspendLayout();
			this.backgroundPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// backgroundPanel1
			// 
			this.backgroundPanel1.Size = new System.Drawing.Size(430, 324);
			// 
			// ContentPane
			// 
			this.ContentPane.Controls.Add(this.backgroundPanel);
			this.ContentPane.Controls.Add(this.windowButtonsPanel);
			this.ContentPane.Size = new System.Drawing.Size(428, 295);
			this.ContentPane.TabIndex = 0;
			// 
			// windowButtonsPanel
			// 
			this.windowButtonsPanel.BackColor = System.Drawing.Color.Transparent;
			this.windowButtonsPanel.Controls.Add(this.exTextButton1);
			this.windowButtonsPanel.Location = new System.Drawing.Point(242, 260);
			this.windowButtonsPanel.Name = "windowButtonsPanel";
			this.windowButtonsPanel.Size = new System.Drawing.Size(175, 24);
			this.windowButtonsPanel.TabIndex = 1;
			this.windowButtonsPanel.Text = "backgroundPanel2";
			// 
			// exTextButton1
			// 
			this.exTextButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exTextButton1.BackColor = System.Drawing.Color.Transparent;
			this.exTextButton1.Caption = "Close";
			this.exTextButton1.DialogResult = System.Windows.Forms.DialogResult.None;
			this.exTextButton1.Icon = null;
			this.exTextButton1.Location = new System.Drawing.Point(110, 0);
			this.exTextButton1.Name = "exTextButton1";
			this.exTextButton1.ShowFocus = false;
			this.exTextButton1.Size = new System.Drawing.Size(65, 24);
			this.exTextButton1.TabIndex = 0;
			this.exTextButton1.TextColorDown = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
			this.exTextButton1.TextColorNormal = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
			this.exTextButton1.TextColorOver = System.Drawing.Color.FromArgb(((int)(((byte)(56)))), ((int)(((byte)(56)))), ((int)(((byte)(56)))));
			this.exTextButton1.Click += new System.EventHandler(this.exTextButton1_Click);
			// 
			// backgroundPanel
			// 
			this.backgroundPanel.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel.Controls.Add(this.labelName);
			this.backgroundPanel.Controls.Add(this.textBox);
			this.backgroundPanel.Location = new System.Drawing.Point(11, 9);
			this.backgroundPanel.Name = "backgroundPanel";
			this.backgroundPanel.Size = new System.Drawing.Size(406, 245);
			this.backgroundPanel.TabIndex = 0;
			this.backgroundPanel.Text = "backgroundPanel2";
			// 
			// labelName
			// 
			this.labelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.labelName.Font = new System.Drawing.Font("Tahoma", 8F);
			this.labelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
			this.labelName.Location = new System.Drawing.Point(14, 10);
			this.labelName.Name = "labelName";
			this.labelName.Size = new System.Drawing.Size(375, 13);
			this.labelName.TabIndex = 0;
			this.labelName.Text = "&Text";
			// 
			// textBox
			// 
			this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.textBox.AutoStandBy = false;
			this.textBox.BackColor = System.Drawing.Color.Transparent;
			this.textBox.Location = new System.Drawing.Point(15, 26);
			this.textBox.MinimumSize = new System.Drawing.Size(20, 20);
			this.textBox.Multiline = true;
			this.textBox.Name = "textBox";
			this.textBox.ReadOnly = true;
			this.textBox.SelectedText = "";
			this.textBox.SelectionLength = 0;
			this.textBox.SelectionStart = 0;
			this.textBox.Size = new System.Drawing.Size(378, 207);
			this.textBox.StandByText = "";
			this.textBox.TabIndex = 1;
			// 
			// MoreTextWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = null;
			this.ClientSize = new System.Drawing.Size(430, 324);
			this.Name = "MoreTextWindow";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Text";
			this.Title = "Text";
			this.backgroundPanel1.ResumeLayout(false);
			this.ContentPane.ResumeLayout(false);
			this.windowButtonsPanel.ResumeLayout(false);
			this.backgroundPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
