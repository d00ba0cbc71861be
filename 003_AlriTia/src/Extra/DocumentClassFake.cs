/*
 * Document type that also carries the IBaseContentClassFake interface and adds a tag list.
 */
using QuariVia.Data;
using System.Collections.Generic;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed partial class Types
        {
            public class DocumentClassFake : BaseDocumentClass, IBaseContentClassFake
            {
                /// <summary>
                /// Starts with an empty list, so Tags stays non-null unless a caller assigns null.
                /// </summary>
                public DocumentClassFake() {
                    Tags = new List<ITag>();
                }

                public List<ITag> Tags { get; set; }
            }
        }
    }
}
