#region

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace AlriTia.Controls.Wall.Filters.CustomFilters
{
    /// <summary>
    /// Представление над кастомным фильтром.
    /// Отрисовывает LinkLabel с текстом фильтра.
    /// <see cref="ICustomWallFilterPlaceHolder"/>
    /// </summary>
    [ToolboxItem(false)]
    public partial class CustomWallFilterPlaceHolder : UserControl
    {
    }
}
