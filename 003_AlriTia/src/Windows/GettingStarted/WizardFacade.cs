/*
 * Builds wizard forms from a fixed list of six page instances held in GettingStartedPages.
 * SetUIFacade stores the facade and forwards it to each page that implements IUseUIFacade. It
 * should be called before GettingStartedWizard, which hands the stored facade to the new form.
 * GettingStartedWizard gives every page one shared GettingStartedSharedSettings object and loads
 * the pages. When that form closes with an OK result, Done is called on the second page. The test
 * methods build forms without shared settings, and WizardHtmlTest sets neither a facade nor a
 * close handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Windows.GettingStarted.SettingsPage;

namespace AlriTia.Windows.GettingStarted
{
    using UIInfrastructure.Strategies;

    /// <summary>
    /// Class, creates and initializes WizardForm.
    /// </summary>
    [UsingUIFacade(true)]
    public class WizardFacade : IUseUIFacade
    {
        #region Properties and Members

        private UIFacade _uiFacade;
        /// <summary>
        /// The setter is private; the value changes only through SetUIFacade.
        /// </summary>
        public UIFacade UIFacade
        {
            get { return _uiFacade; }
            private set { _uiFacade = value; }
        }

        #endregion

        #region IUseUIFacade Members

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            // Pages that do not implement IUseUIFacade are skipped and get no facade.
            foreach (IWizardPage page in GettingStartedPages)
            {
                if (page is IUseUIFacade)
                    (page as IUseUIFacade).SetUIFacade(facade);
            }
        }

        #endregion

        #region Create wizard forms

        public Form GettingStartedWizard()
        {
            var wizard = new WizardForm()
                         {
                             StartPosition = FormStartPosition.CenterScreen,
                             ShowInTaskbar = true,
                             TopMost = false
                         };
            // If SetUIFacade has not been called, UIFacade is still null and that null is what the
            // form receives.
            wizard.SetUIFacade(UIFacade);

            //Initialize shared settings
            var sharedSettings = new GettingStartedSharedSettings { SkipAdvanced = true };

            //Pass it to all pages via shared settings propery
            foreach (IWizardPage page in GettingStartedPages)
            {
                // Every page gets the same instance, so a setting changed on one page is seen by
                // the others. A second call to GettingStartedWizard replaces it on the same page
                // objects.
                page.SharedSettingsObject = sharedSettings;
            }

            // Loads the same page instances created with this facade, so each wizard built here
            // shares page objects with any earlier one.
            wizard.LoadWizard(GettingStartedPages);
            wizard.Closed += GettingStartedWizard_Closed;
            return wizard;
        }

        public Form GettingStartedWizardTest()
        {
            var wizard = new WizardForm()
            {
                StartPosition = FormStartPosition.CenterScreen,
                ShowInTaskbar = true,
                TopMost = false
            };
            wizard.SetUIFacade(UIFacade);

            // Loads no pages but uses the same close handler, so an OK close still calls Done on
            // the list's second page.
            wizard.Closed += GettingStartedWizard_Closed;
            return wizard;
        }

        void GettingStartedWizard_Closed(object sender, EventArgs e)
        {
            var form = sender as WizardForm;
            // A sender that is not a WizardForm, or any result other than OK, such as Cancel, ends
            // the handler with no effect.
            if (form == null || form.DialogResult != DialogResult.OK)
                return;
            // Index 1 refers to the WizardPicturePage given the list order below, so reordering
            // the list changes which page gets Done.
            GettingStartedPages[1].Done();
        }

        public Form WizardHtmlTest()
        {
            var wizard = new WizardForm();
            var pages = new List<IWizardPage>()
                        {
                            new WizardHtmlPage() {Url = new Uri("http://www.google.com")}
                        };
            wizard.LoadWizard(pages);
            return wizard;
        }

        #endregion

        #region    Working with pages
        /// <summary>
        /// Created with the facade instance, and positions in this list matter to the close
        /// handler's indexed call.
        /// </summary>
        private List<IWizardPage> GettingStartedPages = new List<IWizardPage>()
                                                        {
                                                            new WizardWorkspacesExplanationPage(),
                                                            new WizardPicturePage()
                                                            {
                                                                Image = Properties.Resources.WizardExtendYourHabits,
                                                                Title = "Extend Your Existing Habits"
                                                            },
                                                            new WizardDocumentsExplanationPage(),
                                                            new WizardSettingsPage(),
                                                            new WizardSuggestedSimplePage(),
                                                            new WizardFinish()
                                                        };
        #endregion

        #region Nested Interfaces

        /// <summary>
        /// Arguments to controlling buttons on the wizard pages.
        /// </summary>
        public interface IWizardButtons
        {
            bool NextVisible { get; set; }
            bool PrevVisible { get; set; }
            bool FinishVisible { get; set; }

            bool NextEnabled { get; set; }
            string NextCaption { get; set; }

            bool PrevEnabled { get; set; }
            bool FinishEnabled { get; set; }

            /// <summary>
            /// Read-only, so pages can read the default caption but not change it through this
            /// interface.
            /// </summary>
            string NextDefaultCaption { get; }

            /// <summary>
            /// Has the event-handler signature so a page or form can attach it directly to a
            /// button's Click.
            /// </summary>
            void OnNextClick(object sender, EventArgs e);
            void OnPrevClick(object sender, EventArgs e);
        } 
        #endregion
    }
}
