using System;
using GarveNor.FluentConfiguration;

namespace ModelExchanger.AdvanceDesign.DataAccess.Contracts
{
  public interface IAdvanceDesignObjectConfigurator : IObjectConfigurator<IAdvanceDesignObjectConfiguration>
  {
    /// <summary>
    /// The type configured for the section path (e.g. "STRUCTURE.NODE"), or null when no
    /// configuration names that section.
    /// </summary>
    Type GetTypeFromSection(string section);
  }
}
