/*
 * Builds a composite profile definition from an Excel shape whose Materials and PolygonContours
 * arrays are read by the same index. Each contour becomes a polygon definition made of points
 * built from the contour's X and Y values. Each polygon gets the material looked up for its row.
 * When that lookup returns null, it gets the last material found in an earlier row instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using AutoMapper;

using GarveNor.CodeContracts;

using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.Excel.Conversion.Contracts;
using SAF.DataAccess.Models.Subtypes.CrossSectionShape;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed partial class CompositeShapeDefToCrossSectionDefinitionConverter : ITypeConverter<ExcelCompositeShapeDef,
        CompositeProfileDefinition>
    {
        private CompositeProfileDefinition ConvertHelp(
            ExcelCompositeShapeDef source,
            Func<string, StructuralMaterial> materialGetterFunc)
        {
            // Guard throws before any row is read if the shape or the material lookup is null.
            CheckDataForHelp(source, materialGetterFunc);

            IList<PolygonDefinition> definitions = new List<PolygonDefinition>();

            ProcessPolygon(source, materialGetterFunc, definitions);

            // The collected definitions are copied into a read-only collection before the profile
            // is built.
            var compositeProfileDefinition =
                new CompositeProfileDefinition(source.Name, definitions.ToList().AsReadOnly());

            return compositeProfileDefinition;
        }

        private static void CheckDataForHelp(ExcelCompositeShapeDef source,
            Func<string, StructuralMaterial> materialGetterFunc)
        {
            Guard.IsNotNull(source, nameof(source));
            Guard.IsNotNull(materialGetterFunc, nameof(materialGetterFunc));
        }

        private void ProcessPolygon(
            ExcelCompositeShapeDef source,
            Func<string, StructuralMaterial> materialGetterFunc,
            IList<PolygonDefinition> definitions)
        {
            StructuralMaterial material = null;

            // The loop runs over Materials only, so PolygonContours must be at least as long. Any
            // contours past that length are ignored.
            for (int i = 0; i < source.Materials.Length; i++)
            {
                // The first row is always taken; later rows are skipped only when both the
                // material and the contour are null. A taken row without a contour adds no
                // polygon; only its material is carried on to the rows after it.
                if (i == 0 ||
                    source.Materials[i] != null ||
                    source.PolygonContours[i] != null)
                {
                    // The lookup can be called with null. For example, with Materials ["A", null]
                    // and contours [c0, c1], row 0 uses the lookup of "A". Row 1 calls the lookup
                    // with null, and if that returns null, c1 also gets material A.
                    material = materialGetterFunc(source.Materials[i]) ?? material;
                    if (source.PolygonContours[i] == null)
                    {
                        continue;
                    }

                    definitions.Add(new PolygonDefinition(material,
                        source.PolygonContours[i].Points.Select(point => new Point2D(point.X.Value, point.Y.Value))
                            .ToArray()));
                }
            }
        }
    }
}
