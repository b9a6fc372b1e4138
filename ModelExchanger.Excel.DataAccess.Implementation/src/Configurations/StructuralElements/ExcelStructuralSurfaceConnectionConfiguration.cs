/*
 * Maps surface connections to spreadsheet columns: references to 2D members and their regions,
 * then subsoil name, description and spring values, then a parent ID. Both referenced types are
 * declared as dependencies because their columns hold references to them. Numeric subsoil values
 * share a six-decimal format and take either a specific-weight or a force-per-length unit setup.
 * Only the parent ID column is tied to a version.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    using Models;
    using Models.Attributes;
    using Models.StructuralElements;
    using System;
    using UnitsNet;

    public sealed class ExcelStructuralSurfaceConnectionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralSurfaceConnection>
    {
        /// <summary>
        /// Positions run from 2 to 12, and ParentId takes the last one, after all subsoil columns.
        /// </summary>
        private enum Order
        {
            Member2D = 2,
            Member2DRegion = 3,
            SubsoilName = 4,
            SubsoilDescription = 5,
            SubsoilC1X = 6,
            SubsoilC1Y = 7,
            SubsoilC1Z = 8,
            SubsoilStiffness = 9,
            SubsoilC2X = 10,
            SubsoilC2Y = 11,
            ParentId = 12,
        }

        /// <summary>
        /// Shows six decimals, so 0.75 becomes 0.750000.
        /// </summary>
        private const string unitFormat = "0.000000";

        public ExcelStructuralSurfaceConnectionConfiguration()
        {
            DependsOn(typeof(ExcelStructuralSurfaceMember),
                      typeof(ExcelStructuralSurfaceMemberRegion));

            // Each reference column accepts several entries separated by ';'.
            Property(x => x.Member2D)
                .HasOrder((int)Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember), multipleReferencesSeparator: ';');

            Property(x => x.Member2DRegion)
                .HasOrder((int)Order.Member2DRegion)
                .HasHeader("2D Member Region")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMemberRegion), multipleReferencesSeparator: ';');

            Property(x => x.SubsoilName)
                .HasOrder((int)Order.SubsoilName)
                .HasHeader("Subsoil");

            Property(x => x.SubsoilDescription)
                .HasOrder((int)Order.SubsoilDescription)
                .HasHeader("Description");

            // C1x, C1y and the C1z value use the specific-weight unit setup (force per volume),
            // while C2x and C2y below use force per length.
            Property(x => x.SubsoilC1X)
                .HasOrder((int)Order.SubsoilC1X)
                .HasHeader("C1x {unit}")
                .HasUnitConfiguration(ConfigureSpecificWeightUnitWithMeganewtonsPerCubicMeterAndKilopoundsForcePerCubicFoot)
                .HasFormat(unitFormat);

            Property(x => x.SubsoilC1Y)
                .HasOrder((int)Order.SubsoilC1Y)
                .HasHeader("C1y {unit}")
                .HasUnitConfiguration(ConfigureSpecificWeightUnitWithMeganewtonsPerCubicMeterAndKilopoundsForcePerCubicFoot)
                .HasFormat(unitFormat);

            // SubsoilC1Z has no unit or format and its header is "C1z Spring"; the numeric C1z
            // value is the separate SubsoilStiffness column headed "C1z {unit}".
            Property(x => x.SubsoilC1Z)
                .HasOrder((int)Order.SubsoilC1Z)
                .HasHeader("C1z Spring");

            Property(x => x.SubsoilStiffness)
                .HasOrder((int)Order.SubsoilStiffness)
                .HasHeader("C1z {unit}")
                .HasUnitConfiguration(ConfigureSpecificWeightUnitWithMeganewtonsPerCubicMeterAndKilopoundsForcePerCubicFoot)
                .HasFormat(unitFormat);

            Property(x => x.SubsoilC2X)
                .HasOrder((int)Order.SubsoilC2X)
                .HasHeader("C2x {unit}")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasFormat(unitFormat);

            Property(x => x.SubsoilC2Y)
                .HasOrder((int)Order.SubsoilC2Y)
                .HasHeader("C2y {unit}")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasFormat(unitFormat);
            
                // Only this column is versioned, from 1.0.6, unlike the storey configuration,
                // which is versioned as a whole.
                Property(person => person.ParentId)
                    .HasOrder((int)Order.ParentId)
                    .HasHeader("Parent ID")
                    .IsVersionedFrom(new Version(1, 0, 6));
        }
    }
}
