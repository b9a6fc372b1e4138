/*
 * Defines the common column layout for point loads that reference a node or a curve member. It is
 * generic over the load type and its UnitsNet quantity, such as Force or Torque. This abstract
 * constructor runs before each subclass constructor and maps type, direction, action, references,
 * value, load case, coordinate settings, PositionX, DeltaX and Repeat. Subclasses then add the
 * unit for Value and any extra columns.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Loads
{
    /// <summary>
    /// Represents excel configuration of <see cref="ExcelStructuralPointLoadBase{TValue}"/> class.
    /// </summary>
    public abstract class ExcelStructuralPointLoadBaseConfiguration<TForce, TValue> : ExcelObjectCommonConfiguration<TForce>
        where TForce : ExcelStructuralPointLoadBase<TValue>
        where TValue : struct, IQuantity
    {
        protected ExcelStructuralPointLoadBaseConfiguration()
        {
            // The three dependency types are exactly those referenced below by ReferenceNode,
            // ReferenceMember and LoadCase.
            DependsOn(
                typeof(ExcelStructuralPointConnection),
                typeof(ExcelStructuralLoadCase),
                typeof(ExcelStructuralCurveMember));

            Property(x => x.Type)
                .HasOrder((int)Order.Type);

            Property(x => x.Direction)
                .HasOrder((int)Order.Direction);

            Property(x => x.ForceAction)
                .HasOrder((int)Order.ForceAction);

            Property(x => x.ReferenceNode)
                .HasOrder((int)Order.ReferenceNode)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.ReferencesOne, ';');

            Property(x => x.ReferenceMember)
                .HasOrder((int)Order.ReferenceMember)
                .HasReferenceTo(typeof(ExcelStructuralCurveMember), ReferencesMode.ReferencesOne, ';');

            // Value gets its order, header and two-decimal format here but no unit configuration.
            // The unit differs by quantity, so each derived configuration supplies it.
            Property(x => x.Value)
                .HasOrder((int)Order.Value)
                .HasHeader("Value {unit}")
                .HasFormat("0.00");

            Property(x => x.LoadCase)
                .HasOrder((int)Order.LoadCase)
                .HasReferenceTo(typeof(ExcelStructuralLoadCase), ReferencesMode.ReferencesOne, ';');

            Property(x => x.CoordinateSystem)
                .HasOrder((int)Order.CoordinateSystem);

            Property(x => x.Origin)
                .HasOrder((int)Order.Origin);

            Property(x => x.CoordinateDefinition)
                .HasOrder((int)Order.CoordinateDefinition);

            // PositionX and DeltaX use the length configuration variant ending in OrDouble, unlike
            // the plain meters-and-feet variant used for free point coordinates, and both show
            // three decimals.
            Property(x => x.PositionX)
                .HasOrder((int)Order.PositionX)
                .HasHeader("Position x {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            Property(x => x.DeltaX)
                .HasOrder((int)Order.DeltaX)
                .HasHeader("Delta x {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            Property(x => x.Repeat)
                .HasOrder((int)Order.Repeat)
                .HasHeader("Repeat (n)")
                .HasFormat("0");
        }

        /// <summary>
        /// Excel file must contains header properties with following orders:
        /// </summary>
        private enum Order
        {
            Type = 2,
            Direction = 3,
            ForceAction = 4,
            ReferenceNode = 5,
            ReferenceMember = 6,
            /// <summary>
            /// Order 8 is left unused here; ExcelStructuralPointActionConfiguration places its
            /// direction vector there.
            /// </summary>
            Value = 7,
            LoadCase = 9,
            CoordinateSystem = 10,
            Origin = 11,
            CoordinateDefinition = 12,
            PositionX = 13,
            /// <summary>
            /// Repeat sits at 14, between PositionX and DeltaX, even though it is mapped last. Its
            /// 0 format shows whole numbers, so 2.6 would show as 3.
            /// </summary>
            Repeat = 14,
            DeltaX = 15
        }
    }
}
