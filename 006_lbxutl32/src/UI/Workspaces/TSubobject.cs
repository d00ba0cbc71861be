/*
 * A user control with a toolbar holding one Remove button above a CSubobj list. Loaddata and the
 * button each only forward to the list, which does the loading and removal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace lbxutl32.UI.Workspaces
{
    public class TSubobject : UserControl
    {
        private ToolStrip Tools;
        private ToolStripButton btnRemove;
        private CSubobj cSubobj1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposing the components container also disposes cSubobj1, because the list is created
        /// with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Tools = new System.Windows.Forms.ToolStrip();
            this.btnRemove = new System.Windows.Forms.ToolStripButton();
            this.cSubobj1 = new CSubobj(this.components);
            this.Tools.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tools
            // 
            this.Tools.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnRemove});
            this.Tools.Location = new System.Drawing.Point(1, 1);
            this.Tools.Name = "Tools";
            this.Tools.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.Tools.Size = new System.Drawing.Size(280, 25);
            this.Tools.TabIndex = 0;
            // 
            // btnRemove
            // 
            this.btnRemove.Image = global::lbxutl32.Properties.Resources.ic_Remove;
            this.btnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(70, 22);
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // cSubobj1
            // 
            this.cSubobj1.AllowDrop = true;
            this.cSubobj1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.cSubobj1.CheckBoxes = true;
            this.cSubobj1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cSubobj1.FullRowSelect = true;
            this.cSubobj1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.cSubobj1.Location = new System.Drawing.Point(1, 26);
            this.cSubobj1.MultiSelect = false;
            this.cSubobj1.Name = "cSubobj1";
            this.cSubobj1.OwnerDraw = true;
            this.cSubobj1.Size = new System.Drawing.Size(280, 159);
            this.cSubobj1.TabIndex = 1;
            this.cSubobj1.UseCompatibleStateImageBehavior = false;
            this.cSubobj1.View = System.Windows.Forms.View.Details;
            // 
            // TSubobject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.cSubobj1);
            this.Controls.Add(this.Tools);
            this.Name = "TSubobject";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(282, 186);
            this.Tools.ResumeLayout(false);
            this.Tools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// The loaddata.
        /// </summary>
        /// <param name="id">The id.</param>
        public void Loaddata(Int64 id, Boolean ftag)
        {
            // Both arguments are passed unchanged to the list's Loaddata.
            cSubobj1.Loaddata(id, ftag);
        }
        /// <summary>
        /// Removes the selected subobjects.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Clicking Remove acts on whatever the list currently has selected.
            cSubobj1.RemoveSelection();
        }
        public TSubobject()
        {
            InitializeComponent();

            // This runs after InitializeComponent, so the OfficePalette renderer replaces the
            // renderer implied by the designer's RenderMode setting.
            Tools.Renderer=  new ToolStripProfessionalRenderer(new veltatra.UI.OfficePalette());
        }
    }
}
