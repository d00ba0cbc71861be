/*
 * A button whose caption defaults to Clear and can be reassigned, with a fixed minimum width of
 * 55, hidden from the designer toolbox.
 */
using AlriTia.Properties;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
  [System.ComponentModel.ToolboxItem(false)]
  public class ExClearButton : ExButton
  {
    private string caption = "Clear";
    public override string Caption
    {
      get { return caption; }
      set { caption = value; }
    }

    public override int MinimumWidth
    {
      get { return 55; }
    }
  }
}
