/*
 * Static wizard page showing a title, text and image; PageEntered only records, on the first
 * entry, that the page has been entered.
 */
#region Using

using System.ComponentModel;

#endregion

namespace AlriTia.Windows.GettingStarted
{
  [ToolboxItem(false)]
  [AlriTia.Auxilliary.NoNeedForUIFacade]
  public partial class WizardDocumentsExplanationPage : WizardPageControl
  {
    private bool _loaded = false;
    
    public WizardDocumentsExplanationPage()
    {
      InitializeComponent();
    }

    public override void PageEntered(WizardFacade.IWizardButtons buttons)
    {
      if (_loaded)
        return;

      _loaded = true;
    }

  }
}
