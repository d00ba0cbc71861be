namespace AlriTia.Windows.GettingStarted
{
    /// <summary>
    /// Settings the wizard's pages share (the facade hands one object to every page).
    /// </summary>
    public interface IWizardSharedSettings
    {
    }
}
