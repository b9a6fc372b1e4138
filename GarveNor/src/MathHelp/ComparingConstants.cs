/*
 * Shared double-comparison tolerance, 0.00001, which is one unit in the fifth decimal place.
 */
namespace GarveNor.MathHelp
{
    public static class ComparingConstants
    {
        public const double DoubleComparisionDelta = 0.00001;
        public const int DecimalPlaces = 5;
    }
}
