/*
 * Shows a help sidebar with two modes. In how-to mode, the navigation image buttons pick a topic
 * ID, ShowHelpItem fetches HowToClass items from GetStartedAssisant into stringsListBox1, and
 * selecting an entry shows its details and image below the list. In question mode, entered through
 * ShowAQ, the list shows the user's questions, and a text box and Submit button above it add new
 * ones. The qaMode flag records which mode is showing, and switching modes moves panel2 down or up
 * by 20 pixels to open or close room for the ask row. lastClickedButton tracks which navigation
 * button is outlined.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure;
using UIInfrastructure.Strategies;
using AlriTia.Auxilliary;
using AlriTia.Properties;
using QuariVia.Data.Classes;
using QuariVia.Assistants;

namespace AlriTia.SideBar.WorkspacesFeed
{
    [UsingUIFacade(true)]
    [ToolboxItem(false)]
    [UIFacadeAssigned(true)]
    public partial class SidebarHelpPanel : UserControl, IUseUIFacade
    {
        /// <summary>
        /// To keep track of the active button in the navigation bar
        /// </summary>
        ExImageButton lastClickedButton;

        readonly List<LinkLabel> links;
        /// <summary>
        /// Starts as a 1x1 bitmap so that the first Dispose call, in
        /// stringsListBox1_SelectedIndexChanged or in Dispose, always has an object to release. It
        /// is replaced whenever an item with an image is selected.
        /// </summary>
        private Image inactiveImage = new Bitmap(1, 1);
        public SidebarHelpPanel()
        {
            InitializeComponent();
            if (!DesignMode)
                backgroundPanel.Background = FactoryBackgrounds.GradientBG(Color.FromArgb(196, 217, 244), Color.FromArgb(205, 221, 245), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            Bitmap img = Properties.Resources.actions_menu_drilldown;
            // Makes the magenta pixels of the drill-down icon transparent and replaces the image
            // the designer assigned.
            img.MakeTransparent(Color.Magenta);
            pictureBoxDrillDown.Image = img;


            links = new List<LinkLabel> { labelTask1, labelTask2, labelTask3, labelTask4, labelTask5, labelTask6 };
            // exImageButton7 starts as the active button because Load shows ShowHelpCloud, the
            // same topic that button opens.
            lastClickedButton = exImageButton7;
            lastClickedButton.OutlineNormalPenColor = Color.DodgerBlue;
        }

        /// <summary>
        /// Raised when the user clicks on the drill down arrow on the right corner 
        /// to switch to the context bar
        /// </summary>
        public event EventHandler Close;
        public void InvokeClose(EventArgs e)
        {
            // Copies the delegate to a local first, so a handler removed between the null check
            // and the call cannot cause a null reference.
            var handler = Close;
            if (handler != null) 
                handler(this, e);
        }


        public UIFacade UIFacade { get; private set; }
        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
        }

        /// <summary>
        /// Both exTextButton1 and pictureBoxDrillDown use this handler, so either one raises Close.
        /// </summary>
        private void exButton_ToContextBar(object sender, EventArgs e)
        {
            InvokeClose(e);
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            ShowHelpCloud();
        }
        private void mainMenuButton_Click(object sender, EventArgs e)
        {
            AlriTia.Data.Menus.MainMenu.GenerateMenu(mainMenuButton, "OutlookControl", this.UIFacade);
        }

        private bool _loaded = false;
        /// <summary>
        /// The _loaded flag makes repeated Load events do nothing. The DesignMode check returns
        /// before the flag is set, so the designer never triggers a help query.
        /// </summary>
        private void SidebarHelpPanel_Load(object sender, EventArgs e)
        {
            if (_loaded)
                return;

            if (DesignMode)
                return;

            _loaded = true;
            ShowHelpCloud();
        }
        private void ShowHelpOutlook()
        {
            ShowHelpItem(0L);
        }



        private void ShowHelpCloud()
        {
            ShowHelpItem(1L);
        }

        bool qaMode = false;
        /// <summary>
        /// When leaving question mode, this undoes ShowAQ's layout shift. For example, panel2 sits
        /// at Top 105 with Height 255 in the designer, moves to 125 and 235 in question mode, and
        /// returns to 105 and 255 here. Setting SelectedIndex to 0 makes SelectedIndexChanged show
        /// the first item's details. If the assistant returns null, list is null and the list box
        /// keeps its previous rows.
        /// </summary>
        private void ShowHelpItem(long objectID)
        {
            if (qaMode)
            {
                exTextButtonAsk.Visible = false;
                exTextBoxAsk.Visible = false;
                stringsListBox1.Location = new Point(0, 0);
                panel2.Location = new Point(panel2.Left, panel2.Top - 20);
                panel2.Height += 20;

 
            }
            qaMode = false;
            list = GetStartedAssisant.Instance.GenerateHowTo(objectID);
            if (list != null)
            {
                stringsListBox1.PopulateAllItemsList(list.ConvertAll<string>(item => item.Text));
                if (list.Count > 0)
                    stringsListBox1.SelectedIndex = 0;
            }
            return;
        }



        private void ShowHelpMeeting()
        {
            ShowHelpItem((long)SystemObjects.Meetings);
        }

        private void ShowHelpDocument()
        {
            ShowHelpItem((long)SystemObjects.Documents);
        }
        private void ShowHelpShell()
        {
            ShowHelpItem(999L);
        }
        private List<HowToClass> list;
        private void labelTask2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {

        }

        private Image clearImage;

        /// <summary>
        /// Each navigation handler first clears the outline of the previously active button, then
        /// outlines the new one. Reversing those two steps would clear the new button's highlight
        /// instead.
        /// </summary>
        private void exImageButton6_Click(object sender, EventArgs e)
        {
            ShowHelpOutlook();
            lastClickedButton.OutlineNormalPenColor = Color.Transparent;
            lastClickedButton = exImageButton6;
            lastClickedButton.OutlineNormalPenColor = Color.DodgerBlue;

        }

        private void exImageButton2_Click(object sender, EventArgs e)
        {
            ShowHelpMeeting();
            lastClickedButton.OutlineNormalPenColor = Color.Transparent;
            lastClickedButton = exImageButton2;
            lastClickedButton.OutlineNormalPenColor = Color.DodgerBlue;
        }

        private void exImageButton3_Click(object sender, EventArgs e)
        {
            ShowHelpDocument();
            lastClickedButton.OutlineNormalPenColor = Color.Transparent;
            lastClickedButton = exImageButton3;
            lastClickedButton.OutlineNormalPenColor = Color.DodgerBlue;
        }

        private void exImageButton5_Click(object sender, EventArgs e)
        {
            ShowHelpShell();
            lastClickedButton.OutlineNormalPenColor = Color.Transparent;
            lastClickedButton = exImageButton5;
            lastClickedButton.OutlineNormalPenColor = Color.DodgerBlue;
        }


        private void exImageButton7_Click(object sender, EventArgs e)
        {
            ShowHelpCloud();
            lastClickedButton.OutlineNormalPenColor = Color.Transparent;
            lastClickedButton = exImageButton7;
            lastClickedButton.OutlineNormalPenColor = Color.DodgerBlue;
        }

        /// <summary>
        /// Index -1 only changes the display when the list is empty. In question mode, the index is
        /// looked up in currentQuestionsIDsList. Otherwise it indexes list, whose order matches the
        /// rows because the rows were built from list with ConvertAll.
        /// </summary>
        private void stringsListBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (stringsListBox1.SelectedIndex == -1)
            {
                if (stringsListBox1.Items.Count == 0)
                {
                    pictureBox.Visible = false;
                    panel1.Location = new Point(0, 0);
                    labelDetails.Text = "Not available.";
                }
                return;
            }


            if (qaMode)
            {
                string answer = GetStartedAssisant.Instance.GetAnswer(currentQuestionsIDsList[stringsListBox1.SelectedIndex]);
                pictureBox.Visible = false;
                panel1.Location = new Point(0, 0);
                labelDetails.Text = !String.IsNullOrEmpty(answer) ? answer : "Answer not available yet.";
                return;

            }
            


            if (list == null)
                return;
            HowToClass howTo = list[stringsListBox1.SelectedIndex];
            if (howTo == null)
                return;
            labelDetails.Text = howTo.Details;

            if (howTo.Image == null)
            {
                pictureBox.Visible = false;
                panel1.Location = new Point(0, 0);
            }
            else
            {
                pictureBox.Visible = true;
                // The picture box takes the image's height, and the details panel sits one pixel
                // below it. For example, an image 150 pixels tall places panel1 at y 151.
                pictureBox.Height = howTo.Image.Height;
                clearImage = howTo.Image;

                // Builds the resting picture: a copy of the image with a silver diagonal hatch
                // drawn over it. The mouse handlers swap between this and clearImage, the
                // unhatched original. Only inactiveImage is owned and disposed here; clearImage
                // stays the HowToClass item's image.
                inactiveImage.Dispose();
                inactiveImage = new Bitmap(howTo.Image.Width, howTo.Image.Height);
                using (var gr = Graphics.FromImage(inactiveImage))
                {
                    gr.DrawImage(howTo.Image, 0, 0);
                    using (var brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.ForwardDiagonal, Color.Silver, Color.Transparent))
                    {
                        gr.FillRectangle(brush, 0, 0, inactiveImage.Width, inactiveImage.Height);
                    }
                }

                pictureBox.Image = inactiveImage;
                panel1.Location = new Point(0, howTo.Image.Height + 1);
            }
        }

        private void pictureBox_MouseLeave(object sender, EventArgs e)
        {
            pictureBox.Image = inactiveImage;
        }

        private void pictureBox_MouseEnter(object sender, EventArgs e)
        {
            pictureBox.Image = clearImage;
        }

        List<long> currentQuestionsIDsList;
        private void exImageButton1_Click(object sender, EventArgs e)
        {
            lastClickedButton.OutlineNormalPenColor = Color.Transparent;
            lastClickedButton = exImageButton1;
            lastClickedButton.OutlineNormalPenColor = Color.DodgerBlue;

            ShowAQ();

        }
        void ShowAQ()
        {
            if (!qaMode)
            {
                exTextButtonAsk.Visible = true;
                exTextBoxAsk.Visible = true;
                stringsListBox1.Location = new Point(0, 21);
                panel2.Location = new Point(panel2.Left, panel2.Top + 20);
                panel2.Height -= 20;
            }
            qaMode = true;

            var dcQuestions = GetStartedAssisant.Instance.GetMyQuestions();
            // Keeps the question IDs in a separate list so row i of the list box maps to ID i.
            // This relies on Keys and Values enumerating in matching order. A null result gives an
            // empty ID list and clears the rows.
            currentQuestionsIDsList = dcQuestions != null ? new List<long>(dcQuestions.Keys) : new List<long>();

            if (dcQuestions != null)
            {
                stringsListBox1.PopulateAllItemsList(new List<string>(dcQuestions.Values));
                if (dcQuestions.Count > 0)
                    stringsListBox1.SelectedIndex = 0;
            }
            else
                stringsListBox1.Clear();
        }

        private void exTextButtonAsk_Click(object sender, EventArgs e)
        {
            // An empty question is ignored; exTextBoxAsk_TextChangedEvent also disables the button
            // while the text is empty. This handler is only reachable after ShowAQ has made the
            // button visible and set currentQuestionsIDsList.
            if (exTextBoxAsk.TextLength == 0)
                return;

            long questionUD = GetStartedAssisant.Instance.SubmitQuestion( exTextBoxAsk.Text );

            // Inserting the new ID at position 0, matching AddItemFirst, keeps IDs and rows
            // aligned. Selecting index 0 then shows GetAnswer's result for the new question, or
            // the fallback text.
            currentQuestionsIDsList.Insert(0, questionUD);
     
            stringsListBox1.AddItemFirst(new AlriTia.Extra.MoreQuameLia.Lists.ListBoxElementItemWrapper<AlriTia.Windows.Parts.StringsListBox.StringElement>(new Windows.Parts.StringsListBox.StringElement(exTextBoxAsk.Text)));
            stringsListBox1.SelectedIndex = 0;
            exTextBoxAsk.Clear();
        }

        private void exTextBoxAsk_TextChangedEvent(object sender, EventArgs e)
        {
            exTextButtonAsk.Enabled = exTextBoxAsk.TextLength > 0;
        }

        /// <summary>
        /// Releases the hatched bitmap this control created, then the designer's component
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {

                if (inactiveImage != null) inactiveImage.Dispose();
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
