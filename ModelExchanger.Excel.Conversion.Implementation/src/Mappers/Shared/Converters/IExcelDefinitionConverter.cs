using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.Excel.DataAccess.Models.Subtypes.CrossSectionShape;
using System;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    /// <summary>
    /// Represents a converter from an SAF <see cref="ExcelCompositeShapeDef"/> to ADM <see cref="CompositeProfileDefinition"/>
    /// </summary>
    public interface IExcelDefinitionConverter
    {
        /// <summary>
        /// Converts a <paramref name="source"/> SAF definition instance to ADM <see cref="CompositeProfileDefinition"/>
        /// </summary>
        CompositeProfileDefinition ConvertToAdm(ExcelCompositeShapeDef source, Func<string, StructuralMaterial> materialGetterFunc);
    }
}
