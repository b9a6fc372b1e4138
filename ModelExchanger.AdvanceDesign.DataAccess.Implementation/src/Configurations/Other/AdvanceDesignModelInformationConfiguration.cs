/*
 * Maps the model information record read from the DNGL section. It binds twelve properties to the
 * consecutive column positions 0 through 11.
 */
using System;

using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Infrastructure;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Other
{
  public sealed class AdvanceDesignModelInformationConfiguration : AdvanceDesignObjectConfiguration<AdvanceDesignModelInformation>
  {
    public AdvanceDesignModelInformationConfiguration()
    {
      // This class derives from the plain object configuration rather than the common one, and it
      // sets its section type explicitly as AdvanceDesignSection.
      HasSection( "DNGL" );
      HasSectionType( AdvanceDesignSectionType.AdvanceDesignSection );

      Property( obj => obj.Version ).HasPosition( (int) Position.Version );
      Property( obj => obj.Language ).HasPosition( (int) Position.Language );
      Property( obj => obj.Title ).HasPosition( (int) Position.Title );
      // The unit properties at positions 3 through 8 are read like the others, and this
      // configuration attaches no unit conversion to them.
      Property( obj => obj.LengthUnit ).HasPosition( (int) Position.LengthUnit );
      Property( obj => obj.LoadUnit ).HasPosition( (int) Position.LoadUnit );
      Property( obj => obj.MassUnit ).HasPosition( (int) Position.MassUnit );
      Property( obj => obj.AngleUnit ).HasPosition( (int) Position.AngleUnit );
      Property( obj => obj.TimeUnit ).HasPosition( (int) Position.TimeUnit );
      Property( obj => obj.MomentUnit ).HasPosition( (int) Position.MomentUnit );
      Property( obj => obj.Workspace ).HasPosition( (int) Position.Workspace );
      Property( obj => obj.Rigidity ).HasPosition( (int) Position.Rigidity );
      Property( obj => obj.VerticalAxis ).HasPosition( (int) Position.VerticalAxis );
    }

    #region Positions

    /// <summary>
    /// Each value is a column index used by exactly one property, so no two properties share a
    /// column. Renumbering a value moves which column feeds that property.
    /// </summary>
    private enum Position
    {
      Version = 0,
      Language = 1,
      Title = 2,
      LengthUnit = 3,
      LoadUnit = 4,
      MassUnit= 5,
      AngleUnit = 6,
      TimeUnit = 7,
      MomentUnit = 8,
      Workspace = 9,
      Rigidity = 10,
      VerticalAxis = 11
    }

    #endregion
  }
}
