using System;
using GarveNor.FluentConfiguration;

namespace ModelExchanger.AdvanceDesign.DataAccess.Contracts
{
  public interface IAdvanceDesignObjectPropertyConfiguration : IObjectPropertyConfiguration
  {
    bool Import { get; }

    /// <summary>
    /// True when the value read is turned into a unit by the unit configuration before it is set.
    /// </summary>
    bool IsUnit { get; }

    /// <summary>
    /// The type the column text is parsed as.
    /// </summary>
    Type ReadAsType { get; }

    /// <summary>
    /// Column index counted from the row start; -1 when not set.
    /// </summary>
    int Position { get; }

    /// <summary>
    /// Column index counted back from the row end; -1 when not set.
    /// </summary>
    int PositionFromEnd { get; }

    bool IsArray { get; }

    IAdvanceDesignObjectArrayPropertyConfiguration ArrayConfiguration { get; }
  }
}
