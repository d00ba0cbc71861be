namespace QuariVia.Drivers
{
    /// <summary>
    /// Represents all the details which are used to access a driver account
    /// with it's internal source
    /// </summary>
    public interface IDriverAccountInfo
    {
        /// <summary>
        /// Driver Name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Credentials and endpoint used to reach the driver's source; persisted by Save and read
        /// back by Load.
        /// </summary>
        string UserName{get;set;}
        
        string Url { get; set; }
        
        /// <summary>
        /// Stored together with UserName and Url when Save is called.
        /// </summary>
        string Password { get; set;}
        /// <summary>
        /// Disabled
        /// </summary>
        bool Disabled { get; set; }
        /// <summary>
        /// Load Driver Information
        /// </summary>
        bool Load();

        /// <summary>
        /// Save the driver information
        /// </summary>
        bool Save();

        /// <summary>
        /// Indicates that the informaiton about this driver has been defined
        /// i.e. a previous login and data set was accured to be saved
        /// </summary>
        bool IsDefined { get; }

    }
}
