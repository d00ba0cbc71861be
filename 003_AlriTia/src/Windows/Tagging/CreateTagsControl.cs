/*
 * Collects properties for one or more new tags in sequence inside a parent form. LoadListToCreate
 * seeds the queue of names and puts the first one in the properties fields. Each OK validates the
 * fields, stores a PreTagDataContainer and moves to the next name by restoring the start snapshot
 * with that name. After the last name, every stored item is instantiated and passed to
 * CallbackMethod, and the parent form closes with OK. Cancel closes the form with Cancel, and the
 * stored items are not delivered.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using AlriTia.Controls.Tagging;
using AlriTia.Controls.Tagging.Manage;
using AlriTia.Extra;
using static AlriTia.Extra.MoreQuameLia;
using QuariVia.Data;
using TagType = AlriTia.Windows.ManageFacade.TagType;



namespace AlriTia.Windows.Tagging {
    /// <summary>
    /// <img src="AddTagsControl.png"/>
    /// </summary>
    [System.ComponentModel.ToolboxItem(false), Auxilliary.NoNeedForUIFacade]
    public class CreateTagsControl : UserControl {
        /// <summary>
        /// this event is triggered when the OK button is clicked and following the click the tag(s) has succesfully been
        /// been created.
        /// </summary>
        public EventHandler<CreateDataItemsEventArgs<ITag>> CallbackMethod;
        /// <summary>
        /// The lowercase name of this value is used in the count label text built by UpdateCount.
        /// </summary>
        private TagType mode;
        private readonly List<PreTagDataContainer> results = new List<PreTagDataContainer>();
        public TagType Mode {
            get { return mode; }
            set {
                mode = value;
                switch (value) {
                        case TagType.Workspaces:
                        break;
                        case TagType.Tags:
                        break;
                    }
            }
        }
        /// <summary>
        /// Taken in the constructor before any names are loaded. It is the state the fields go back
        /// to between queued items.
        /// </summary>
        private CreateTagsControl.SnapShot startSnapShot;
        /// <summary>
        /// Names still to be created. The head is the one currently shown.
        /// </summary>
        private List<string> toCreate;
        private bool multiMode;
        public CreateTagsControl() {
            InitializeComponent();
            backgroundPanel1.Background = Theme.Backgrounds.DialogBackgroundWithBorder;
            // The snapshot is taken after InitializeComponent, so it captures the freshly built
            // fields.
            startSnapShot = CreateTagsControl.SnapShot.TakeSnapShot(this);
            // Starts with one empty name, so multiMode is false and the name field begins blank.
            LoadListToCreate(new[] { "" });
        }
        /// <summary>
        /// At least one string is required because strings[0] is read. Only the name field is
        /// replaced, and the other current field values are kept. For example, {"a","b","c"} shows
        /// "a", and in Tags mode the label reads "You have 3 more tags to create." The label is
        /// only made visible after the first OK.
        /// </summary>
        public void LoadListToCreate(params string[] strings) {
            toCreate = new List<string>();
            toCreate.AddRange(strings);
            multiMode = strings.Length > 1;
            var snapShot = TagPropertiesControl.SnapShot.TakeSnapShot(tagPropertiesControl1);
            snapShot.nameField = strings[0];
            snapShot.Restore(tagPropertiesControl1);

            if (multiMode) {
                UpdateCount();
            }
        }
        public void PreSetName(string name) {
            tagPropertiesControl1.nameField.Text = name;
        }
        private void exCancelButton1_Click(object sender, EventArgs e) {
            if (ParentForm != null) {
                ParentForm.DialogResult = DialogResult.Cancel;
                ParentForm.Close();
            }
        }
        private void UpdateCount() {
            // The count includes the item currently shown.
            labelCount.Text = "You have " + toCreate.Count + " more " + mode.ToString().ToLower() + " to create.";
        }
        private void exOKButton1_Click(object sender, EventArgs e) {
            var container =TagPropertiesControl.SnapShot.TakeSnapShot(tagPropertiesControl1) ;
            
            // Invalid input leaves the queue and results untouched, so the user can correct the
            // same item.
            if(!IsInputValid(container)) {
                MessageBox.Show("Input is not valid", "Input error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            var preTag = new PreTagDataContainer();
            preTag.UpdateFromSnapShot(container);
            results.Add(preTag);    
            // The accepted name is dropped from the head, so toCreate[0] becomes the next one.
            toCreate.RemoveAt(0);
            if(toCreate.Count > 0) {
                // The fields are reset to the start state with the next name, so values from the
                // previous item do not carry over.
                startSnapShot.propertiesSnapShot.nameField = toCreate[0];
                startSnapShot.Restore(this);
                UpdateCount();
                labelCount.Visible = true;
            } else {
                if(CallbackMethod != null)
                    CallbackMethod(this, new CreateDataItemsEventArgs<ITag>
                    {
                        DialogResult = DialogResult.OK,
                        CreatedItems = results.ConvertAll<ITag>(tag => tag.Instantiate()),
                    });
                // Results are cleared whether or not a callback was attached.
                results.Clear();
                if(ParentForm != null) {
                    ParentForm.DialogResult = DialogResult.OK;
                    ParentForm.Close();
                }
                                
            }
            
                
            
        }
        private static bool IsInputValid(TagPropertiesControl.SnapShot snapShot) {
            // Valid means a non-empty name, no existing tag with that name according to TagExists,
            // and a selected category.
            return !string.IsNullOrEmpty(snapShot.nameField) && !QuariVia.Assistants.Tagging.Instance.TagExists(snapShot.nameField, false) && snapShot.categoryField.SelectedCategory != null;
        }
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        public class SnapShot : Extra.ISnapShot {
            /// <summary>
            /// Static, so all SnapShot instances share one lazily built default.
            /// </summary>
            public static Extra.ISnapShot defaultState;
            public Extra.ISnapShot DefaultState {
                get {
                    if(defaultState == null) {
                        defaultState = new SnapShot {
                                propertiesSnapShot = TagPropertiesControl.SnapShot.DefaultState,
                                PropertiesAdvancedSnapShot = DescriptionFieldControl.SnapShot.DefaultState
                        };
                    }
                    return defaultState;
                }
            }
            public bool IsDefaultState() {
                return PropertiesAdvancedSnapShot.IsDefaultState() && propertiesSnapShot.IsDefaultState();
            }
            /// <summary>
            /// Instances come only from TakeSnapShot or the DefaultState initializer.
            /// </summary>
            private SnapShot() { }
            /// <summary>
            /// Restores the state of the given CreateTagsControl.
            /// </summary>
            /// <param name="target">The target CreateTagsControl.</param>
            public void Restore(CreateTagsControl target) {
                target.SuspendLayout();
                // Only the properties part is restored. Layout is suspended around it and then
                // resumed without forcing a layout pass.
                propertiesSnapShot.Restore(target.tagPropertiesControl1);
                target.ResumeLayout(false);
            }
            public static CreateTagsControl.SnapShot TakeSnapShot(CreateTagsControl host) {
                // Only propertiesSnapShot is filled in here, and PropertiesAdvancedSnapShot is
                // left unset.
                return new SnapShot {
                        propertiesSnapShot = TagPropertiesControl.SnapShot.TakeSnapShot(host.tagPropertiesControl1)
                };
            }
            public TagPropertiesControl.SnapShot propertiesSnapShot { get; set; }
            public DescriptionFieldControl.SnapShot PropertiesAdvancedSnapShot { get; set; }
        }
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
        private AlriTia.Controls.Tagging.Manage.TagPropertiesControl tagPropertiesControl1;
        private AlriTia.SimpleControls.Buttons.ExOKButton exOKButton1;
        private AlriTia.Controls.Simple.Buttons.ExCancelButton exCancelButton1;
        private System.Windows.Forms.Label labelCount;
        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent() {
            this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
            this.labelCount = new System.Windows.Forms.Label();
            this.exOKButton1 = new AlriTia.SimpleControls.Buttons.ExOKButton();
            this.exCancelButton1 = new AlriTia.Controls.Simple.Buttons.ExCancelButton();
            this.tagPropertiesControl1 = new AlriTia.Controls.Tagging.Manage.TagPropertiesControl();
            this.backgroundPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.labelCount);
            this.backgroundPanel1.Controls.Add(this.exOKButton1);
            this.backgroundPanel1.Controls.Add(this.exCancelButton1);
            this.backgroundPanel1.Controls.Add(this.tagPropertiesControl1);
            this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Size = new System.Drawing.Size(243, 172);
            this.backgroundPanel1.TabIndex = 0;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // labelCount
            // 
            this.labelCount.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelCount.Location = new System.Drawing.Point(5, 139);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(106, 27);
            this.labelCount.TabIndex = 5;
            this.labelCount.Text = "You have X more tags to create";
            this.labelCount.Visible = false;
            // 
            // exOKButton1
            // 
            this.exOKButton1.BackColor = System.Drawing.Color.Transparent;
            this.exOKButton1.Caption = "OK";
            this.exOKButton1.Location = new System.Drawing.Point(117, 142);
            this.exOKButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exOKButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exOKButton1.Name = "exOKButton1";
            this.exOKButton1.Size = new System.Drawing.Size(55, 24);
            this.exOKButton1.TabIndex = 3;
            this.exOKButton1.Click += new System.EventHandler(this.exOKButton1_Click);
            // 
            // exCancelButton1
            // 
            this.exCancelButton1.BackColor = System.Drawing.Color.Transparent;
            this.exCancelButton1.Caption = "Cancel";
            this.exCancelButton1.Location = new System.Drawing.Point(178, 142);
            this.exCancelButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exCancelButton1.Name = "exCancelButton1";
            this.exCancelButton1.Size = new System.Drawing.Size(55, 24);
            this.exCancelButton1.TabIndex = 2;
            this.exCancelButton1.Click += new System.EventHandler(this.exCancelButton1_Click);
            // 
            // tagPropertiesControl1
            // 
            this.tagPropertiesControl1.Location = new System.Drawing.Point(3, 19);
            this.tagPropertiesControl1.MinimumSize = new System.Drawing.Size(237, 103);
            this.tagPropertiesControl1.Name = "tagPropertiesControl1";
            this.tagPropertiesControl1.Size = new System.Drawing.Size(237, 124);
            this.tagPropertiesControl1.TabIndex = 0;
            // 
            // CreateTagsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel1);
            this.Name = "CreateTagsControl";
            this.Size = new System.Drawing.Size(243, 172);
            this.backgroundPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
