using GarveNor.FluentConfiguration;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Infrastructure;

namespace ModelExchanger.AdvanceDesign.DataAccess.Contracts
{
  public interface IAdvanceDesignObjectConfiguration : IObjectConfiguration<IAdvanceDesignObjectPropertyConfiguration>
  {
    /// <summary>
    /// The dotted section path the object is read from.
    /// </summary>
    string Section { get; }

    bool Import { get; }

    /// <summary>
    /// Decides which section reader reads the section.
    /// </summary>
    AdvanceDesignSectionType SectionType { get; }
  }
}
