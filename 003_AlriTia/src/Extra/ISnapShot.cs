/*
 * Reports whether a captured snapshot is in its default state.
 */
namespace AlriTia.Extra
{
    public interface ISnapShot
    {
        bool IsDefaultState();
    }
}
