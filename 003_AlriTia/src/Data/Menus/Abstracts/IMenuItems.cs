/*
 * Fills a ToolStrip owner with generated items for a given source string.
 */
using System.Windows.Forms;

namespace AlriTia.Data.Menus.Abstracts
{
    public interface IMenuItems
    {
        void GenerateItemsCollection(ToolStrip owner, string source);
    }
}
