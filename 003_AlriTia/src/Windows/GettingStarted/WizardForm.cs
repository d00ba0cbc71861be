using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuariVia.Assistants;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.Windows.Abstracts;
using AlriTia.Windows.Manage;
using UIInfrastructure.Strategies;

namespace AlriTia.Windows.GettingStarted
{
    public partial class WizardForm : DialogBase, WizardFacade.IWizardButtons, AlriTia.IUseUIFacade
    {
        #region Public Properties
        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
        }

        public static bool Active { get; private set; }

        #endregion Public Properties

        private List<IWizardPage> pages = new List<IWizardPage>();
        private IWizardPage CurrentPage = null;
        private int currentPageIndex = -1;

        public WizardForm()
        {
            Active = true;
            InitializeComponent();

            panelPages.Background = FactoryBackgrounds.BoundedBox(System.Drawing.Color.White);
            backgroundPanel.Background = FactoryBackgrounds.BoundedBox(System.Drawing.Color.White);
            windowButtonsPanel.Background = FactoryBackgrounds.NoBackground;
        }

        private void exFinishButton1_Click(object sender, EventArgs e)
        {
            // Checks the last page in the list, not the current one. The workspace dialog is shown
            // modally, so OK and Close wait until it is closed.
            WizardFinish _wizardFinish = pages[pages.Count - 1] as WizardFinish;
            if (_wizardFinish != null)
            {
                if (_wizardFinish.OpenManage)
                {
                    Hide();
                    ManageTagsDialog _managetags = UIFacade.ManageFacade.ManageWorkspaces();
                    _managetags.StartPosition = FormStartPosition.CenterParent;
                    _managetags.ShowDialog(new DialogsAssistant.DialogParent(this.Handle));
                }
            }
            else if (CurrentPage != null)
                CurrentPage.WizardNextPage(new WizardHandledEventArgs
                {
                    LastPage = true
                });
            DialogResult = DialogResult.OK;
            Close();
        }

        private void GettingStartedBase_Load(object sender, EventArgs e)
        {
            // Guards against Load running more than once and showing the first page again.
            if (_loaded)
                return;
            _loaded = true;
            if (General.IsFormOpened(this))
            {
                System.Diagnostics.Debug.WriteLine($"{this.GetType().Name} already opened", "Load");
            }
            LoadNextPage();
        }

        private void LoadNextPage()
        {
            this.SuspendLayout();
            // No current page means the wizard is just starting, so it begins at index 0.
            if (CurrentPage == null)
            {
                LoadPage(0, true);
            }
            else
            {
                // Lets the current page take over the Next step. If it sets Handled, the index
                // stays as it is and no page change happens.
                if (NextPage != null)
                {
                    WizardHandledEventArgs e = new WizardHandledEventArgs(false);
                    NextPage(e);
                    if (e.Handled)
                    {
                        this.ResumeLayout();
                        return;
                    }
                }

                LoadPage(currentPageIndex + 1, true);
                this.ResumeLayout();
            }
        }
        /// <summary>
        /// Given to each page as WizardLoadPage. It swaps the shown control without changing
        /// currentPageIndex or the Back and Finish states. Next follows CanContinue alone, with no
        /// last-page check.
        /// </summary>
        private void LoadPage(IWizardPage page)
        {
            if (page == null)
                return;
            this.SuspendLayout();
            NextEnabled = page.CanContinue;
            panelPages.Controls.Clear();
            panelPages.Controls.Add(page.Control);
            page.PageEntered(this);
            this.ResumeLayout();
        }

        private void LoadPrevPage()
        {
            this.SuspendLayout();
            if (PrevPage != null)
            {
                WizardHandledEventArgs e = new WizardHandledEventArgs(false);
                PrevPage(e);
                if (e.Handled)
                {
                    this.ResumeLayout();
                    return;
                }
            }

            LoadPage(currentPageIndex - 1, false);
            this.ResumeLayout();
        }
        /// <summary>
        /// Shows page i and makes it current. An index at or past the end keeps the current page
        /// and only sends it WizardNextPage with LastPage set, unless the current page is skipped,
        /// in which case the last page that is not skipped is shown. A page with Skip set is passed over
        /// by recursing in the same direction, so each skipped page adds one level of recursion.
        /// </summary>
        private void LoadPage(int i, bool forward)
        {
            if (pages.Count <= i)
            {
                int lastShown = pages.FindLastIndex(p => !p.Skip);
                if (CurrentPage != null && CurrentPage.Skip && lastShown >= 0)
                    LoadPage(lastShown, false);
                else if (CurrentPage != null)
                    CurrentPage.WizardNextPage(new WizardHandledEventArgs
                    {
                        LastPage = true
                    });
            }
            else
            {
                panelPages.Controls.Clear();
                currentPageIndex = i;
                CurrentPage = pages[i];
                if (CurrentPage.Skip)
                {
                    if (forward)
                        LoadNextPage();
                    else if (i > 0)
                        LoadPrevPage();
                    else LoadPage(pages.FindIndex(p => !p.Skip), true);
                }
                else
                {
                    // Unsubscribing first stops a revisited page from raising CanContinueChanged
                    // into this handler twice.
                    CurrentPage.CanContinueChanged -= CurrentPage_CanContinueChanged;
                    CurrentPage.CanContinueChanged += CurrentPage_CanContinueChanged;
                    CurrentPage.WizardLoadPage = LoadPage;
                    NextPage = CurrentPage.WizardNextPage;
                    PrevPage = CurrentPage.WizardPrevPage;
                    panelPages.Controls.Add(CurrentPage.Control);
                    // Next stays disabled on the last page even when the page can continue, and
                    // Finish is enabled only on the last page that is not skipped. With 3 pages,
                    // index 2 disables Next and enables Finish.
                    NextEnabled = CurrentPage.CanContinue && currentPageIndex < (pages.Count - 1);
                    PrevEnabled = (currentPageIndex > 0);
                    FinishEnabled = (currentPageIndex >= pages.FindLastIndex(p => !p.Skip));
                    // Resetting the caption here stops a caption set by one page from carrying
                    // over to the next.
                    NextCaption = NextDefaultCaption;
                    CurrentPage.PageEntered(this);
                }
            }
        }

        private void CurrentPage_CanContinueChanged(object sender, EventArgs e)
        {
            IWizardPage page = sender as IWizardPage;
            if (page == null)
                return;
            // Uses the same rule as LoadPage so Next never becomes enabled on the last page.
            NextEnabled = page.CanContinue && currentPageIndex < (pages.Count - 1);
            PrevEnabled = (currentPageIndex > 0);
        }

        /// <summary>
        /// Keeps the caller's list by reference. It must be called before Load, which shows the
        /// first page.
        /// </summary>
        public void LoadWizard(List<IWizardPage> Pages)
        {
            pages = Pages;
        }

        public void OnNextClick(object sender, EventArgs e)
        {
            LoadNextPage();
        }

        public void OnPrevClick(object sender, EventArgs e)
        {
            LoadPrevPage();
        }

        public bool NextVisible
        {
            get
            {
                return exNextButton1.Visible;
            }
            set
            {
                exNextButton1.Visible = value;
            }
        }
        public bool PrevVisible
        {
            get
            {
                return exBackButton1.Visible;
            }
            set
            {
                exBackButton1.Visible = value;
            }
        }
        public bool FinishVisible
        {
            get
            {
                return exFinishButton1.Visible;
            }
            set
            {
                exFinishButton1.Visible = value;
            }
        }
        public bool NextEnabled
        {
            get { return exNextButton1.Enabled; }
            set { exNextButton1.Enabled = value; }
        }
        public bool PrevEnabled
        {
            get { return exBackButton1.Enabled; }
            set { exBackButton1.Enabled = value; }
        }
        public bool FinishEnabled
        {
            get { return exFinishButton1.Enabled; }
            set { exFinishButton1.Enabled = value; }
        }
        public string NextDefaultCaption { get { return "Next"; } }
        public string NextCaption
        {
            get { return exNextButton1.Text; }
            set { exNextButton1.Text = value; }
        }

        public System.Action<WizardHandledEventArgs> NextPage;
        public System.Action<WizardHandledEventArgs> PrevPage;

        public class WizardHandledEventArgs : System.ComponentModel.HandledEventArgs
        {
            public WizardHandledEventArgs() : base() { }
            public WizardHandledEventArgs(bool defaultHandledValue) : base(defaultHandledValue) { }
            public bool LastPage { get; set; }
        }
    }
}
