/*
 * Maps openings in 2D surface members to a worksheet. It declares the surface member and
 * point-connection types as dependencies, then registers the Member2D reference, node references,
 * edges, area and parent ID with their orders and headers. Area and ParentId are both versioned
 * from 1.0.6.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class ExcelStructuralSurfaceMemberOpeningConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceMemberOpening>
    {
        public ExcelStructuralSurfaceMemberOpeningConfiguration()
        {
            // Dependencies
            DependsOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralPointConnection));

            // Property mappings
            Property(x => x.Member2D)
                .HasOrder(Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember));

            // Nodes takes several point-connection references through ReferencesMode.Multiple,
            // while Member2D above refers to a single surface member.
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

            Property(x => x.ParentId)
                .HasOrder(Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 6));
        }

        private enum Order
        {
            Member2D = 2,
            Nodes = 3,
            EdgeShapes = 4,
            Area = 5,
            ParentId = 6,
        }
    }
}
