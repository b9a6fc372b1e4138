/*
 * Builds a composite cross-section profile from workbook data, the reverse of
 * AdmDefinitionConverter. ConvertToAdm returns null for a null source; otherwise ProcessPolygon
 * walks the parallel Materials and PolygonContours arrays. Each kept row becomes one polygon. Its
 * contour text is parsed by the shape parser in the unit system from the mapper context, and its
 * material comes from the caller's lookup function or is carried over from an earlier row. The
 * polygons keep row order and are stored under the source name.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared.Converters
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using AnalysisDataModel.Libraries;
    using AnalysisDataModel.Subtypes.CrossSectionShape;

    using GarveNor.CodeContracts;

    using ModelExchanger.Excel.DataAccess.Implementation.Helpers;

    using ModelExchanger.Excel.DataAccess.Models.Subtypes.CrossSectionShape;

    /// <summary>
    /// Class for converting <see cref="ExcelCompositeShapeDef"/> to <see cref="CompositeProfileDefinition"/>.
    /// </summary>
    public sealed class ExcelDefinitionConverter : IExcelDefinitionConverter
    {
        private readonly IExcelCompositeShapeParser shapeParser;
        private readonly IMapperContext mapperContext;

        public ExcelDefinitionConverter(IExcelCompositeShapeParser shapeParser, IMapperContext mapperContext)
        {
            this.shapeParser = Guard.IsNotNull(shapeParser, nameof(shapeParser));
            this.mapperContext = Guard.IsNotNull(mapperContext, nameof(mapperContext));
        }

        /// <inheritdoc />
        public CompositeProfileDefinition ConvertToAdm(ExcelCompositeShapeDef source, Func<string, StructuralMaterial>
            materialGetterFunc)
        {
            if (source is null)
            {
                return null;
            }

            CompositeProfileDefinition dest = this.ConvertHelp(source, materialGetterFunc);
            return dest;
        }

        private CompositeProfileDefinition ConvertHelp(ExcelCompositeShapeDef source, Func<string, StructuralMaterial>
            materialGetterFunc)
        {
            CheckDataForHelp(source, materialGetterFunc);

            IList<PolygonDefinition> definitions = new List<PolygonDefinition>();

            this.ProcessPolygon(source, materialGetterFunc, definitions);

            // ToList copies the working list before it is wrapped read-only, so the profile does
            // not share it.
            CompositeProfileDefinition result = new CompositeProfileDefinition(source.Name, definitions.ToList().AsReadOnly());

            return result;
        }

        private static void CheckDataForHelp(ExcelCompositeShapeDef source,
            Func<string, StructuralMaterial> materialGetterFunc)
        {
            Guard.IsNotNull(source, nameof(source));
            Guard.IsNotNull(materialGetterFunc, nameof(materialGetterFunc));
        }

        private void ProcessPolygon(ExcelCompositeShapeDef source, Func<string, StructuralMaterial> materialGetterFunc,
            IList<PolygonDefinition> definitions)
        {
            // Declared outside the loop so that a row with no material name reuses the last
            // material looked up; if the first row has none, the material stays null.
            StructuralMaterial material = null;

            // The loop is bounded by Materials, so PolygonContours must hold at least as many
            // entries. Example: materials [A, null, null, B] with contours [c0, c1, null, c3] keep
            // rows 0, 1 and 3, giving polygons A/c0, A/c1 and B/c3.
            for (int index = 0; index < source.Materials.Length; index++)
            {
                // A row is kept if it is the first row or has a material or a contour, so row 0 is
                // kept even when both are null.
                if (!(index == 0 || source.Materials[index] != null || source.PolygonContours[index] != null))
                {
                    continue;
                }

                material = source.Materials[index] != null ? materialGetterFunc.Invoke(source.Materials[index]) : material;

                // A kept row with a material but no contour throws here; the contour text is read
                // in the unit system of the workbook.
                definitions.Add(new PolygonDefinition(material,
                    this.shapeParser.ReadContour(source.PolygonContours[index], this.mapperContext.SystemOfUnits)
                        .ToArray()));
            }
        }
    }
}
