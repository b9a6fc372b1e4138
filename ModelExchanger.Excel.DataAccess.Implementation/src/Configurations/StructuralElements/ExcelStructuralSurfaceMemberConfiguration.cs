/*
 * Maps 2D structural surface members to a worksheet. The constructor first declares the
 * point-connection and material types as dependencies, then registers each property with an order,
 * a header, unit handling, a format and, for references, the referenced type. Several columns
 * carry version information, either through IsVersionedFrom or through a second header tied to a
 * version. Thickness is handled differently from the other columns: its value is read as a string
 * with only unit labels, and its three point references have no order and are excluded from import
 * and export.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class ExcelStructuralSurfaceMemberConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceMember>
    {
        public ExcelStructuralSurfaceMemberConfiguration()
        {
            // Dependencies
            DependsOn(typeof(ExcelStructuralPointConnection), typeof(ExcelStructuralMaterial));

            // Property mappings
            Property(x => x.Material)
                .HasOrder(Order.Material)
                .HasReferenceTo(typeof(ExcelStructuralMaterial));

            Property(x => x.Type)
                .HasOrder(Order.Type);

            Property(x => x.ThicknessType)
                .HasOrder(Order.ThicknessType)
                .HasHeader("Thickness type");

            // Unlike the other length columns, Thickness gets no conversion helper and no format.
            // HasUnitHeader supplies only the "[mm]" and "[in]" labels, and
            // ShouldBeReadAs(typeof(string)) makes the value be read as a string.
            Property(x => x.Thickness)
                .HasOrder(Order.Thickness)
                .HasHeader("Thickness {unit}")
                .HasUnitConfiguration(unitConfig =>
                {
                    unitConfig.HasUnitHeader("[mm]", "[in]");
                })
                .ShouldBeReadAs(typeof(string));

            // PointFirst, PointSecond and PointThird share the header "Thickness", have no order
            // and are turned off for both import and export, yet each still records a reference to
            // a point connection.
            Property(x => x.Thickness.PointFirst)
                .HasHeader("Thickness")
                .ShouldImport(false)
                .ShouldExport(false)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection));

            Property(x => x.Thickness.PointSecond)
                .HasHeader("Thickness")
                .ShouldImport(false)
                .ShouldExport(false)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection));

            Property(x => x.Thickness.PointThird)
                .HasHeader("Thickness")
                .ShouldImport(false)
                .ShouldExport(false)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection));

            Property(x => x.Alignment)
                .HasOrder(Order.Alignment)
                .HasHeader("System plane at");

            // Nodes and InternalNodes are registered with ReferencesMode.Multiple, whereas
            // Material is registered as a plain reference.
            Property(x => x.Nodes)
                .HasOrder(Order.Nodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple);

            Property(x => x.InternalNodes)
                .HasOrder(Order.InternalNodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple);

            Property(x => x.EdgeShapes)
                .HasOrder(Order.EdgeShapes)
                .HasHeader("Edges");

            // Area and StructuralEccentricityZ are versioned from 1.0.6, while ParentId is
            // versioned from 1.0.5.
            Property(x => x.Area)
                .HasOrder(Order.Area)
                .HasHeader("Area {unit}")
                .HasUnitConfiguration(ConfigureAreaUnitWithSquareMetersAndSquareFeet)
                .HasFormat("0.000")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.Layer)
                .HasOrder(Order.Layer);

            Property(x => x.LCSAdjustmentLCS)
                .HasOrder(Order.LCSAdjustmentLCS)
                .HasHeader("LCS Type");

            // The three LCS coordinates use meters/feet with three decimals, whereas the
            // eccentricity columns use millimeters/inches with format "0".
            Property(x => x.LCSAdjustmentX)
                .HasOrder(Order.LCSAdjustmentX)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.LCSAdjustmentY)
                .HasOrder(Order.LCSAdjustmentY)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.LCSAdjustmentZ)
                .HasOrder(Order.LCSAdjustmentZ)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.LCSAdjustmentRotation)
                .HasOrder(Order.LCSAdjustmentRotation)
                .HasHeader("LCS Rotation {unit}")
                .HasUnitConfiguration(ConfigureAngleUnitWithDegrees)
                .HasFormat("0.00");

            // Two headers are registered here: "Eccentricity ez {unit}", tied to version 1.0.5,
            // and "Analysis Z Eccentricity {unit}", which has no version.
            Property(x => x.AnalysisEccentricityZ)
                .HasOrder(Order.AnalysisEccentricityZ)
                .HasHeader("Eccentricity ez {unit}", new Version(1, 0, 5))
                .HasHeader("Analysis Z Eccentricity {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0");

            Property(x => x.StructuralEccentricityZ)
                .HasOrder(Order.StructuralEccentricityZ)
                .HasHeader("Structural Z Eccentricity {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.Shape)
                .HasOrder(Order.Shape);

            // As with AnalysisEccentricityZ, there are two headers: the "Behaviour" spelling, tied
            // to version 1.0.0, and the "Behavior" spelling, which has no version.
            Property(x => x.Behaviour)
                .HasOrder(Order.Behaviour)
                .HasHeader("Behaviour in analysis", new Version(1, 0, 0))
                .HasHeader("Behavior in analysis");

            Property(x => x.Color)
                .HasOrder(Order.Color);

            Property(x => x.ParentId)
                .HasOrder(Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 5));
        }

        /// <summary>
        /// StructuralEccentricityZ has 17 and AnalysisEccentricityZ has 18, so the structural
        /// column comes first even though it is registered second. The values run from 2 to 22
        /// without gaps.
        /// </summary>
        private enum Order
        {
            Material = 2,
            Type = 3,
            ThicknessType = 4,
            Thickness = 5,
            Alignment = 6,
            Nodes = 7,
            InternalNodes = 8,
            EdgeShapes = 9,
            Area = 10,
            Layer = 11,
            LCSAdjustmentLCS = 12,
            LCSAdjustmentX = 13,
            LCSAdjustmentY = 14,
            LCSAdjustmentZ = 15,
            LCSAdjustmentRotation = 16,
            StructuralEccentricityZ = 17,
            AnalysisEccentricityZ = 18,
            Shape = 19,
            Behaviour = 20,
            Color = 21,
            ParentId = 22,
        }
    }
}
