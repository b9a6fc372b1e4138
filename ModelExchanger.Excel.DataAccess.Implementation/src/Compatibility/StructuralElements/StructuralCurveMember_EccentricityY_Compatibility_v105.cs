/*
 * Rule for the single EccentricityEy value, whose span runs from the first supported version to
 * 1.0.5. Only the downgrade hooks are replaced, and both ignore the incoming value. They rebuild
 * the single figure from the member's begin and end Y eccentricities, while upgrades keep the base
 * pass-through.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.DataAccess.Implementation.Compatibility.StructuralElements
{
    [PublicAPI]
    public sealed class StructuralCurveMember_EccentricityY_Compatibility_v105 : BaseExcelObjectPropertyCompatibility<ExcelStructuralCurveMember, UnitsNet.Length>
    {
        public override string PropertyName => "EccentricityEy";

        public override Version CompatibleWith => new Version(1, 0, 5);

        public override Version MinimumVersion => ExcelConstants.SupportedSafVersions.First();

        public override Version MaximumVersion => new Version(1, 0, 5);

        protected override UnitsNet.Length ImportDowngrade(ExcelStructuralCurveMember instance, object value, SystemOfUnits unitSystem)
        {
            return GetEccentricityYValue(instance);
        }

        protected override UnitsNet.Length ExportDowngrade(ExcelStructuralCurveMember instance, object value, SystemOfUnits unitSystem)
        {
            return GetEccentricityYValue(instance);
        }

        /// <summary>
        /// Returns the larger of the two lengths, e.g. begin 10 mm and end 25 mm give 25 mm.
        /// </summary>
        private UnitsNet.Length GetEccentricityYValue(ExcelStructuralCurveMember instance)
        {
            return new[] { instance.AnalysisEccentricityYBegin, instance.AnalysisEccentricityYEnd }.Max();
        }
    }
}
