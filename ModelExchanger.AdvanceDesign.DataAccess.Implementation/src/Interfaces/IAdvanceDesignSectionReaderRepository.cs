/*
 * Returns the section reader to use for a given section type.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Infrastructure;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces
{
  public interface IAdvanceDesignSectionReaderRepository
  {
    IAdvanceDesignSectionReader Get( AdvanceDesignSectionType type );
  }
}
