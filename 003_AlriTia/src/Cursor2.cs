/*
 * Subclasses the Windows Forms cursor type converter, adding only a default constructor.
 */
namespace AlriTia
{   
    internal class Cursor2 : System.Windows.Forms.CursorConverter
    {
        public Cursor2()
            : base()
        { }
    }
}
