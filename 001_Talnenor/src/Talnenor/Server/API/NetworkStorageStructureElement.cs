/*
 * Models one node in a tree of network-storage items that can be saved to and rebuilt from XML. A
 * tree starts at a root built with the owning structure and a root directory. Every other node is
 * built with a parent and appends itself to that parent's lazily created child list, so
 * construction alone links the tree. A shortcut node stores only a reference type and number,
 * resolves a target through the owning structure on first use, and then forwards caption, name,
 * reference, type and children to it. Write and Read turn the tree into nested XML nodes and back,
 * and Find searches it depth-first.
 */
namespace Talnenor.Server.API {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class NetworkStorageStructureElement {
        #region Fields
        /// <summary>
        /// Set only by the root constructor; other nodes reach it through Structure, which climbs
        /// the parent chain.
        /// </summary>
        private readonly NetworkStorageStructure structure;
        /// <summary>
        /// Set only by the root constructor; descendants inherit it through RootDirectory.
        /// </summary>
        private readonly NetworkStorageStructureRootDirectory? rootDirectory;
        private readonly NetworkStorageStructureElementType? elementType;
        /// <summary>
        /// Nullable so that a root, which never sets it, reads as None through ReferenceType.
        /// </summary>
        private readonly NetworkStorageStructureReferenceType? referenceType;
        private readonly string uniqueName;
        private readonly string caption;
        private readonly NetworkStorageStructureElement parent;
        /// <summary>
        /// Cached shortcut target. It stays null until Shortcut finds one, and a failed lookup is
        /// tried again on the next access.
        /// </summary>
        private NetworkStorageStructureElement shortcut;
        private readonly long reference;
        /// <summary>
        /// Created on the first read of Children; the constructors cast that result to List and
        /// append to it.
        /// </summary>
        private List<NetworkStorageStructureElement> children;
        #endregion
        #region Members
        /// <summary>
        /// Only a node whose effective reference type is Category, Workspace or Folder can report
        /// children. Document and None, which includes every root, give false whatever the list
        /// holds.
        /// </summary>
        public bool HasChildren {
            get {
                switch ( ReferenceType ) {
                    case NetworkStorageStructureReferenceType.Category:
                    case NetworkStorageStructureReferenceType.Workspace:
                    case NetworkStorageStructureReferenceType.Folder:
                        List<NetworkStorageStructureElement> Children = (List<NetworkStorageStructureElement>)this.Children;
                        return ( ( Children != null ) && ( Children.Count > 0 ) );
                    default:
                        return false;
                }
            }
        }
        /// <summary>
        /// A resolved shortcut uses its target's caption. Otherwise the stored caption is used,
        /// falling back to UniqueName when it is null or empty; for example, a null caption with
        /// unique name "Report" gives "Report".
        /// </summary>
        public string Caption {
            get {
                return this.Shortcut != null
                    ? this.shortcut.Caption
                    : ( string.IsNullOrEmpty( this.caption ) ? this.UniqueName : this.caption );
            }
        }
        /// <summary>
        /// Never null: a null stored name becomes string.Empty.
        /// </summary>
        public string UniqueName {
            get {
                return ( this.Shortcut != null )
                    ? this.shortcut.UniqueName
                    : ( this.uniqueName ?? string.Empty );
            }
        }
        public long Reference {
            get {
                return ( this.Shortcut != null )
                    ? this.shortcut.Reference
                    : this.reference;
            }
        }
        public NetworkStorageStructureReferenceType ReferenceType {
            get {
                return ( this.Shortcut != null )
                    ? this.shortcut.ReferenceType
                    : ( this.referenceType ?? NetworkStorageStructureReferenceType.None );
            }
        }
        /// <summary>
        /// Only roots store the structure, so other nodes climb parents until they reach one. A
        /// parentless node with no stored structure falls back to its shortcut target, and
        /// otherwise returns null.
        /// </summary>
        public NetworkStorageStructure Structure {
            get {
                if ( ( this.structure == null ) ) {
                    if ( this.parent != null ) {
                        return this.parent.Structure;
                    } else if ( this.shortcut != null ) {
                        return this.shortcut.Structure;
                    }
                }
                return this.structure;
            }
        }
        /// <summary>
        /// Takes the nearest stored root directory up the parent chain, or the enum default when
        /// none is found.
        /// </summary>
        public NetworkStorageStructureRootDirectory RootDirectory {
            get {
                return this.rootDirectory ??
                    ( ( this.Parent != null )
                        ? this.parent.RootDirectory
                        : default( NetworkStorageStructureRootDirectory ) );
            }
        }
        /// <summary>
        /// A resolved shortcut reports Shortcut, a node without a parent reports RootDirectory, and
        /// any other node reports its stored type. An unresolved shortcut therefore still reports
        /// Shortcut, because that is its stored type.
        /// </summary>
        public NetworkStorageStructureElementType ElementType {
            get {
                return (NetworkStorageStructureElementType)
                    ( ( this.Shortcut == null )
                    ? ( this.Parent != null )
                      ? this.elementType ?? default( NetworkStorageStructureElementType )
                      : NetworkStorageStructureElementType.RootDirectory
                    : NetworkStorageStructureElementType.Shortcut );
            }
        }
        public NetworkStorageStructureElement Parent {
            get {
                return this.parent;
            }
        }
        /// <summary>
        /// Returns null for any node not built as a shortcut, and for one whose reference type is
        /// missing or whose number is below 10000. Otherwise it looks the target up with the stored
        /// pair, caches a non-null result and returns it; when nothing is found it returns null and
        /// looks again on the next call.
        /// </summary>
        public NetworkStorageStructureElement Shortcut {
            get {
                if ( this.elementType != NetworkStorageStructureElementType.Shortcut ) {
                    return null;
                }

                if ( ( this.shortcut == null ) ) {
                    if ( ( !this.referenceType.HasValue )
                            || ( this.reference < 10000L ) ) {
                        return null;
                    }

                    // Structure comes from the parent chain here, so it is non-null only when the
                    // shortcut already sits below a root that holds a structure.
                    this.shortcut = this.Structure.Find(
                        this.referenceType.Value, this.reference );
                }
                return this.shortcut;
            }
        }
        /// <summary>
        /// A resolved shortcut exposes its target's list, so appending through it changes the
        /// target. Any other node returns its own list, created on demand so the result is never
        /// null.
        /// </summary>
        public IEnumerable<NetworkStorageStructureElement> Children {
            get {
                if ( this.Shortcut != null ) {
                    return this.shortcut.Children;
                } else {
                    if ( ( this.children == null ) ) {
                        this.children = new List<NetworkStorageStructureElement>();
                    }
                    return this.children;
                }
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Builds a root. Only Users, Folders and Workspaces are accepted; the unique name is the
        /// enum member name, and the caption adds a fixed label before it.
        /// </summary>
        internal NetworkStorageStructureElement( NetworkStorageStructure Structure, NetworkStorageStructureRootDirectory RootDirectory ) {
            if ( ( Structure == null ) )
                throw new ArgumentNullException( "Structure" );
            switch ( RootDirectory ) {
                case NetworkStorageStructureRootDirectory.Users:
                case NetworkStorageStructureRootDirectory.Folders:
                case NetworkStorageStructureRootDirectory.Workspaces:
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "RootDirectory" );
            }

            this.structure = Structure;
            this.rootDirectory = RootDirectory;
            this.uniqueName = Enum.GetName( typeof( NetworkStorageStructureRootDirectory ), RootDirectory );
            // UniqueName reads the stored name here because elementType is not yet set, so
            // Shortcut returns null.
            this.caption = "LiveDox " + this.UniqueName;
            this.elementType = NetworkStorageStructureElementType.RootDirectory;
        }
        /// <summary>
        /// Builds a shortcut under Parent that points at a Document, Workspace or Folder numbered
        /// 10000 or higher; Category and None are rejected. Caption and unique name stay unset and
        /// come from the target once it resolves.
        /// </summary>
        public NetworkStorageStructureElement( NetworkStorageStructureElement Parent, NetworkStorageStructureReferenceType ReferenceType, long Reference ) {
            if ( ( Parent == null ) )
                throw new ArgumentNullException( "Parent" );
            if ( ( Reference < 10000L ) )
                throw new ArgumentOutOfRangeException( "Reference" );
            switch ( ReferenceType ) {
                case NetworkStorageStructureReferenceType.Document:
                case NetworkStorageStructureReferenceType.Workspace:
                case NetworkStorageStructureReferenceType.Folder:
                    this.referenceType = ReferenceType;
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "ReferenceType" );
            }
            this.reference = Reference;

            this.parent = Parent;
            this.elementType = NetworkStorageStructureElementType.Shortcut;

            // The append comes after every check, so a constructor that throws leaves the parent's
            // list unchanged. Reading parent.Children also resolves the parent if it is a
            // shortcut; in that case the new node joins the target's list.
            List<NetworkStorageStructureElement> children = (List<NetworkStorageStructureElement>)parent.Children;
            children.Add( this );
        }
        /// <summary>
        /// Builds a Folder or File node. Here any positive number is accepted (for example 1),
        /// whereas Read accepts only 10000 and above.
        /// </summary>
        public NetworkStorageStructureElement( NetworkStorageStructureElement Parent,
            NetworkStorageStructureElementType ElementType,
            NetworkStorageStructureReferenceType ReferenceType, long Reference,
            string Caption, string UniqueName ) {
            if ( ( Parent == null ) )
                throw new ArgumentNullException( "Parent" );
            this.parent = Parent;

            switch ( ElementType ) {
                case NetworkStorageStructureElementType.Folder:
                case NetworkStorageStructureElementType.File:
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "ElementType" );
            }
            this.elementType = ElementType;

            switch ( ReferenceType ) {
                case NetworkStorageStructureReferenceType.Category:
                case NetworkStorageStructureReferenceType.Document:
                case NetworkStorageStructureReferenceType.Workspace:
                case NetworkStorageStructureReferenceType.Folder:
                    if ( !( Reference > 0 ) ) {
                        throw new ArgumentOutOfRangeException( "Reference" );
                    }
                    break;
                default:
                    throw new ArgumentOutOfRangeException( "ReferenceType" );
            }
            this.referenceType = ReferenceType;
            this.reference = Reference;

            // A unique name is required, and an empty caption falls back to it.
            if ( string.IsNullOrEmpty( UniqueName ) )
                throw new ArgumentNullException( "UniqueName" );
            this.uniqueName = UniqueName;
            this.caption = string.IsNullOrEmpty( Caption ) ? this.uniqueName : Caption;

            // The node is registered with its parent only after all checks pass, as in the
            // shortcut constructor.
            List<NetworkStorageStructureElement> children = (List<NetworkStorageStructureElement>)this.parent.Children;
            children.Add( this );
        }
        #endregion
        #region Methods
        /// <summary>
        /// The target node must belong to a document and be fully empty, with no children and no
        /// attributes. Otherwise this throws ArgumentNullException or ArgumentOutOfRangeException.
        /// Enum values are written as their integer values.
        /// </summary>
        internal void Write( XmlNode Node ) {
            if ( ( Node == null ) || ( Node.Attributes == null ) )
                throw new ArgumentNullException( "Node" );
            XmlDocument Document = Node.OwnerDocument;
            if ( ( Document == null ) )
                throw new ArgumentNullException( "Node" );
            if ( Node.HasChildNodes || ( Node.ChildNodes.Count > 0 ) || ( Node.Attributes.Count > 0 ) )
                throw new ArgumentOutOfRangeException( "Node" );

            Node.Attributes.Append( Document.CreateAttribute( "ElementType" ) ).Value = ( (int)this.ElementType ).ToString();
            switch ( this.ElementType ) {
                case NetworkStorageStructureElementType.RootDirectory:
                    Node.Attributes.Append( Document.CreateAttribute( "RootDirectory" ) ).Value = ( (int)this.RootDirectory ).ToString();
                    break;
                case NetworkStorageStructureElementType.File:
                case NetworkStorageStructureElementType.Folder:
                // A shortcut writes only its reference type and number. Caption and unique name
                // are left out because Read rebuilds the shortcut from the pair alone and then
                // takes them from the target.
                case NetworkStorageStructureElementType.Shortcut:
                    Node.Attributes.Append( Document.CreateAttribute( "ReferenceType" ) ).Value = ( (int)this.ReferenceType ).ToString();
                    Node.Attributes.Append( Document.CreateAttribute( "Reference" ) ).Value = this.Reference.ToString();
                    if ( ( this.ElementType != NetworkStorageStructureElementType.Shortcut ) ) {
                        Node.Attributes.Append( Document.CreateAttribute( "Caption" ) ).Value = this.Caption;
                        Node.Attributes.Append( Document.CreateAttribute( "UniqueName" ) ).Value = this.UniqueName;
                    }
                    break;
            }

            // Shortcuts write no children, so a target's subtree is saved only once, under its own
            // node.
            switch ( this.ElementType ) {
                case NetworkStorageStructureElementType.Folder:
                case NetworkStorageStructureElementType.File:
                case NetworkStorageStructureElementType.RootDirectory:
                    IEnumerable<NetworkStorageStructureElement> Children = ( this.Shortcut == null ) ? this.Children : null;
                    if ( ( Children != null ) ) {
                        foreach ( NetworkStorageStructureElement Child in this.Children ) {
                            if ( ( Child != null ) ) {
                                // The child element is named after this node's type, not the
                                // child's; for example, every child of a Folder is written as a
                                // Folder element. Read ignores element names and relies on the
                                // ElementType attribute.
                                string NodeName = Enum.GetName(
                                    typeof( NetworkStorageStructureElementType ), this.ElementType );
                                XmlNode ChildNode = Node.AppendChild(
                                    Document.CreateElement( NodeName ) );
                                Child.Write( ChildNode );
                            }
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Returns null when a required attribute is missing, non-numeric or not a defined enum
        /// value. It throws when Node has no attributes, or when values pass those checks but a
        /// constructor rejects them, such as a None reference type or a null Parent for a non-root.
        /// Structure is used only to build a root.
        /// </summary>
        internal static NetworkStorageStructureElement Read( NetworkStorageStructure Structure, NetworkStorageStructureElement Parent, XmlNode Node ) {
            if ( ( Node == null ) || ( Node.Attributes == null ) || ( Node.Attributes.Count <= 0 ) )
                throw new ArgumentNullException( "Node" );
            XmlDocument Document = Node.OwnerDocument;
            if ( ( Document == null ) )
                throw new ArgumentNullException( "Node" );

            NetworkStorageStructureElement Output = null;
            int EnumValue;
            long LongValue;
            XmlAttribute Attribute = Node.Attributes[ "ElementType" ];
            if ( ( Attribute == null ) || string.IsNullOrEmpty( Attribute.Value ) || ( !Int32.TryParse( Attribute.Value, out EnumValue ) || ( !Enum.IsDefined( typeof( NetworkStorageStructureElementType ), EnumValue ) ) ) )
                return null;
            NetworkStorageStructureElementType ElementType = (NetworkStorageStructureElementType)EnumValue;
            switch ( ElementType ) {
                case NetworkStorageStructureElementType.RootDirectory:
                    Attribute = Node.Attributes[ "RootDirectory" ];
                    if ( ( Attribute == null ) || string.IsNullOrEmpty( Attribute.Value ) || ( !Int32.TryParse( Attribute.Value, out EnumValue ) ) )
                        return null;
                    if ( ( !Enum.IsDefined( typeof( NetworkStorageStructureRootDirectory ), EnumValue ) ) )
                        return null;
                    NetworkStorageStructureRootDirectory RootDirectory = (NetworkStorageStructureRootDirectory)EnumValue;
                    Output = new NetworkStorageStructureElement( Structure, RootDirectory );
                    break;
                case NetworkStorageStructureElementType.Folder:
                case NetworkStorageStructureElementType.File:
                case NetworkStorageStructureElementType.Shortcut:
                    Attribute = Node.Attributes[ "ReferenceType" ];
                    if ( ( Attribute == null ) || string.IsNullOrEmpty( Attribute.Value ) || ( !Int32.TryParse( Attribute.Value, out EnumValue ) ) )
                        return null;
                    if ( ( !Enum.IsDefined( typeof( NetworkStorageStructureReferenceType ), EnumValue ) ) )
                        return null;
                    NetworkStorageStructureReferenceType ReferenceType = (NetworkStorageStructureReferenceType)EnumValue;

                    Attribute = Node.Attributes[ "Reference" ];
                    if ( ( Attribute == null ) || string.IsNullOrEmpty( Attribute.Value ) || ( !Int64.TryParse( Attribute.Value, out LongValue ) ) )
                        return null;
                    // Stricter than the Folder and File constructor, which accepts any positive
                    // number; for example, 500 yields null here.
                    if ( LongValue < 10000L )
                        return null;

                    if ( ElementType == NetworkStorageStructureElementType.Shortcut ) {
                        Output = new NetworkStorageStructureElement(
                            Parent, ReferenceType, LongValue );
                    } else {
                        string Caption = null, UniqueName = null;
                        Attribute = Node.Attributes[ "Caption" ];
                        if ( ( Attribute != null ) && !string.IsNullOrEmpty( Attribute.Value ) )
                            Caption = Attribute.Value;
                        Attribute = Node.Attributes[ "UniqueName" ];
                        if ( ( Attribute != null ) && !string.IsNullOrEmpty( Attribute.Value ) )
                            UniqueName = Attribute.Value;

                        Output = new NetworkStorageStructureElement(
                            Parent, ElementType, ReferenceType, LongValue, Caption, UniqueName );
                    }
                    break;
            }

            // Each child attaches itself to Output in its constructor, so the recursive results
            // are not collected and a child that returns null is simply skipped. Every child node
            // must carry attributes, so a text or comment node throws.
            if ( (Output != null) && Node.HasChildNodes) {
                // Passes the root's structure down when the caller supplied none.
                Structure = Structure ?? Output.Structure;
                Node = Node.FirstChild;
                while ( Node != null ) {
                    Read( Structure, Output, Node );
                    Node = Node.NextSibling;
                }
            }
            return Output;
        }
        
        /// <summary>
        /// Depth-first, pre-order search for the first node whose reference type and number both
        /// match. A number below 10000, a search type other than Category, Document, Workspace or
        /// Folder, or a resolved shortcut gives null, so the search never descends through a
        /// shortcut into its target.
        /// </summary>
        public NetworkStorageStructureElement Find( NetworkStorageStructureReferenceType ReferenceType, long Reference ) {
            if ( ( Reference < 10000L )
                    || ( this.Shortcut != null ) ) {
                return null;
            }
            
            NetworkStorageStructureElement Output = null;
            switch ( ReferenceType ) {
                case NetworkStorageStructureReferenceType.Category:
                case NetworkStorageStructureReferenceType.Document:
                case NetworkStorageStructureReferenceType.Workspace:
                case NetworkStorageStructureReferenceType.Folder:
                    if ( ( ReferenceType == this.ReferenceType ) && ( Reference == this.Reference ) ) {
                        Output = this;
                    } else {
                        List<NetworkStorageStructureElement> Children = ( List<NetworkStorageStructureElement> ) this.Children;
                        if ( ( Children != null ) ) {
                            foreach ( NetworkStorageStructureElement Child in Children ) {
                                // Stops at the first match; later siblings are not searched.
                                if ( ( Output != null ) )
                                    break;
                                if ( Child != null )
                                    Output = Child.Find( ReferenceType, Reference );
                            }
                        }
                    }
                    break;
            }
            // A match that resolves as a shortcut is returned as its target.
            return (Output != null) ? ( Output.Shortcut ?? Output ) : null;
        }
        #endregion
    }
}
