/*
 * Declares helpers that classify a text line as a comment, section definition, section row or
 * multi-line. They also extract a section name, a Row, or the line from a multi-line.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Interfaces
{
  public interface IAdvanceDesignWrapperService
  {
    SectionNameInformation GetSectionInformation( int    maxDepth,
                                                  string line );

    /// <summary>
    /// This method takes the same maxDepth argument as GetSectionInformation.
    /// </summary>
    bool                   IsSectionDefinition( int    maxDepth,
                                                string line );

    bool                   IsComment( string line );

    bool                   IsSectionRow( string line );

    Row                    GetSectionRow( string line );

    bool                   IsMultiLine( string line );

    string                 GetLineFromMultiLine( string line );
  }
}
