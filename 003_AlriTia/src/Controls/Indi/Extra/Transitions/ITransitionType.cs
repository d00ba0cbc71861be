/*
 * Maps an elapsed time to a progress fraction and a completion flag, returning both through out
 * parameters.
 */
namespace AlriTia.Controls.Indi.Extra.Transitions
{
    public interface ITransitionType
    {
        void onTimer(int iTime, out double dPercentage, out bool bCompleted);
    }
}
