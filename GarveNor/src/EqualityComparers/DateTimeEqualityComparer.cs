/*
 * Compares DateTime values field by field down to the millisecond, so ticks below one millisecond
 * are ignored and two values 0.5 ms apart within the same millisecond count as equal.
 */
using System;
using System.Collections.Generic;

namespace GarveNor.EqualityComparers
{
  public class DateTimeEqualityComparer : EqualityComparer<DateTime>
  {
    public override bool Equals(DateTime x, DateTime y)
    {
      return x.Year == y.Year
        && x.Month == y.Month
        && x.Day == y.Day
        && x.Hour == y.Hour
        && x.Minute == y.Minute
        && x.Second == y.Second
        && x.Millisecond == y.Millisecond;
    }

    public override int GetHashCode(DateTime obj)
    {
      unchecked
      {
        // The hash mixes the same seven fields Equals reads, so equal values hash alike, and
        // unchecked lets the multiply by 397 wrap.
        var hashCode = obj.Year; 
        hashCode = (hashCode * 397) ^ obj.Month;
        hashCode = (hashCode * 397) ^ obj.Day;
        hashCode = (hashCode * 397) ^ obj.Hour;
        hashCode = (hashCode * 397) ^ obj.Minute;
        hashCode = (hashCode * 397) ^ obj.Second;
        hashCode = (hashCode * 397) ^ obj.Millisecond;
        return hashCode;
      }
    }
  }
}
