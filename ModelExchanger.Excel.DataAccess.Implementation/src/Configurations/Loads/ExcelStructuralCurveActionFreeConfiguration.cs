/*
 * Describes the layout of ExcelStructuralCurveActionFree. This curve load refers only to a load
 * case and gives its geometry as X, Y and Z coordinate arrays plus a segment count, with no member
 * or edge references. The constructor declares the load case dependency and then registers each
 * property's position and, where needed, its header, format, unit configuration, reference or
 * starting version. A private method supplies the unit headers for both direction vectors.
 */
using ModelExchanger.Excel.DataAccess.Implementation.Configurations.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet.Units;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    public sealed class ExcelStructuralCurveActionFreeConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveActionFree>
    {
        const string lengthFormat = "0.000";
        /// <summary>
        /// This two-decimal format is shared by Value1 and Value2, so 4.127 is written as 4.13.
        /// </summary>
        const string valueFormat = "0.00";
        
        /// <summary>
        /// Positions start at Type = 2 and there is no ForceAction member, so Value1 is 5, LoadCase
        /// is 9 and CoordinatesZ is 15. The same names sit at other numbers in the member-based
        /// curve action configuration.
        /// </summary>
        enum Order
        {
            Type = 2,
            Distribution,
            Direction,

            Value1,
            Value2,

            Vector1,
            Vector2,
            
            LoadCase,
            Segments,
            CoordinateSystem,
            Location,
            CoordinatesX,
            CoordinatesY,
            CoordinatesZ
        }

        public ExcelStructuralCurveActionFreeConfiguration()
        {
            // LoadCase is the only reference property here, so its type is the only dependency.
            DependsOn(typeof(ExcelStructuralLoadCase));
            
            Property(x => x.Type)
                .HasOrder((int)Order.Type);

            Property(x => x.Distribution)
                .HasOrder((int)Order.Distribution);

            Property(x => x.Direction)
                .HasOrder((int)Order.Direction);

            Property(x => x.Value1)
                .HasOrder((int)Order.Value1)
                .HasHeader("Value 1 {unit}")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasFormat(valueFormat);

            Property(x => x.Value2)
                .HasOrder((int)Order.Value2)
                .HasHeader("Value 2 {unit}")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot)
                .HasFormat(valueFormat);

            // As in the member-based configuration, the vector is read as a string, is marked as
            // versioned from 2.0.0 and gets its unit headers from ConfigureDirectionVectorHeader.
            Property(x => x.DirectionVector)
                .HasOrder((int)Order.Vector1)
                .HasHeader("Vector 1(X;Y;Z) {unit}")
                .HasUnitConfiguration(ConfigureDirectionVectorHeader)
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new System.Version(2, 0, 0));
            
            Property(x => x.DirectionVector2)
                .HasOrder((int)Order.Vector2)
                .HasHeader("Vector 2(X;Y;Z) {unit}")
                .HasUnitConfiguration(ConfigureDirectionVectorHeader)
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new System.Version(2, 0, 0));

            Property(x => x.LoadCase)
                .HasOrder((int) Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase));

            Property(x => x.Segments)
                .HasOrder((int)Order.Segments);

            Property(x => x.CoordinateSystem)
                .HasOrder((int)Order.CoordinateSystem);

            Property(x => x.Location)
                .HasOrder((int)Order.Location);

            // Each axis is a separate array property that uses the array form of the metre/foot
            // length configuration. The X, Y and Z entries therefore sit in positions 13, 14 and
            // 15.
            Property(x => x.CoordinatesX)
                .HasOrder((int)Order.CoordinatesX)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);

            Property(x => x.CoordinatesY)
                .HasOrder((int)Order.CoordinatesY)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);

            Property(x => x.CoordinatesZ)
                .HasOrder((int)Order.CoordinatesZ)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMetersAndFeet);
        }

        /// <summary>
        /// The parameter type accepts only ForcePerLength direction vectors. The two texts match
        /// those of the member-based curve action configuration, metric first.
        /// </summary>
        private void ConfigureDirectionVectorHeader(ExcelObjectUnitPropertyConfiguration<ExcelLoadDirectionVector<UnitsNet.ForcePerLength>> config)
        {
            config.HasUnitHeader("[kN/m]", "[k/ft]");
        }
    }
}
