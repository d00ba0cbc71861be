/*
 * Turns elapsed time into eased progress. The constructor rejects durations of zero or less.
 * onTimer divides the elapsed time by the duration, passes that fraction through Utility's
 * ease-in-ease-out curve, and reports completion once the fraction reaches 1.
 */
using System;

namespace AlriTia.Controls.Indi.Extra.Transitions
{
    public class TransitionType_EaseInEaseOut : ITransitionType
    {
        double m_dTransitionTime = 0.0;

        public TransitionType_EaseInEaseOut(int iTransitionTime)
        {
            if (iTransitionTime <= 0)
            {
                throw new Exception("Transition time must be greater than zero.");
            }

            m_dTransitionTime = iTransitionTime;
        }

        #region ITransitionType Members
        public void onTimer(int iTime, out double dPercentage, out bool bCompleted)
        {
            // Example: with a duration of 200 and a time of 50 the fraction is 0.25, which the
            // curve maps to 0.125.
            double dLinearPercentage = ((double)iTime) / m_dTransitionTime;
            dPercentage = Utility.convertLinearToEaseInEaseOut(dLinearPercentage);

            // Progress is pinned to exactly 1.0 here because the curve falls again past 1; for
            // example, a time of 300 over 200 gives 1.5, which the curve maps to 0.5.
            if (dLinearPercentage >= 1)
            {
                dPercentage = 1.0;
                bCompleted = true;
            }
            else
            {
                bCompleted = false;
            }
        }
        #endregion
    }
}
