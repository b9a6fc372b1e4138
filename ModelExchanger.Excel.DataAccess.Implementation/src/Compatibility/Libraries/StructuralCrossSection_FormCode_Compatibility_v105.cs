/*
 * Converts a cross-section row's FormCode to its version 1.0.5 form, on both import and export.
 * Only manufactured or combination cross-sections keep a code, which the inherited Getv105FormCode
 * maps; every other cross-section type yields null. The adapter covers file versions from the
 * first supported SAF version up to 1.0.5.
 */
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Implementation.Compatibility.Libraries;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using System;
using System.Linq;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility.Libraries
{
    public sealed class StructuralCrossSection_FormCode_Compatibility_v105 : StructuralCrossSection_FormCode_BaseCompatibility
    {
        private readonly IEnumMapper enumMapper;

        public StructuralCrossSection_FormCode_Compatibility_v105(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper ?? throw new ArgumentNullException(nameof(enumMapper));
        }

        public override string PropertyName => "FormCode";

        public override Version CompatibleWith => new Version(1, 0, 5);

        public override Version MinimumVersion => ExcelConstants.SupportedSafVersions.First();

        public override Version MaximumVersion => new Version(1, 0, 5);

        protected override int? ImportDowngrade(ExcelStructuralCrossSection instance, object value, SystemOfUnits unitSystem)
        {
            // The cast accepts only a boxed int or null; any other boxed type throws
            // InvalidCastException.
            return DowngradeFormCodeFrom106(instance, (int?)value);
        }

        protected override int? ExportDowngrade(ExcelStructuralCrossSection instance, object value, SystemOfUnits unitSystem)
        {
            return DowngradeFormCodeFrom106(instance, (int?)value);
        }

        private int? DowngradeFormCodeFrom106(ExcelStructuralCrossSection instance, int? v106FormCode)
        {
            // The row holds the cross-section type as text, so the enum mapper parses it to the
            // enum before the comparison.
            var crossSectionType = enumMapper.StringToEnum<CrossSectionType>(instance.CrossSectionType);
            if (crossSectionType == CrossSectionType.Manufactured || crossSectionType == CrossSectionType.Combination)
            {
                return Getv105FormCode(v106FormCode);
            }

            return null;
        }
    }
}
