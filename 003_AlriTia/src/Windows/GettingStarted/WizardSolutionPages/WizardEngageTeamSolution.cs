/*
 * Shows a two-step page that keeps the wizard from continuing until both embedded step controls
 * report valid. Step 2 is enabled only while step 1 is valid, and each step's ValidChanged handler
 * recomputes CanContinue and the congratulations label together.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Presentations;
using AlriTia.Windows.GettingStarted.WizardSolutionPages.Parts;

namespace AlriTia.Windows.GettingStarted.WizardSolutionPages
{
    [ToolboxItem(false)]
    public class WizardEngageTeamSolution : WizardPageControl
    {
        private PictureBox pictureBox2;
        private Label label1;
        private Label labelGuide;
        private EngageSelectCollaborationTool engageSelectCollaborationTool1;
        private Label labelDone;
        private EngageTeamHabits engageTeamHabits1;
        private IContainer components = null;

        public WizardEngageTeamSolution()
        {
            InitializeComponent();
            // Overrides the base default of true, so the wizard cannot continue until both steps
            // become valid.
            base.CanContinue = false;
            // Replaces the designer placeholder text in labelGuide with the guiding text from
            // resources.
            labelGuide.Text = TextsResources.Instance.GetGuidingText(GuidingTextENUM.EngageTeamSol);
            
        }

        private void engageSelectCollaborationTool1_ValidChanged(object sender, EventArgs e)
        {
            engageTeamHabits1.Enabled = engageSelectCollaborationTool1.Valid;
            // The chained assignment sets CanContinue first, which raises CanContinueChanged only
            // on a change, then shows labelDone using the same result.
            labelDone.Visible = CanContinue = engageTeamHabits1.Valid && engageSelectCollaborationTool1.Valid;
        }

        private void engageMSTeamHabits1_ValidChanged(object sender, EventArgs e)
        {
            labelDone.Visible = CanContinue = engageTeamHabits1.Valid && engageSelectCollaborationTool1.Valid;
        }

        public override void Done()
        {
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
            this.pictureBox2 = new PictureBox();
            this.label1 = new Label();
            this.labelGuide = new Label();
            this.engageSelectCollaborationTool1 = new EngageSelectCollaborationTool();
            this.labelDone = new Label();
            this.engageTeamHabits1 = new EngageTeamHabits();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = AlriTia.Properties.Resources.SolutionTeamsSmall;
            this.pictureBox2.Location = new Point(15, 49);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(46, 46);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 10;
            this.pictureBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Font = new Font("Segoe UI", 20.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.FromArgb(30, 54, 88);
            this.label1.Location = new Point(8, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(392, 39);
            this.label1.TabIndex = 9;
            this.label1.Text = "Engage Team Solution";
            this.label1.UseMnemonic = false;
            // 
            // labelGuide
            // 
            this.labelGuide.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelGuide.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
            this.labelGuide.ForeColor = Color.FromArgb(30, 54, 88);
            this.labelGuide.ImageAlign = ContentAlignment.TopLeft;
            this.labelGuide.Location = new Point(61, 49);
            this.labelGuide.Name = "labelGuide";
            this.labelGuide.Size = new Size(330, 49);
            this.labelGuide.TabIndex = 8;
            this.labelGuide.Text = "Some guiding text about MS Team Solution\r\nNeed to change the icon";
            this.labelGuide.UseMnemonic = false;
            // 
            // engageSelectCollaborationTool1
            // 
            this.engageSelectCollaborationTool1.Location = new Point(0, 101);
            this.engageSelectCollaborationTool1.Name = "engageSelectCollaborationTool1";
            this.engageSelectCollaborationTool1.Size = new Size(403, 56);
            this.engageSelectCollaborationTool1.TabIndex = 12;
            this.engageSelectCollaborationTool1.Title = "Step 1 : Create Collaboration Space";
            this.engageSelectCollaborationTool1.ValidChanged += new EventHandler(this.engageSelectCollaborationTool1_ValidChanged);
            // 
            // labelDone
            // 
            this.labelDone.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.labelDone.Font = new Font("Tahoma", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelDone.ForeColor = Color.FromArgb(30, 54, 88);
            this.labelDone.Location = new Point(10, 395);
            this.labelDone.Name = "labelDone";
            this.labelDone.Size = new Size(387, 52);
            this.labelDone.TabIndex = 13;
            this.labelDone.Text = "Congratulations! Your Team collaboration solution is now engaged.";
            this.labelDone.UseMnemonic = false;
            this.labelDone.Visible = false;
            // 
            // engageTeamHabits1
            // 
            this.engageTeamHabits1.Enabled = false;
            this.engageTeamHabits1.Location = new Point(0, 163);
            this.engageTeamHabits1.Name = "engageTeamHabits1";
            this.engageTeamHabits1.Size = new Size(403, 171);
            this.engageTeamHabits1.TabIndex = 14;
            this.engageTeamHabits1.Title = "Step 2 : How do you keep your content?";
            this.engageTeamHabits1.ValidChanged += new EventHandler(this.engageMSTeamHabits1_ValidChanged);
            // 
            // WizardEngageTeamSolution
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.engageTeamHabits1);
            this.Controls.Add(this.labelDone);
            this.Controls.Add(this.engageSelectCollaborationTool1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.labelGuide);
            this.Name = "WizardEngageTeamSolution";
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
