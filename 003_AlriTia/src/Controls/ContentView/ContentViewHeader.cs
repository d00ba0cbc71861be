/*
 * Shows a header strip for a content view: a picture, a caption link, an edit button, a sharing
 * link and an overview line, all filled from one data element. LoadElement picks what to show by
 * the element's runtime type: contacts get their own picture and overview text, while other
 * elements get the edit button, sharing info and a clickable caption. The loaded element is kept
 * so that ReloadElement, the edit button and the caption link all act on it later. SetUIFacade
 * must be called before the edit button is clicked, because the dialog is opened through that
 * facade.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using QuariVia.Assistants;
using QuariVia.Data;

using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons;
using static AlriTia.Windows.DialogsAssistant;

namespace AlriTia.Controls.ContentView {
    /// <summary>
    /// Dialog Container Control.
    /// </summary>
    [Auxilliary.UsingUIFacade(true)]
    [Auxilliary.UIFacadeAssigned(true)]
    public class ContentViewHeader : UserControl, IUseUIFacade {
        #region Constants
        /// <summary>
        /// Base tooltip text for the caption; for tags, LoadElement appends a list of
        /// sub-workspaces to it.
        /// </summary>
        private const string toolTipOpenPage = "Click here to open Workspace Web Page";
        #endregion

        #region Properties
        /// <summary>
        /// Only SetUIFacade assigns this; exEdit1_Click dereferences it, so it stays null until
        /// SetUIFacade is called.
        /// </summary>
        public UIFacade UIFacade {
            get { return this.uifacade; }
            private set { this.uifacade = value; }
        }
        #endregion

        #region Gui
        /// <summary>
        /// Background.
        /// </summary>
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
        /// <summary>
        /// Picture Right.
        /// </summary>
        private PictureBox pictureBox1;
        /// <summary>
        /// Picture Left.
        /// </summary>
        private PictureBox pictureBox2;
        /// <summary>
        /// Primary Label.
        /// </summary>
        private LinkLabel linkLabelCaption;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        private AlriTia.Controls.Complex.Workspace.SharedWithLinkControl sharedWithControl1;
        private Label labelOverview;
        private AlriTia.SimpleControls.Buttons.ExEdit exEdit1;
        private ToolTip toolTip1;
        #endregion
        #region Backend Variables
        /// <summary>
        /// Element from the last LoadElement call; it is null until then, and ReloadElement, both
        /// click handlers and the dialog callback rely on it.
        /// </summary>
        private QuariVia.Data.IData currentElement;
        #endregion

        #region Constructor -> ContentViewHeader()
        /// <summary>
        /// Create a new ContentBar Containtainer.
        /// </summary>
        public ContentViewHeader() {
            // Must run first, because it creates backgroundPanel1, which the next line styles.
            InitializeComponent();
            backgroundPanel1.Background = UIInfrastructure.Strategies.FactoryBackgrounds
                                .GradientBGWithPicture(Color.FromArgb(90, 130, 185),
                                Color.FromArgb(117, 159, 216),
                                System.Drawing.Drawing2D.LinearGradientMode.Horizontal,
                                Properties.Resources.profile_banner_right,
                                UIInfrastructure.Strategies.FactoryBackgrounds.PictureAlignment.AnchorRight);
        }
        #endregion

        #region Method -> LoadElement(IData element)
        /// <summary>
        /// LoadElement
        /// </summary>
        /// <param name="element"></param>
        public void LoadElement(QuariVia.Data.IData element) {
            // Each exit path below calls ResumeLayout to pair with this call, including the early
            // return for contacts.
            this.SuspendLayout();

            // A null element throws here, before any state is changed.
            linkLabelCaption.Text = element.Caption;
            this.currentElement = element;

            //------------------ ContactClass -------------------------
            QuariVia.Data.ContactClass contact = element as QuariVia.Data.ContactClass;
            if (contact != null) {
                // A zero-length link area makes the caption plain text, so contacts never open the
                // workspace page.
                linkLabelCaption.LinkArea = new LinkArea(0, 0);
                this.exEdit1.Visible = false;

                // A PictureID of 0 means no picture; a cache miss that returns null also falls
                // back to the default avatar.
                if (contact.PictureID != 0L)
                    pictureBox2.Image = Proxies.PicturesCache.Instance.GetPicture(contact.PictureID) ?? AlriTia.Properties.Resources.profile_avatar;
                else
                    pictureBox2.Image = AlriTia.Properties.Resources.profile_avatar;

                this.sharedWithControl1.Visible = false;

                string overview = contact.Overview();
                // The overview label appears only when the contact has non-empty overview text;
                // otherwise it is hidden so no stale text remains.
                if (!string.IsNullOrEmpty(overview)) {
                    this.labelOverview.Visible = true;
                    this.labelOverview.Text = overview;
                }
                else {
                    this.labelOverview.Visible = false;
                }

                // Needed here too, since the return skips the ResumeLayout at the end of the
                // method.
                this.ResumeLayout();
                return;
            }
            // else

            //------------------ TagClass -------------------------
            this.exEdit1.Visible = true;
            // Resets the image so a picture from a previously loaded contact does not stay on
            // screen.
            pictureBox2.Image = AlriTia.Properties.Resources.profile_avatar;

            this.labelOverview.Visible = false;

            this.sharedWithControl1.Visible = true;
            QuariVia.Data.IShareWith contentWith = element as QuariVia.Data.IShareWith;
            if (contentWith != null) {
                this.sharedWithControl1.Visible = true;
                QuariVia.Data.BaseContentClass content = element as QuariVia.Data.BaseContentClass;
                // Elements that share but are not BaseContentClass pass sender 0.
                long senderID = (content != null) ? content.SenderID : 0L;

                this.sharedWithControl1.LoadElement(contentWith, senderID);
            }
            else {
                this.sharedWithControl1.Visible = false;
            }

            QuariVia.Data.ITag tag = element as QuariVia.Data.ITag;
            if (tag != null) {
                // For tags the link covers the whole caption; for example, a caption of "Team"
                // gives LinkArea(0, 4).
                linkLabelCaption.LinkArea = new LinkArea(0, linkLabelCaption.Text.Length);
                pictureBox2.Image = AlriTia.Properties.Resources.profile_avatar;

                // The tooltip is the base text followed by the tag's sub-workspaces, each
                // converted to text, under a "Contained Subworkspaces" heading.
                toolTip1.SetToolTip(linkLabelCaption, toolTipOpenPage + TextTransformer.BuildListString<QuariVia.Data.ITag>(
                                                            tag.SubWorkspaces,
                                                            AlriTia.Extra.MoreQuameLia.Converters.TagToString,
                                                            "\n\nContained Subworkspaces:",
                                                            string.Empty));
            }
            else {
                // Resets the tooltip so a previous tag's sub-workspace list does not linger.
                toolTip1.SetToolTip(linkLabelCaption, toolTipOpenPage);
            }

            this.ResumeLayout();
        }
        #endregion

        #region Method -> ReloadElement()
        /// <summary>
        /// Reload the element according to the last LoadElement call
        /// </summary>
        public void ReloadElement() {
            // Rebuilds the header from the stored element; if LoadElement was never called, this
            // passes null and LoadElement throws.
            this.LoadElement(currentElement);
        }
        #endregion

        #region Method -> exEdit1_Click(object sender, EventArgs e)
        private void exEdit1_Click(object sender, EventArgs e) {
            // Only TagClass elements open the dialog; for any other element the click is ignored.
            if (!(this.currentElement is QuariVia.Data.TagClass))
                return;

            // Open Dialog
            this.UIFacade.ManageFacade.ModifyWorkspaceDialog(System.IntPtr.Zero, true, (QuariVia.Data.TagClass)this.currentElement, OnWorkspaceModified);
        }
        #endregion
        #region Method -> OnWorkspaceModified(object sender, DialogResultEventArgs e)
        /// <summary>
        /// Callback from the modify dialog; the header is refreshed only when the user confirms
        /// with OK.
        /// </summary>
        void OnWorkspaceModified(object sender, DialogResultEventArgs e) {
            if (e.DialogResult != DialogResult.OK)
                return;

            this.ReloadElement();
        }
        #endregion
        #region Method -> label1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        private void label1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Uses the discussions page by default; elements whose ObjectID is Documents switch to
            // the documents page below.
            string webURL = QuariVia.Assistants.Tagging.Instance.GetWorkspaceDiscussionsUrl(currentElement.ID);

            if (this.currentElement.ObjectID == (long)SystemObjects.Documents)
                webURL = QuariVia.Assistants.Tagging.Instance.GetWorkspaceDocumentsUrl(currentElement.ID);

            // Only a well-formed absolute URL is launched; anything else, including an empty
            // string, shows the unavailable message instead.
            if (Uri.IsWellFormedUriString(webURL, UriKind.Absolute)) {
                ProcessAssistant.Instance.Start(webURL);
            } else {
                MessageBox.Show("The web page for the workspace is currently unavailable. Please try again later.", "Workspace Web Page Unavailable", MessageBoxButtons.OK);
            }
        }
        #endregion

        #region Initialize Component
        ///<summary>
        ///Required designer variable.
        ///</summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose( bool disposing )
      {
         // Frees designer components, such as the tooltip, only on explicit disposal, not during
         // finalization.
         if( disposing && (components != null) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }


    #region Windows Form Designer generated code

      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
            this.components = new System.ComponentModel.Container();
            this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.linkLabelCaption = new System.Windows.Forms.LinkLabel();
            this.exEdit1 = new AlriTia.SimpleControls.Buttons.ExEdit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.sharedWithControl1 = new AlriTia.Controls.Complex.Workspace.SharedWithLinkControl();
            this.labelOverview = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.backgroundPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.flowLayoutPanel2);
            this.backgroundPanel1.Controls.Add(this.flowLayoutPanel1);
            this.backgroundPanel1.Controls.Add(this.pictureBox2);
            this.backgroundPanel1.Controls.Add(this.pictureBox1);
            this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Size = new System.Drawing.Size(550, 45);
            this.backgroundPanel1.TabIndex = 0;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel2.Controls.Add(this.linkLabelCaption);
            this.flowLayoutPanel2.Controls.Add(this.exEdit1);
            this.flowLayoutPanel2.Location = new System.Drawing.Point(62, 3);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.flowLayoutPanel2.Size = new System.Drawing.Size(362, 19);
            this.flowLayoutPanel2.TabIndex = 5;
            // 
            // linkLabelCaption
            // 
            this.linkLabelCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabelCaption.AutoSize = true;
            this.linkLabelCaption.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.linkLabelCaption.ForeColor = System.Drawing.Color.White;
            this.linkLabelCaption.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabelCaption.LinkColor = System.Drawing.Color.White;
            this.linkLabelCaption.Location = new System.Drawing.Point(3, 3);
            this.linkLabelCaption.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.linkLabelCaption.MaximumSize = new System.Drawing.Size(200, 16);
            this.linkLabelCaption.Name = "linkLabelCaption";
            this.linkLabelCaption.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.linkLabelCaption.Size = new System.Drawing.Size(71, 13);
            this.linkLabelCaption.TabIndex = 2;
            this.linkLabelCaption.TabStop = true;
            this.linkLabelCaption.Text = "linklabel1";
            this.toolTip1.SetToolTip(this.linkLabelCaption, ContentViewHeader.toolTipOpenPage);
            this.linkLabelCaption.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.label1_LinkClicked);
            // 
            // exEdit1
            // 
            this.exEdit1.BackColor = System.Drawing.Color.Transparent;
            this.exEdit1.Location = new System.Drawing.Point(80, 1);
            this.exEdit1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.exEdit1.MaximumSize = new System.Drawing.Size(20, 18);
            this.exEdit1.MinimumSize = new System.Drawing.Size(20, 18);
            this.exEdit1.Name = "exEdit1";
            this.exEdit1.ShowFocus = false;
            this.exEdit1.Size = new System.Drawing.Size(20, 18);
            this.exEdit1.TabIndex = 9;
            this.exEdit1.Click += new System.EventHandler(this.exEdit1_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.Controls.Add(this.sharedWithControl1);
            this.flowLayoutPanel1.Controls.Add(this.labelOverview);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(62, 25);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(473, 16);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // sharedWithControl1
            // 
            this.sharedWithControl1.ActiveLinkColor = System.Drawing.Color.Red;
            this.sharedWithControl1.AsLink = true;
            this.sharedWithControl1.AutoSize = true;
            this.sharedWithControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.sharedWithControl1.LinkArea = new System.Windows.Forms.LinkArea(0, 10);
            this.sharedWithControl1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.sharedWithControl1.LinkColor = System.Drawing.Color.White;
            this.sharedWithControl1.Location = new System.Drawing.Point(3, 3);
            this.sharedWithControl1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.sharedWithControl1.Name = "sharedWithControl1";
            this.sharedWithControl1.Size = new System.Drawing.Size(55, 13);
            this.sharedWithControl1.TabIndex = 4;
            this.sharedWithControl1.TabStop = true;
            this.sharedWithControl1.Text = "linkLabel1";
            // 
            // labelOverview
            // 
            this.labelOverview.AutoSize = true;
            this.labelOverview.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelOverview.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOverview.ForeColor = System.Drawing.Color.White;
            this.labelOverview.Location = new System.Drawing.Point(64, 3);
            this.labelOverview.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.labelOverview.MaximumSize = new System.Drawing.Size(200, 16);
            this.labelOverview.Name = "labelOverview";
            this.labelOverview.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            this.labelOverview.Size = new System.Drawing.Size(45, 13);
            this.labelOverview.TabIndex = 6;
            this.labelOverview.Text = "label2";
            this.labelOverview.Visible = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::AlriTia.Properties.Resources.profile_avatar;
            this.pictureBox2.Location = new System.Drawing.Point(17, 3);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(38, 38);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 1;
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
            this.pictureBox1.Image = global::AlriTia.Properties.Resources.profile_banner_right;
            this.pictureBox1.Location = new System.Drawing.Point(430, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(120, 45);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // ContentViewHeader
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel1);
            this.Name = "ContentViewHeader";
            this.Size = new System.Drawing.Size(550, 45);
            this.backgroundPanel1.ResumeLayout(false);
            this.backgroundPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

      }
    #endregion
    #endregion

      #region IUseUIFacade Members
      /// <summary>
      /// Backing field for UIFacade.
      /// </summary>
      UIFacade uifacade;

      #endregion
      #region IUseUIFacade Methods
      /// <summary>
      /// Stores the facade used to open dialogs; the edit button depends on it being set.
      /// </summary>
      public void SetUIFacade(UIFacade facade) {
          this.UIFacade = facade;
      }

      #endregion
   }
}
