/*
 * Static helpers: an ease-in-ease-out curve over a 0-to-1 fraction, and linear interpolation
 * between two doubles or two ints.
 */
namespace AlriTia.Controls.Indi.Extra.Transitions
{
    class Utility
    {
        public static double convertLinearToEaseInEaseOut(double dElapsed)
        {
            double dLinear1 = (dElapsed > 0.5) ? 0.5 : dElapsed;
            double dLinear2 = (dElapsed > 0.5) ? dElapsed - 0.5 : 0.0;

            // A quadratic rise to 0.5 at the midpoint is followed by a mirrored quadratic to 1.0,
            // so 0.25 gives 0.125 and 0.75 gives 0.875.
            return (2 * dLinear1 * dLinear1) + (2 * dLinear2 * (1 - dLinear2));
        }

        public static double interpolate(double d1, double d2, double dPercentage)
        {
            double dDiff = d2 - d1;
            double dDiff2 = dDiff * dPercentage;
            // Example: from 10 to 20 at 0.25 gives 12.5.
            return d1 + dDiff2;
        }

        public static int interpolate(int i1, int i2, double dPercentage)
        {
            //d1 and d2 don't have to be the min and the max

            double d = interpolate((double)i1, (double)i2, dPercentage);
            // The cast truncates toward zero, so 10 to 20 at 0.25 yields 12, and 20 to 10 at 0.25
            // yields 17.
            return (int)d;
        }
    }
}
