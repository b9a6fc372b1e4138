using System;
using GarveNor.EqualityComparers;

namespace GarveNor.Extensions
{
  public static class DateTimeExtensions
  {
    private static readonly DateTimeEqualityComparer Comparer = new DateTimeEqualityComparer();

    /// <summary>
    /// Equal to the millisecond, ignoring Kind, as <see cref="DateTimeEqualityComparer"/> compares.
    /// </summary>
    public static bool IsEqualTo(this DateTime value, DateTime other)
    {
      return Comparer.Equals(value, other);
    }
  }
}
