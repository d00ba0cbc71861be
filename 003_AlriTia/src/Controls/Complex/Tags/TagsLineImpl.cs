
namespace AlriTia.Controls.Complex.Tags
{
    /// <summary>
    /// Полноценная линия сквозных быстрых кнопок для доступа к функционалу.
    /// </summary>
    public class TagsLineImpl : TagsLine
    {
        /// <summary>
        /// Инициилизация.
        /// </summary>
        public TagsLineImpl():base()
        {

        }
    }
}
