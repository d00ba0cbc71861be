/*
 * A wizard page exposing its control, child pages, a continue state with a change event, a
 * page-loading callback, next and previous hooks, entry with buttons, completion, skipping and
 * shared settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using static AlriTia.Windows.GettingStarted.WizardFacade;

namespace AlriTia.Windows.GettingStarted
{
    public interface IWizardPage
    {        
        Control Control { get; }
        bool HasMorePages { get; }
        List<IWizardPage> Pages { get; }
        bool CanContinue { get; }
        event EventHandler CanContinueChanged;
        
        Action<IWizardPage> WizardLoadPage { get; set; }
        /// <summary>
        /// The next and previous hooks receive HandledEventArgs, whose Handled flag the page can
        /// set to report that it handled the move.
        /// </summary>
        void WizardNextPage(HandledEventArgs obj);
        void WizardPrevPage(HandledEventArgs obj);
        void PageEntered(IWizardButtons buttons);
        void Done();
        bool Skip { get; }
        IWizardSharedSettings SharedSettingsObject { get; set; }
    }
}
