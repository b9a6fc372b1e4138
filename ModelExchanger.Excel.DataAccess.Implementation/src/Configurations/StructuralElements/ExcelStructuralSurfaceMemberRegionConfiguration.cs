/*
 * Maps regions of 2D surface members to a worksheet. Dependencies on surface members, materials
 * and point connections are declared first, then each property gets its order, header, unit
 * handling and format. Thickness and EccentricityEz share the millimeter/inch helper with
 * whole-number format "0", while Area uses square meters/feet with three decimals. Area and
 * ParentId are versioned from 1.0.6.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class ExcelStructuralSurfaceMemberRegionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceMemberRegion>
    {
        public ExcelStructuralSurfaceMemberRegionConfiguration()
        {
            // Dependencies
            DependsOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralMaterial), typeof(ExcelStructuralPointConnection));

            // Property mappings
            Property(x => x.Material)
                .HasOrder(Order.Material)
                .HasReferenceTo(typeof(ExcelStructuralMaterial));

            // Unlike the surface member's Thickness, this one is a plain length column with the
            // millimeter/inch helper and format "0", and it is not read as a string.
            Property(x => x.Thickness)
                .HasOrder(Order.Thickness)
                .HasHeader("Thickness {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0");

            Property(x => x.Alignment)
                .HasOrder(Order.Alignment)
                .HasHeader("System plane at");

            Property(x => x.Member2D)
                .HasOrder(Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember));

            Property(x => x.Nodes)
                .HasOrder(Order.Nodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple);

            Property(x => x.EdgeShapes)
                .HasOrder(Order.EdgeShapes)
                .HasHeader("Edges");

            Property(x => x.Area)
                .HasOrder(Order.Area)
                .HasHeader("Area {unit}")
                .HasUnitConfiguration(ConfigureAreaUnitWithSquareMetersAndSquareFeet)
                .HasFormat("0.000")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.EccentricityEz)
                .HasOrder(Order.EccentricityEz)
                .HasHeader("Eccentricity ez {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0");

            Property(x => x.ParentId)
                .HasOrder(Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 6));
        }

        /// <summary>
        /// EccentricityEz (8) comes before Area (9) even though Area is registered first. The
        /// values run from 2 to 10 without gaps.
        /// </summary>
        private enum Order
        {
            Material = 2,
            Thickness = 3,
            Alignment = 4,
            Member2D = 5,
            Nodes = 6,
            EdgeShapes = 7,
            EccentricityEz = 8,
            Area = 9,
            ParentId = 10,
        }
    }
}
