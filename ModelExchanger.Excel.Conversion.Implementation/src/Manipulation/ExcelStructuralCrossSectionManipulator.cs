/*
 * Splits a structural cross-section into itself and its composite shape definition so both can be
 * stored as separate module objects, and on reading reattaches the definition by matching its name
 * to the cross-section's profile. The Supports value selects this manipulator for cross-sections.
 */
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.Subtypes.CrossSectionShape;
using GarveNor.IOC.Patterns;

namespace ModelExchanger.Excel.Conversion.Implementation.Manipulation
{
    public sealed class ExcelStructuralCrossSectionManipulator : IExcelObjectManipulator, IServiceForEnum<SupportedManipulationsFor>
    {
        #region Implementation of TypeServiceFor.

        public SupportedManipulationsFor Supports { get; }
            = SupportedManipulationsFor.StructuralCrossSection;

        #endregion
        #region Implementation of IExcelObjectManipulator.

        public IReadOnlyList<IExcelModuleObject> Explode(IExcelObject excelObject)
        {
            var structuralCrossSection = excelObject as ExcelStructuralCrossSection;
            // Without a definition, or for input that is not a cross-section, a one-element array
            // is returned, holding null in the latter case.
            return structuralCrossSection?.Definition != null
                ? new IExcelModuleObject[] { structuralCrossSection, structuralCrossSection.Definition }
                : new [] { structuralCrossSection };
        }

        public IExcelObject Implode(IExcelObject excelObject, IReadOnlyList<IExcelModuleObject> allObjects)
        {
            var css = excelObject as ExcelStructuralCrossSection;
            var definitions = allObjects.OfType<ExcelCompositeShapeDef>().ToArray();
            // Expects a cross-section as input. No matching name sets Definition to null; two
            // definitions with the same name make SingleOrDefault throw.
            css.Definition = definitions.SingleOrDefault(definition => definition.Name == css.Profile);
            return css;
        }

        #endregion
    }
}
