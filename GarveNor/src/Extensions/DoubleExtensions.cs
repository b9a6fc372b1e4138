using System;
using System.Globalization;
using GarveNor.MathHelp;

namespace GarveNor.Extensions
{
  public static class DoubleExtensions
  {
    /// <summary>
    /// Used when no format is given: at most <see cref="ComparingConstants.DecimalPlaces"/> decimals, so 0.30000000000000004 becomes "0.3".
    /// </summary>
    private static readonly string DefaultFormat = "0." + new string('#', ComparingConstants.DecimalPlaces);

    /// <summary>
    /// True when the two values differ by no more than tolerance.
    /// </summary>
    public static bool Equals(this double value, double other, double tolerance)
    {
      return Math.Abs(value - other) <= tolerance;
    }

    /// <summary>
    /// Formats with the invariant culture; a null format rounds to <see cref="ComparingConstants.DecimalPlaces"/> decimals.
    /// </summary>
    public static string ToFormattedInvariantCultureString(this double value, string format = null)
    {
      return value.ToString(format ?? DefaultFormat, CultureInfo.InvariantCulture);
    }

    public static string ToInvariantCultureString(this double value)
    {
      return value.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Null stays null.
    /// </summary>
    public static string ToInvariantCultureString(this double? value)
    {
      return value?.ToString(CultureInfo.InvariantCulture);
    }
  }
}
