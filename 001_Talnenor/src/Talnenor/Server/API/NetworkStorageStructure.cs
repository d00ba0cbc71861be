/*
 * Holds three root storage trees (users, folders and workspaces), builds them from XML under a
 * "Storage" root, writes them back the same way, and looks up elements by reference across them.
 * Each root is created on first access unless FromXml has already set its backing field, so every
 * root read through its property is non-null. Find searches the three roots in a fixed order and
 * resolves shortcuts before returning.
 */
using System.Xml;

namespace Talnenor.Server.API
{
    /// <summary>
    /// Porta i dimensionali di memorizzazione presenti in Impera
    /// </summary>
    public class NetworkStorageStructure
    {
        /// <summary>
        /// Utenti 1:3
        /// </summary>
        public NetworkStorageStructureElement Users
        {
            get
            {
                // An element made here has no content read from XML, which is why ToXml still
                // writes a node for a root that was absent from the input.
                if (users == null) users = new NetworkStorageStructureElement(this, NetworkStorageStructureRootDirectory.Users);
                return this.users;
            }
        }

        private NetworkStorageStructureElement users;

        /// <summary>
        /// Folder 2:3
        /// </summary>
        public NetworkStorageStructureElement Folders
        {
            get
            {
                if (folders == null) folders = new NetworkStorageStructureElement(this, NetworkStorageStructureRootDirectory.Folders);
                return this.folders;
            }
        }

        private NetworkStorageStructureElement folders;

        /// <summary>
        /// Workspace 3:3
        /// </summary>
        public NetworkStorageStructureElement Workspaces
        {
            get
            {
                if (workspaces == null) workspaces = new NetworkStorageStructureElement(this, NetworkStorageStructureRootDirectory.Workspaces);
                return this.workspaces;
            }
        }

        private NetworkStorageStructureElement workspaces;

        /// <summary>
        /// Crea a partire da una sorgente xml
        /// </summary>
        public static NetworkStorageStructure FromXml(string xml)
        {
            NetworkStorageStructure storage = new NetworkStorageStructure();

            if (!string.IsNullOrEmpty(xml))
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, external resources the XML points to are not fetched while
                // loading.
                document.XmlResolver = null;
                document.LoadXml(xml);

                // A missing "Storage" root, like a null or empty string, yields a structure whose
                // three roots are created empty on first access.
                XmlNode node = document["Storage"];
                if (node != null)
                {
                    node = node.FirstChild;
                    while (node != null)
                    {
                        // Unknown child names are ignored; if a name repeats, the later node
                        // replaces the element read earlier.
                        switch (node.Name)
                        {
                            case "Users":
                                // Roots are read with a null parent, as they sit directly under
                                // the structure.
                                storage.users = NetworkStorageStructureElement.Read(storage, null, node);
                                break;
                            case "Folders":
                                storage.folders = NetworkStorageStructureElement.Read(storage, null, node);
                                break;
                            case "Workspaces":
                                storage.workspaces = NetworkStorageStructureElement.Read(storage, null, node);
                                break;
                        }

                        node = node.NextSibling;
                    }
                }
            }

            return storage;
        }


        public NetworkStorageStructure()
        {
        }


        /// <summary>
        /// Trasloca lo storage in formato xml
        /// </summary>
        public string ToXml()
        {
            XmlDocument document = new XmlDocument();

            XmlNode root = document.AppendChild(document.CreateElement("Storage"));
            {
                XmlNode node = root.AppendChild(document.CreateElement("Users"));
                // Going through the property rather than the field means a root never loaded is
                // created and written, so the output always has all three nodes.
                Users.Write(node);
            }
            {
                XmlNode node = root.AppendChild(document.CreateElement("Folders"));
                Folders.Write(node);
            }
            {
                XmlNode node = root.AppendChild(document.CreateElement("Workspaces"));
                Workspaces.Write(node);
            }

            return document.OuterXml;
        }


        /// <summary>
        /// Cerca un elemento a partire dal riferimento specificato
        /// </summary>
        public NetworkStorageStructureElement Find(NetworkStorageStructureReferenceType ReferenceType, long Reference)
        {
            // Any reference below 10000 returns null without searching, e.g. 9999 gives null while
            // 10000 is looked up.
            if (Reference < 10000L) return null;

            NetworkStorageStructureElement element = null;

            // Reference types other than these four leave element null, so Find returns null for
            // them.
            switch (ReferenceType)
            {
                case NetworkStorageStructureReferenceType.Category:
                case NetworkStorageStructureReferenceType.Document:
                case NetworkStorageStructureReferenceType.Workspace:
                case NetworkStorageStructureReferenceType.Folder:
                    // The first non-null match wins: folders, then users, then workspaces.
                    element = Folders.Find(ReferenceType, Reference) ?? Users.Find(ReferenceType, Reference) ?? Workspaces.Find(ReferenceType, Reference);
                    break;
            }

            // When the match has a Shortcut, the Shortcut is returned in place of the match.
            return element == null ? null : element.Shortcut == null ? element : element.Shortcut;
        }
    }
}
