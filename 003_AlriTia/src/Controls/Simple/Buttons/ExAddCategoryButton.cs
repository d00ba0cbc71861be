/*
 * A focus-showing button whose caption starts as "Add Category"; assigning Caption replaces that
 * text with any string, since the override just stores the value.
 */
using System.ComponentModel;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.Controls.Simple.Buttons
{
    [ToolboxItem(false)]
    public class ExAddCategoryButton : ExButton
    {
        private string caption = "Add Category";
        public ExAddCategoryButton()
        {
            ShowFocus = true;
        }
 
        public override string Caption
        {
                get{return caption;}
                set{caption = value;}
        }
    }
}
