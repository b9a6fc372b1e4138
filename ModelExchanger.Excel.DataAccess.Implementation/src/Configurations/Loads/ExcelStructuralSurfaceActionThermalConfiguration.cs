/*
 * Configures the columns for ExcelStructuralSurfaceActionThermal. It declares dependencies on
 * surface members, their regions and load cases. It then gives the two temperature values headers
 * that depend on version, two-decimal formatting and a temperature unit helper. The last three
 * columns each reference exactly one record of the type they point to.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    public sealed class ExcelStructuralSurfaceActionThermalConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceActionThermal>
    {
        /// <summary>
        /// Positions run from Variation at 2 to LoadCase at 7.
        /// </summary>
        private enum Order
        {
            Variation = 2,
            Value1,
            Value2,
            Member2D,
            Member2DRegion,
            LoadCase
        }

        public ExcelStructuralSurfaceActionThermalConfiguration()
        {
            // All three referenced types are listed, one for each reference column below.
            DependsOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralSurfaceMemberRegion), typeof(ExcelStructuralLoadCase));

            Property(x => x.Variation).HasOrder((int) Order.Variation);
            // Two headers are registered: "T1 {unit}" tied to version 1.0.6, and "TempT {unit}"
            // with no version.
            Property(x => x.Value1)
                .HasOrder((int) Order.Value1)
                .HasHeader("T1 {unit}", new Version(1, 0, 6))
                .HasHeader("TempT {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
            // Value2 mirrors Value1, with "T2 {unit}" for version 1.0.6 and "TempB {unit}"
            // otherwise.
            Property(x => x.Value2)
                .HasOrder((int) Order.Value2)
                .HasHeader("T2 {unit}", new Version(1, 0, 6))
                .HasHeader("TempB {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureTemperatureUnitWithDegreesCelciusAndDegreesFahrenheit);
            // The member and region columns get explicit headers and each reference a single
            // record.
            Property(x => x.Member2D)
                .HasOrder((int) Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember), ReferencesMode.ReferencesOne);
            Property(x => x.Member2DRegion)
                .HasOrder((int) Order.Member2DRegion)
                .HasHeader("2D Member Region")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion), ReferencesMode.ReferencesOne);
            Property(x => x.LoadCase)
                .HasOrder((int) Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.ReferencesOne);
        }
    }
}
