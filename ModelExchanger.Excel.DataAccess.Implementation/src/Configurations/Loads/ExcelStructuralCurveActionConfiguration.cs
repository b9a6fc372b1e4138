/*
 * Describes how an ExcelStructuralCurveAction is laid out in a workbook. Each model property is
 * registered through the inherited Property builder with a position number, and some also get a
 * header text, a numeric format, a unit configuration, a reference to another element type or a
 * starting version. The constructor does all of this. It first calls DependsOn with every type
 * that a HasReferenceTo call below points at, then registers the properties in position order. The
 * private method at the end supplies unit header texts for the two direction-vector properties.
 */
using ModelExchanger.Excel.DataAccess.Implementation.Configurations.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet.Units;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    public sealed class ExcelStructuralCurveActionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveAction>
    {
        /// <summary>
        /// Positions count up from Type = 2 in declaration order, so Value1 is 6, Vector1 is 8,
        /// LoadCase is 15 and ParentId is 25. Inserting a member here renumbers every member after
        /// it.
        /// </summary>
        enum Order
        {
            Type = 2,
            ForceAction,
            Distribution,
            Direction,

            Value1,
            Value2,

            Vector1,
            Vector2,

            Member,
            MemberRib,
            Member2D,
            Edge,
            InternalEdge,
            LoadCase,
            CoordinateSystem,
            Location,
            CoordinateDefinition,
            Origin,
            Extent,
            StartPoint,
            EndPoint,
            EccentricityEy,
            EccentricityEz,
            ParentId
        }

        public ExcelStructuralCurveActionConfiguration()
        {
            // Each of these types is the target of a HasReferenceTo call below, so a new reference
            // property needs its target type added here as well.
            DependsOn(typeof(ExcelStructuralCurveMember),
                typeof(ExcelStructuralCurveMemberRib),
                typeof(ExcelStructuralSurfaceMember),
                typeof(ExcelStructuralCurveEdge),
                typeof(ExcelStructuralLoadCase));

            Property(x => x.Type)
                .HasOrder((int) Order.Type);

            Property(x => x.ForceAction)
                .HasOrder((int) Order.ForceAction);

            Property(x => x.Distribution)
                .HasOrder((int) Order.Distribution);

            Property(x => x.Direction)
                .HasOrder((int) Order.Direction);

            // The header carries a {unit} token next to the force-per-length unit configuration.
            // Format "0.00" keeps two decimals, so 3.456 is written as 3.46.
            Property(x => x.Value1)
                .HasOrder((int) Order.Value1)
                .HasHeader("Value 1 {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);

            Property(x => x.Value2)
                .HasOrder((int) Order.Value2)
                .HasHeader("Value 2 {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithKilonewtonsPerMeterAndKilopoundsForcePerFoot);

            // The vector is read as a string and is marked as versioned from 2.0.0. Its unit
            // headers come from the private method below because its type is a direction vector of
            // ForcePerLength, not a plain ForcePerLength.
            Property(x => x.DirectionVector)
                .HasOrder((int) Order.Vector1)
                .HasHeader("Vector 1(X;Y;Z) {unit}")
                .HasUnitConfiguration(ConfigureUnitHeadersForDirectionVector)
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new System.Version(2, 0, 0));

            Property(x => x.DirectionVector2)
                .HasOrder((int) Order.Vector2)
                .HasHeader("Vector 2(X;Y;Z) {unit}")
                .HasUnitConfiguration(ConfigureUnitHeadersForDirectionVector)
                .ShouldBeReadAs(typeof(string))
                .IsVersionedFrom(new System.Version(2, 0, 0));

            Property(x => x.Member)
                .HasOrder((int) Order.Member)
                .HasReferenceTo(typeof(ExcelStructuralCurveMember));
            
            Property(x => x.MemberRib)
                .HasOrder((int) Order.MemberRib)
                .HasReferenceTo(typeof(ExcelStructuralCurveMemberRib));

            Property(x => x.Member2D)
                .HasOrder((int) Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember));

            // Edge gets only a whole-number format and no reference, unlike InternalEdge, so no
            // type is added to DependsOn for it.
            Property(x => x.Edge)
                .HasOrder((int) Order.Edge)
                .HasFormat("0");

            Property(x => x.InternalEdge)
                .HasOrder((int) Order.InternalEdge)
                .HasReferenceTo(typeof(ExcelStructuralCurveEdge));

            Property(x => x.LoadCase)
                .HasOrder((int) Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase));

            Property(x => x.CoordinateSystem)
                .HasOrder((int) Order.CoordinateSystem);

            Property(x => x.Location)
                .HasOrder((int) Order.Location);

            Property(x => x.CoordinateDefinition)
                .HasOrder((int) Order.CoordinateDefinition);

            Property(x => x.Origin)
                .HasOrder((int) Order.Origin);

            Property(x => x.Extent)
                .HasOrder((int) Order.Extent);

            // Start and end points keep three decimals, so 1.23456 is written as 1.235.
            Property(x => x.StartPoint)
                .HasOrder((int) Order.StartPoint)
                .HasHeader("Start point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            Property(x => x.EndPoint)
                .HasOrder((int) Order.EndPoint)
                .HasHeader("End point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            // Eccentricities use the millimetre/inch configuration with format "0", so 12.6 is
            // shown as 13.
            Property(x => x.EccentricityEy)
                .HasOrder((int) Order.EccentricityEy)
                .HasHeader("Eccentricity ey {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);

            Property(x => x.EccentricityEz)
                .HasOrder((int) Order.EccentricityEz)
                .HasHeader("Eccentricity ez {unit}")
                .HasFormat("0")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);
            
            // ParentId takes the last position, 25, and is marked as versioned from 1.0.6, an
            // earlier version than the two vectors.
            Property(x => x.ParentId)
              .HasOrder((int) Order.ParentId)
              .HasHeader("Parent ID")
              .IsVersionedFrom(new System.Version(1, 0, 6));
        }

        /// <summary>
        /// Gives the vector properties two unit header texts: kilonewtons per metre first, kips per
        /// foot second. The free curve action configuration passes the same pair.
        /// </summary>
        private void ConfigureUnitHeadersForDirectionVector(ExcelObjectUnitPropertyConfiguration<ExcelLoadDirectionVector<UnitsNet.ForcePerLength>> config)
        {
            config.HasUnitHeader("[kN/m]", "[k/ft]");
        }
    }
}
