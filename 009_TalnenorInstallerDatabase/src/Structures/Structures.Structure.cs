using System.Collections.Generic;
using System.Collections;
using Talnenor.Installer.Database.Helpers;
using System.Data.SqlClient;

namespace Talnenor.Installer.Database.Structures
{
    /// <summary>
    /// Structures are looked up by alias; the indexer gives null rather than throwing when an alias
    /// is missing.
    /// </summary>
    internal interface IStructureCollection : ICollection, IEnumerable<Structure>
    {
        /// <summary>
        /// Gets the structure with given alias
        /// </summary>
        /// <returns>The structure with given alias or NULL reference</returns>
        Structure this[string Name] { get; }

        /// <summary>
        /// Checks whether given structure alias exists within the collection
        /// </summary>
        /// <param name="Name">The live-dox structure alias</param>
        /// <returns>True if structure alias exists</returns>
        bool Contains(string Name);
    }

    /// <summary>
    /// Upper-case names for the structure kinds a collection can hold.
    /// </summary>
    internal static class StructureType
    {
        public const string Table = "TABLE";
        public const string View = "VIEW";
    }
}
