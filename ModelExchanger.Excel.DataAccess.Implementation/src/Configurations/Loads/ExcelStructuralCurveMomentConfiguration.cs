/*
 * Describes the workbook layout of ExcelStructuralCurveMoment. It follows the curve action
 * configuration property by property, with two differences: it has no direction vectors, and its
 * two values use a torque-per-length unit configuration instead of force per length. The
 * constructor declares the referenced element types through DependsOn. It then registers each
 * property's position and, where needed, its header, format, unit configuration, reference target
 * or starting version through the inherited Property builder.
 */
using ModelExchanger.Excel.DataAccess.Implementation.Configurations.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    public sealed class ExcelStructuralCurveMomentConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveMoment>
    {
        /// <summary>
        /// With no vector members, every position from Member onward is two lower than in the curve
        /// action configuration: Member is 8, LoadCase is 13 and ParentId is 23.
        /// </summary>
        enum Order
        {
            Type = 2,
            ForceAction,
            Distribution,
            Direction,

            Value1,
            Value2,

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

        public ExcelStructuralCurveMomentConfiguration()
        {
            // These are the same five types as in the curve action configuration, in a different
            // order. Each one matches a HasReferenceTo target below.
            DependsOn(typeof(ExcelStructuralCurveMember),
                typeof(ExcelStructuralCurveMemberRib),
                typeof(ExcelStructuralSurfaceMember),
                typeof(ExcelStructuralLoadCase),
                typeof(ExcelStructuralCurveEdge));
            
            Property(x => x.Type)
                .HasOrder((int) Order.Type);

            Property(x => x.ForceAction)
                .HasOrder((int) Order.ForceAction);

            Property(x => x.Distribution)
                .HasOrder((int) Order.Distribution);

            Property(x => x.Direction)
                .HasOrder((int) Order.Direction);

            // Both values use the torque-per-length configuration with two decimals, so 7.891 is
            // written as 7.89.
            Property(x => x.Value1)
                .HasOrder((int) Order.Value1)
                .HasHeader("Value 1 {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot);

            Property(x => x.Value2)
                .HasOrder((int) Order.Value2)
                .HasHeader("Value 2 {unit}")
                .HasFormat("0.00")
                .HasUnitConfiguration(ConfigureTorquePerLengthUnitWithKilonewtonMetersPerMeterAndKilopoundForceFeetPerFoot);

            Property(x => x.Member)
                .HasOrder((int) Order.Member)
                .HasReferenceTo(typeof(ExcelStructuralCurveMember));
            
            Property(x => x.MemberRib)
                .HasOrder((int) Order.MemberRib)
                .HasReferenceTo(typeof(ExcelStructuralCurveMemberRib));

            // Member2D gets the explicit header "2D Member" and refers to
            // ExcelStructuralSurfaceMember, which is why that type appears in DependsOn.
            Property(x => x.Member2D)
                .HasOrder((int) Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember));

            // Edge has only a whole-number format and no reference target.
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

            // Start and end points keep three decimals through the metre/foot length
            // configuration.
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

            // Here the unit configuration is set before the format, the reverse of the curve
            // action file. In both files eccentricities are written as whole millimetres or
            // inches.
            Property(x => x.EccentricityEy)
                .HasOrder((int) Order.EccentricityEy)
                .HasHeader("Eccentricity ey {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0");

            Property(x => x.EccentricityEz)
                .HasOrder((int) Order.EccentricityEz)
                .HasHeader("Eccentricity ez {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0");
            
            // ParentId takes the last position, 23, and is marked as versioned from 1.0.6.
            Property(x => x.ParentId)
              .HasOrder((int) Order.ParentId)
              .HasHeader("Parent ID")
              .IsVersionedFrom(new System.Version(1, 0, 6));
        }
    }
}
