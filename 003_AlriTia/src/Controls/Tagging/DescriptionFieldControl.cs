/*
 * A WinForms user control that shows a "Description" caption above a multiline text box anchored
 * on all sides. Its text is read and written through Description, and LoadText fills it through
 * the nested SnapShot class, which holds one string and copies it back into a target's text box.
 * EnabledChanged is wired up in InitializeComponent, so that enabling or disabling the control
 * also enables or disables both child controls.
 */
using System;
using System.Windows.Forms;
using AlriTia.Extra;
using AlriTia.SimpleControls;

namespace AlriTia.Controls.Tagging
{
    public class DescriptionFieldControl : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label label3;
        private ExTextBox descriptionField;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only when disposing is true, and the base class is
            // disposed in either case.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label3 = new System.Windows.Forms.Label();
            descriptionField = new ExTextBox();
            this.SuspendLayout();
            // 
            // label3
            // 
            label3.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label3.ForeColor = System.Drawing.Color.FromArgb(30, 54, 88);
            label3.Location = new System.Drawing.Point(5, 2);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(60, 13);
            label3.TabIndex = 8;
            label3.Text = "Description";
            // 
            // descriptionField
            // 
            descriptionField.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            descriptionField.AutoStandBy = false;
            descriptionField.BackColor = System.Drawing.Color.Transparent;
            descriptionField.Location = new System.Drawing.Point(6, 18);
            descriptionField.MinimumSize = new System.Drawing.Size(20, 20);
            descriptionField.Multiline = true;
            descriptionField.Name = "descriptionField";
            descriptionField.ReadOnly = false;
            descriptionField.SelectedText = "";
            descriptionField.SelectionLength = 0;
            descriptionField.SelectionStart = 0;
            descriptionField.Size = new System.Drawing.Size(188, 59);
            descriptionField.StandByText = null;
            descriptionField.TabIndex = 11;
            // 
            // DescriptionFieldControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(descriptionField);
            this.Controls.Add(label3);
            this.MinimumSize = new System.Drawing.Size(200, 70);
            this.Name = "DescriptionFieldControl";
            this.Size = new System.Drawing.Size(200, 85);
            this.EnabledChanged += new System.EventHandler(this.DescriptionFieldControl_EnabledChanged);
            this.ResumeLayout(false);

        }

        public DescriptionFieldControl()
        {
            InitializeComponent();
        }

        public string Description
        {
            get
            {
                return descriptionField.Text;
            }
            set
            {
                descriptionField.Text = value;
            }
        }

        public void LoadText(string description)
        {
            // The text is set by restoring a new snapshot, the same path that any saved SnapShot
            // uses.
            SnapShot.CreateSnapShot(description).Restore(this);
        }

        private void DescriptionFieldControl_EnabledChanged(object sender, EventArgs e)
        {
            // Both children follow the control's own Enabled value, because the handler copies it
            // on each change.
            label3.Enabled = this.Enabled;
            descriptionField.Enabled = this.Enabled;
        }

        public class SnapShot : ISnapShot
        {
            public static SnapShot defaultState;
            private SnapShot()
            {
            }
            public void Restore(DescriptionFieldControl target)
            {
                // A nested class can reach the target's private text box directly.
                target.descriptionField.Text = descriptionField;
            }
            public static SnapShot TakeSnapShot(DescriptionFieldControl host)
            {
                return new SnapShot()
                {
                    descriptionField = host.Description
                };
            }

            public string descriptionField { get; set; }
            public static SnapShot CreateSnapShot(string description)
            {
                return new SnapShot()
                {
                    descriptionField = description
                };
            }

            public static SnapShot DefaultState
            {
                get
                {
                    // The empty snapshot is built on first read and then shared, and assigning
                    // null to the public field makes the next read build it again.
                    if (defaultState == null)
                    {
                        defaultState = new SnapShot()
                        {
                            descriptionField = string.Empty
                        };
                    }
                    return defaultState;
                }
            }

            public bool IsDefaultState()
            {
                // A snapshot made from a null string throws here instead of returning false.
                return descriptionField.Equals(string.Empty);
            }
        }
    }
}
