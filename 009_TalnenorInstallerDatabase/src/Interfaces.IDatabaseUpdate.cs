namespace Talnenor.Installer.Database
{
    /// <summary>
    /// Implementations carry out the database upgrade; Exam loads the patch information that an
    /// update works from.
    /// </summary>
    public interface IDatabaseUpdate
    {
        /// <summary>
        /// Cleans all updated objects
        /// </summary>
        /// <returns>Returns non-zero value if error occured during cleaning process</returns>
        int Clean();

        /// <summary>
        /// Resets all object creation flags - handle with caution!
        /// All objects created by describer will be marked possible for update (overwrite)
        /// </summary>
        void Reset();

        /// <summary>
        /// Loads patch information
        /// </summary>
        /// <param name="Patch">Patch we want to scan for</param>
        /// <returns>True if successive, False if information missing</returns>
        bool Exam(string Patch);

        /// <summary>
        /// Starts administrative part of the updating process, disables all interactions 
        /// </summary>
        /// <returns>False if user aborted the operation</returns>
        bool Update();

        /// <summary>
        /// Gets actual database version
        /// </summary>
        int? DatabaseVersion { get; }
    }
}
