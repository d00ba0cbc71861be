/*
 * A form-closing button derived from ExButton that keeps its caption in its own field, defaulting
 * to "Close", turns on ShowFocus in its constructor, and reports a fixed minimum width.
 */
using AlriTia.SimpleControls.Buttons.Abstracts;
using System.ComponentModel;

namespace AlriTia.SimpleControls.Buttons
{
    /// <summary>
    /// Кнопка закрытия формы
    /// </summary>
    [ToolboxItem(false)]
    public class ExCloseButton : ExButton
    {
        /// <summary>
        /// Backing store for Caption; it holds "Close" until a caller assigns another value.
        /// </summary>
        private string caption = "Close";

        public ExCloseButton()
        {
            ShowFocus = true;
        }

        /// <summary>
        /// Текст на кнопке
        /// </summary>
        public override string Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }

        /// <summary>
        /// Минимальная ширина кнопки
        /// </summary>
        public override int MinimumWidth
        {
            get
            {
                // The minimum is a constant 55 whatever the caption holds.
                return 55;
            }
        }
    }
}
