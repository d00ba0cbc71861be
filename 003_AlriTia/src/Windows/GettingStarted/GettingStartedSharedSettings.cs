/*
 * Implements IWizardSharedSettings with a single settable SkipAdvanced flag.
 */
namespace AlriTia.Windows.GettingStarted
{
	public class GettingStartedSharedSettings: IWizardSharedSettings
	{
		public bool SkipAdvanced { get; set; }
	}
}
