/*
 * A SuperTextBox of SearchBoxItem entries, hidden from the toolbox, adding nothing.
 */
using AlriTia.SimpleControls.Buttons.Abstracts;
using SuperTextBox;

namespace AlriTia.Controls.Search.SuperSearchBox
{
    [System.ComponentModel.ToolboxItem(false)]
    class SuperSearchBox : SuperTextBox.SuperTextBox<SearchBoxItem>
    {
	}
}
