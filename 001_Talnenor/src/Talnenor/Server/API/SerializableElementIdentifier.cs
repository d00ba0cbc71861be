using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Talnenor.Server.API
{
    /// <summary>
    /// The wire form of an ElementIdentifier: the keys of the typed identifier as parallel
    /// name and value lists (values in invariant text).
    /// </summary>
    [Serializable]
    public sealed class SerializableElementIdentifier : ElementIdentifier
    {
        private static readonly Dictionary<string, Func<long, ElementIdentifier>> Types =
            new Dictionary<string, Func<long, ElementIdentifier>>(StringComparer.OrdinalIgnoreCase)
            {
                { "IMP_Users", ID => new UsersElementIdentifier(ID) },
                { "IMP_Tags", ID => new TagsElementIdentifier(ID) },
                { "IMP_ContentItems", ID => new ContentItemsElementIdentifier(ID) },
                { "IMP_Documents", ID => new DocumentsElementIdentifier(ID) },
                { "IMP_TagsTypes", ID => new CategoriesElementIdentifier(ID) },
            };

        public string[] Fields { get; set; }
        public string[] Values { get; set; }

        public SerializableElementIdentifier() { }

        public SerializableElementIdentifier(ElementIdentifier Element)
            : base(Element.Table, Element.ID)
        {
            PropertyInfo[] keys = Element.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            Fields = Array.ConvertAll(keys, P => P.Name);
            Values = Array.ConvertAll(keys, P => Convert.ToString(P.GetValue(Element, null), CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The typed identifier of Table with the keys set from Fields/Values; unknown names are
        /// skipped. Null for a table that has no typed identifier.
        /// </summary>
        public ElementIdentifier ToElementIdentifier()
        {
            Func<long, ElementIdentifier> create;
            if (string.IsNullOrEmpty(Table) || !Types.TryGetValue(Table, out create))
                return null;
            ElementIdentifier result = create(ID);
            for (int i = 0; Fields != null && Values != null && i < Fields.Length && i < Values.Length; i++)
            {
                PropertyInfo key = result.GetType().GetProperty(Fields[i], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (key != null)
                    key.SetValue(result, Convert.ChangeType(Values[i], key.PropertyType, CultureInfo.InvariantCulture), null);
            }
            return result;
        }
    }
}
