/*
 * Help text topics with explicit, contiguous values 1 to 11.
 */
namespace QuariVia.Presentations
{
    public enum HelpTextENUM
    {
        PrivateDropBox=1,
        PublicDropBox=2,
        TeamDropbox=3,
        ImperaBox=4,
        CollaborationTool=5,
        Boxes=6,
        OneChoice=7,
        IsTopic=8,
        Stages=9,
        CheckBoxesHELP=10,
        ConnectedBoxes=11
    }

}
