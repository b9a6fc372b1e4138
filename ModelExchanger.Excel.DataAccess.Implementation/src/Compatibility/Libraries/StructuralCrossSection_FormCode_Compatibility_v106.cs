/*
 * Converts a cross-section row's FormCode from its version 1.0.5 form to the 1.0.6 form, on both
 * import and export. Only manufactured or combination cross-sections keep a code, which the
 * inherited Getv106FormCode maps; any other cross-section type yields null. The property name and
 * version range come from the base class.
 */
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility.Libraries
{
    public sealed class StructuralCrossSection_FormCode_Compatibility_v106 : StructuralCrossSection_FormCode_BaseCompatibility
    {
        private readonly IEnumMapper enumMapper;

        public StructuralCrossSection_FormCode_Compatibility_v106(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper ?? throw new ArgumentNullException(nameof(enumMapper));
        }

        public override Version CompatibleWith => new Version(1, 0, 6);

        protected override int? ImportUpgrade(ExcelStructuralCrossSection instance, object value, SystemOfUnits unitSystem)
        {
            return UpgradeValueFromV105(instance, value);
        }

        protected override int? ExportUpgrade(ExcelStructuralCrossSection instance, object value, SystemOfUnits unitSystem)
        {
            return UpgradeValueFromV105(instance, value);
        }

        private int? UpgradeValueFromV105(ExcelStructuralCrossSection instance, object value)
        {
            // The cross-section type is stored as text on the row, so the enum mapper parses it
            // before the type check.
            var crossSectionType = enumMapper.StringToEnum<CrossSectionType>(instance.CrossSectionType);
            if (crossSectionType == CrossSectionType.Manufactured || crossSectionType == CrossSectionType.Combination)
            {
                return Getv106FormCode((int?)value);
            }

            return null;
        }
    }
}
