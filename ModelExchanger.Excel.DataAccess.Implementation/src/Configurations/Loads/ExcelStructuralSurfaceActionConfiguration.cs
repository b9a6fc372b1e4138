/*
 * Maps surface actions to Excel at positions 2 to 10 of the private Order enum. The columns are
 * direction and type, a pressure value, and references to a 2D member, a 2D member region and a
 * load case. Coordinate system, location and parent ID follow. The three referenced types are
 * declared as dependencies before any property is mapped.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    /// <summary>
    /// Represents excel configuration of <see cref="ExcelStructuralSurfaceAction"/> class.
    /// </summary>
    public sealed class ExcelStructuralSurfaceActionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceAction>
    {
        public ExcelStructuralSurfaceActionConfiguration()
        {
            // Each dependency matches one reference column: 2D member, load case and 2D member
            // region.
            DependsOn(
                typeof(ExcelStructuralSurfaceMember),
                typeof(ExcelStructuralLoadCase),
                typeof(ExcelStructuralSurfaceMemberRegion));

            Property(x => x.Direction)
                .HasOrder((int)Order.Direction);

            Property(x => x.Type)
                .HasOrder((int)Order.Type);

            // Value uses pressure units, either kilonewtons per square meter or kilopounds force
            // per square foot, with two decimals, so 1.234 shows as 1.23.
            Property(x => x.Value)
                .HasOrder((int)Order.Value)
                .HasHeader("Value {unit}")
                .HasUnitConfiguration(ConfigurePressureUnitWithKilonewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot)
                .HasFormat("0.00");

            // Both 2D references use ReferencesOne mode with explicit headers, so each cell names
            // a single member or region.
            Property(x => x.Member2DReference)
                .HasOrder((int)Order.Member2DReference)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember), ReferencesMode.ReferencesOne, ';');

            Property(x => x.Member2DRegionReference)
                .HasOrder((int)Order.Member2DRegionReference)
                .HasHeader("2D Member Region")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion), ReferencesMode.ReferencesOne, ';');

            Property(x => x.LoadCase)
                .HasOrder((int)Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.ReferencesOne, ';');

            Property(x => x.CoordinateSystem)
                .HasOrder((int)Order.CoordinateSystem);

            Property(x => x.Location)
                .HasOrder((int)Order.Location);

            // Parent ID is versioned from 1.0.6 and is the only column in this layout with a
            // version marker.
            Property(x => x.ParentId)
                .HasOrder((int)Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new Version(1, 0, 6));
        }

        /// <summary>
        /// Excel file must contains header properties with following orders:
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Direction comes before Type here, the reverse of the point-load layouts.
            /// </summary>
            Direction = 2,
            Type = 3,
            Value = 4,
            Member2DReference = 5,
            Member2DRegionReference = 6,
            LoadCase = 7,
            CoordinateSystem = 8,
            Location = 9,
            ParentId = 10
        }
    }
}
