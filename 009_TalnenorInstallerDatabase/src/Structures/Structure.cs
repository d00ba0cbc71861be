using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Talnenor.Installer.Database.Structures
{
    /// <summary>
    /// One table or view of the local database: its alias, its kind (StructureType) and the CREATE statement.
    /// </summary>
    public class Structure
    {
        public Structure(string name, string type, string definition) { Name = name; Type = type; Definition = definition; }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public string Definition { get; private set; }

        /// <summary>
        /// The local database schema shipped in this assembly (Schema.sql), one structure per CREATE statement, in order.
        /// </summary>
        public static IList<Structure> Schema
        {
            get
            {
                var list = new List<Structure>();
                using (var reader = new StreamReader(typeof(Structure).Assembly.GetManifestResourceStream("Talnenor.Installer.Database.Schema.sql")))
                    foreach (Match m in Regex.Matches(reader.ReadToEnd(), @"^CREATE\s+(TABLE|VIEW)\s+IF\s+NOT\s+EXISTS\s+\[(\w+)\][^;]*;", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        list.Add(new Structure(m.Groups[2].Value, m.Groups[1].Value.ToUpperInvariant() == StructureType.View ? StructureType.View : StructureType.Table, m.Value));
                return list;
            }
        }
    }
}
