using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.Excel.DataAccess.Models.Subtypes.CrossSectionShape;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    /// <summary>
    /// Represents a converter from an ADM <see cref="CompositeProfileDefinition"/> to <see cref="ExcelCompositeShapeDef"/>
    /// </summary>
    public interface IAdmDefinitionConverter
    {
        /// <summary>
        /// Converts a <paramref name="source"/> ADM definition instance to SAF <see cref="ExcelCompositeShapeDef"/>
        /// </summary>
        ExcelCompositeShapeDef ConvertToExcel(CompositeProfileDefinition source);
    }
}
