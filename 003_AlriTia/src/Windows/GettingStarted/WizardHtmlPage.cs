using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using QuariVia.Assistants;
using Diagnostic;

namespace AlriTia.Windows.GettingStarted
{
    /// <summary>
    /// Wizard page showing a web page. Where no embedded browser can be made, the page shows a
    /// link that opens the address in the default browser.
    /// </summary>
    [ToolboxItem(false)]
    [NoNeedForUIFacade]
    public class WizardHtmlPage : WizardPageControl
    {
        private bool loaded;

        public Uri Url { get; set; }

        public override void PageEntered(WizardFacade.IWizardButtons buttons)
        {
            base.PageEntered(buttons);
            if (loaded || Url == null) return;
            loaded = true;
            try
            {
                var browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
                Controls.Add(browser);
                browser.Navigate(Url);
            }
            catch (Exception ex)
            {
                Errors.OnWarning(this, ex);
                var link = new LinkLabel { Dock = DockStyle.Top, Text = Url.ToString() };
                link.LinkClicked += (sender, e) => ProcessAssistant.Instance.Start(Url.ToString());
                Controls.Add(link);
            }
        }
    }
}
