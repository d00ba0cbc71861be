namespace Talnenor.Server.API
{
    /// <summary>
    /// Predefined categories found in an out of the box Talnenor installation. 
    /// </summary>
    public enum PredefinedCategories
    {
        /// <summary>
        /// These values are fixed IDs and not sequential, so never renumber them; None = 0 is the
        /// default.
        /// </summary>
        None = 0,
        Accounts = 3751,
        Companies = 3701,
        Leads = 3752,
        Opportunities = 3753,
        Cases = 3754,
        Potentials = 3755,
        Campaigns = 3756,
        Solutions = 3757,
        Projects = 3704,
        Contacts = 3309,
        Customers = 3758
    }
}
