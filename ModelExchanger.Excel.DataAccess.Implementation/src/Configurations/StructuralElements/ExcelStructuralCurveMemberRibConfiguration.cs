/*
 * Maps the properties of ExcelStructuralCurveMemberRib in the same way as the curve member
 * configuration. The constructor registers each property with a position from its Order enum, plus
 * headers, references and unit settings. Unlike the curve member, its four effective-width columns
 * use a private unit configuration. That configuration converts between UnitsNet.Length and plain
 * numbers only when the row's EffectiveWidth is "Width", and passes other values through
 * unchanged. Begin and end node names are marked ShouldImport(false), and two properties carry a
 * second header tied to a version.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class ExcelStructuralCurveMemberRibConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveMemberRib>
    {
        #region Ctors

        public ExcelStructuralCurveMemberRibConfiguration()
        {
            // ExcelStructuralSurfaceMember is listed because Member2D references one surface
            // member; the other two types back CrossSection and the two node lists.
            DependsOn(typeof(ExcelStructuralPointConnection), typeof(ExcelStructuralCrossSection), typeof(ExcelStructuralSurfaceMember));

            Property(x => x.Member2D)
                .HasHeader("2D member")
                .HasOrder((int)Order.Member2D)
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember), ReferencesMode.ReferencesOne, ';');

            // CrossSection gets two headers: "Cross section" with no version and "Cross-section"
            // tied to 1.0.5. Position below likewise pairs a header tied to 1.0.0 with an
            // unversioned one.
            Property(x => x.CrossSection)
                .HasHeader("Cross section")
                .HasHeader("Cross-section", new Version(1, 0, 5))
                .HasOrder((int)Order.CrossSection)
                .HasReferenceTo(typeof(ExcelStructuralCrossSection), ReferencesMode.ReferencesOne, ';');

            Property(x => x.Nodes)
                .HasOrder((int)Order.Nodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');

            Property(x => x.Segments)
                .HasOrder((int)Order.Segments);

            // Both node-name columns carry ShouldImport(false) here, while the curve member
            // configuration gives the same two columns no such setting.
            Property(x => x.NodeStartName)
                .HasHeader("Begin node")
                .HasOrder((int)Order.NodeStartName)
                .ShouldImport(false);

            Property(x => x.NodeEndName)
                .HasHeader("End node")
                .HasOrder((int)Order.NodeEndName)
                .ShouldImport(false);

            Property(x => x.InternalNodes)
                .HasOrder((int)Order.InternalNodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');

            Property(x => x.Length)
                .HasHeader("Length {unit}")
                .HasOrder((int)Order.Length)
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet);

            Property(x => x.GeometricalShape)
                .HasOrder((int)Order.GeometricalShape);

            Property(x => x.Alignment)
                .HasOrder((int)Order.Alignment);

            // Unlike the curve member, the rib has only EccentricityEz, with no version limits and
            // no compatibilities.
            Property(x => x.EccentricityEz)
                .HasHeader("Eccentricity ez {unit}")
                .HasOrder((int)Order.EccentricityEz)
                .HasFormat("0")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches);

            Property(x => x.TypeOfConnection)
                .HasOrder((int)Order.TypeOfConnection);

            Property(x => x.Position)
                .HasOrder((int)Order.Position)
                .HasHeader("Position of the rib", new Version(1, 0, 0))
                .HasHeader("Shape of the rib");

            Property(x => x.Layer)
                .HasOrder((int)Order.Layer);

            Property(x => x.Behaviour)
                .HasHeader("Behaviour in analysis")
                .HasOrder((int)Order.Behaviour);

            Property(x => x.EffectiveWidth)
                .HasOrder((int)Order.EffectiveWidth);

            // The four width columns use ConfiguredLengthUnitWithMillimetersAndInchesOrDouble
            // rather than a base class unit method, so a value that is not a length passes through
            // as it is.
            Property(x => x.WidthLeftForCheck)
                .HasHeader("Width left for check {unit}")
                .HasOrder((int)Order.WidthLeftForCheck)
                .HasFormat("0")
                .HasUnitConfiguration(ConfiguredLengthUnitWithMillimetersAndInchesOrDouble);

            Property(x => x.WidthRightForCheck)
                .HasHeader("Width right for check {unit}")
                .HasOrder((int)Order.WidthRightForCheck)
                .HasFormat("0")
                .HasUnitConfiguration(ConfiguredLengthUnitWithMillimetersAndInchesOrDouble);

            Property(x => x.WidthLeftForForces)
                .HasHeader("Width left for internal forces {unit}")
                .HasOrder((int)Order.WidthLeftForForces)
                .HasFormat("0")
                .HasUnitConfiguration(ConfiguredLengthUnitWithMillimetersAndInchesOrDouble);

            Property(x => x.WidthRightForForces)
                .HasHeader("Width right for internal forces {unit}")
                .HasOrder((int)Order.WidthRightForForces)
                .HasFormat("0")
                .HasUnitConfiguration(ConfiguredLengthUnitWithMillimetersAndInchesOrDouble);

            Property(x => x.Color)
                .HasOrder((int)Order.Color);

            Property(x => x.ParentId)
                .HasHeader("Parent ID")
                .HasOrder((int)Order.ParentId)
                .IsVersionedFrom(new Version(1, 0, 6));
        }
        /// <summary>
        /// In each pair, the first lambda turns a UnitsNet.Length into its number of millimeters
        /// (or inches) and returns any other value unchanged. The second lambda wraps a number into
        /// a Length only when the instance's EffectiveWidth equals "Width" (case-sensitive string
        /// ==), and otherwise returns the value as is. Example: with EffectiveWidth "Width", 250.0
        /// becomes Length.FromMillimeters(250) under the metric unit; with any other
        /// EffectiveWidth, 250.0 stays a plain number.
        /// </summary>
        private void ConfiguredLengthUnitWithMillimetersAndInchesOrDouble(ExcelObjectUnitPropertyConfiguration<ExcelStructuralCurveMemberRib, object> unitConfig)
        {
            // When EffectiveWidth is "Width", value must be a boxed double, because (double)value
            // unboxes it: a null throws NullReferenceException and a boxed int throws
            // InvalidCastException.
            unitConfig.HasMetricUnit((instance, value) => value is UnitsNet.Length length ? length.Millimeters : value,
                                     (instance, value) => instance.EffectiveWidth == "Width" ? UnitsNet.Length.FromMillimeters((UnitsNet.QuantityValue)(double)value) : value,
                                     "[mm]");
            // The imperial pair mirrors the metric one, using inches and the "[in]" label.
            unitConfig.HasImperialUnit((instance, value) => value is UnitsNet.Length length ? length.Inches : value,
                                       (instance, value) => instance.EffectiveWidth == "Width" ? UnitsNet.Length.FromInches((UnitsNet.QuantityValue)(double)value) : value,
                                       "[in]");
        }
        #endregion

        #region Types

        /// <summary>
        /// Values run from 2 to 23 with no gaps, and here they follow the same sequence as the
        /// Property calls in the constructor.
        /// </summary>
        private enum Order
        {
            Member2D = 02,
            CrossSection = 03,
            Nodes = 04,
            Segments = 05,
            NodeStartName = 06,
            NodeEndName = 07,
            InternalNodes = 08,
            Length = 09,
            GeometricalShape = 10,
            Alignment = 11,
            EccentricityEz = 12,
            TypeOfConnection = 13,
            Position = 14,
            Layer = 15,
            Behaviour = 16,
            EffectiveWidth = 17,
            WidthLeftForCheck = 18,
            WidthRightForCheck = 19,
            WidthLeftForForces = 20,
            WidthRightForForces = 21,
            Color = 22,
            ParentId = 23,
        }

        #endregion
    }
}
