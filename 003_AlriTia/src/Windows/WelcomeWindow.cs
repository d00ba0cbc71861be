/*
 * Shows a Getting Started dialog of up to six tip rows, each made of a link label, a tip icon and
 * a completion marker. The constructor builds the layout, paints the panels, gathers each row's
 * three controls into parallel lists by row index, and has LoadContent fill the rows from
 * TextsResources and Configuration. Link clicks open absolute URIs through ProcessAssistant or
 * dispatch named actions to UIFacade dialogs, so SetUIFacade must have run before a named link is
 * clicked. The checkbox writes its state straight to Configuration.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Assistants.Tips;
using QuariVia.Presentations;
using AlriTia.Auxilliary;
using AlriTia.Windows.Abstracts;
using UIInfrastructure;
using UIInfrastructure.Strategies;

namespace AlriTia.Windows
{
    [UIFacadeAssigned(true)]
    [UsingUIFacade(true)]
    public partial class WelcomeWindow : DialogBase, IUseUIFacade
    {
        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
        }

        /// <summary>
        /// Parallel lists: row i always uses linksAreas[i], completedPictureBoxes[i] and
        /// pictureBoxTipIcon[i], so all three must keep the same order and length.
        /// </summary>
        private List<LinkLabel> linksAreas;
        private List<PictureBox> completedPictureBoxes;
        private List<PictureBox> pictureBoxTipIcon;

        /// <summary>
        /// Set to true whenever an instance is constructed.
        /// </summary>
        public static bool Active { get; private set; }

        public WelcomeWindow()
        {
            Active = true;

            InitializeComponent();
            backgroundPanel2.Background = FactoryBackgrounds.BoundedBox(Color.White);
            backgroundPanel.Background = FactoryBackgrounds.BoundedBox(Color.White);
            windowButtonsPanel.Background = FactoryBackgrounds.NoBackground;

            // One Background instance is shared by all six tip-row panels.
            Background bg = FactoryBackgrounds.GradientBGLayeredBoxed(Color.FromArgb(236, 244, 255), Color.FromArgb(196, 217, 247), LinearGradientMode.Vertical, Color.FromArgb(151, 171, 202), Color.FromArgb(240, 246, 253));

            backgroundPanel3.Background = bg;
            backgroundPanel4.Background = bg;
            backgroundPanel5.Background = bg;
            backgroundPanel6.Background = bg;
            backgroundPanel7.Background = bg;
            backgroundPanel8.Background = bg;

            // Replaces the designer's placeholder guide text.
            labelGuide.Text = TextsResources.Instance.GetGuidingText(GuidingTextENUM.ID_InternalCommunicationPlatform);


            linksAreas = new List<LinkLabel>()
            {
                linkLabel1,
                linkLabel2,
                linkLabel3,
                linkLabel4,
                linkLabel5,
                linkLabel6
            };

            completedPictureBoxes = new List<PictureBox>()
            {
                pictureBoxCompleted1,
                pictureBoxCompleted2,
                pictureBoxCompleted3,
                pictureBoxCompleted4,
                pictureBoxCompleted5,
                pictureBoxCompleted6
            };

            pictureBoxTipIcon = new List<PictureBox>()
            {
                pictureBoxTipIcon1,
                pictureBoxTipIcon2,
                pictureBoxTipIcon3,
                pictureBoxTipIcon4,
                pictureBoxTipIcon5,
                pictureBoxTipIcon6
            };

            // Must come after the three lists are built, because LoadContent indexes into them.
            LoadContent();
            // The designer already wired CheckedChanged, so if this changes the value the handler
            // runs and writes the same value back to Configuration.
            checkBoxGettingStarted.Checked = Configuration.Instance.GettingStarted;

            this.Load += WelcomeWindow_Load;
        }

        private void WelcomeWindow_Load(object sender, System.EventArgs e)
        {
            if (General.IsFormOpened(this))
            {
                System.Diagnostics.Debug.WriteLine(GetType().Name + " already opened", "Load");
            }
        }

        /// <summary>
        /// Fills rows in the order the tips arrive and stops after the sixth; with fewer tips, the
        /// remaining rows keep their designer placeholder text and icons.
        /// </summary>
        private void LoadContent()
        {
            var guidingTips = TextsResources.Instance.GetGettingStartedContent();

            int index = 0;
            string text;
            foreach (var item in guidingTips)
            {
                if(index >= linksAreas.Count)
                {
                    break;
                }


                // Example: Text "Tag your mail" and ActionText "Manage" give "Tag your mail
                // Manage"; LastIndexOf finds "Manage" at 14, so characters 14 to 19 become the
                // link, carrying item.Action as its data.
                text = string.Format("{0} {1}", item.Text, item.ActionText);
                linksAreas[index].Text = text;

                if (item.HasAction && !string.IsNullOrEmpty(item.ActionText))
                    linksAreas[index].Links.Add(text.LastIndexOf(item.ActionText), item.ActionText.Length, item.Action);


                pictureBoxTipIcon[index].Image = Proxies.UIProxyIconsLibrary.Instance.GetIcon(item.TipIcon);
                // Step numbers are zero-based, matching the row index.
                completedPictureBoxes[index].Visible = Configuration.Instance.PassedGettinsStartedStep(index);

                index++;


            }

        }

        private void exCloseButton1_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void label1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // LinkData is the item.Action value attached in LoadContent.
            string link = e.Link.LinkData.ToString();


            // Absolute URIs are opened as processes; any other string is treated as an action
            // name.
            if (System.Uri.IsWellFormedUriString(link, System.UriKind.Absolute))
            {
                Statistics.RecordedActionENUM recordType = TextsResources.Instance.GetURLAction(link);

                ProcessAssistant.Instance.Start(link);
              
            }
            else
            {
             
                // Only "Manage" and "Tags Suggestion Wizard" open a dialog; every other name
                // leaves the window unchanged.
                switch (link)
                {
                    case "Manage":
                        UIFacade.Dialogs.ManageBusinessTagsAndWorkspaces(false, null, false, true);
                        break;
                    case "Tags Suggestion Wizard":
                        UIFacade.Dialogs.ManageTagsWizard();
                        break;
                    case "Feedback":

                        break;
                    case "Share":
                        break;

                    default:

                        break;
                }
             
            }
        }

        private void labelGuide_Click(object sender, System.EventArgs e)
        {

        }

        private void pictureBoxCompleted2_Click(object sender, System.EventArgs e)
        {

        }

        private void checkBoxGettingStarted_CheckedChanged(object sender, System.EventArgs e)
        {
            // Persists the choice as soon as it changes, without waiting for the dialog to close.
            Configuration.Instance.GettingStarted = checkBoxGettingStarted.Checked;
        }
    }
}
