/*
 * Reloads a strip's first line from a list of tags and an owning IData.
 */
using QuariVia.Data;
using System.Collections.Generic;

namespace AlriTia.Controls.Wall.Tech
{
    public interface ITagsStrip : IComeToLife
    {
        void ReloadFirstLine(List<ITag> tags, IData owner);        
    }
}
