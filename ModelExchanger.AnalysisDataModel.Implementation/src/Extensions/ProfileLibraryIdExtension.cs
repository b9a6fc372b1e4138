/*
 * Checks whether a profile library id lies between the bounds of a key/value pair, both bounds
 * included; when the two bounds are equal, any id matches.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AnalysisDataModel.Implementation.Extensions
{
  public static class ProfileLibraryIdExtension
  {
    public static bool IsInRange(this ProfileLibraryId type4Job, KeyValuePair<ProfileLibraryId, ProfileLibraryId> range)
    {
      if (range.Key == range.Value)
      {
        return true;
      }
      return range.Key <= type4Job && type4Job <= range.Value;
    }
  }
}
