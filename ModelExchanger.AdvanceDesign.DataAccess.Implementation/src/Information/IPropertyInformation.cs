/*
 * Describes one configured property: its configuration, the columns it covers and its type. It
 * also declares two checks that match a position.
 */
using System;
using System.Collections.Generic;

using ModelExchanger.AdvanceDesign.DataAccess.Contracts;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Information
{
  public interface IPropertyInformation
  {
    IAdvanceDesignObjectPropertyConfiguration Configuration { get; }
    List<IColumnInformation> Columns { get; set; }
    Type PropertyType { get; }

    bool IsPositionMatch( int position );

    bool IsPositionFromEndMatch( int position );
  }
}
