/*
 * Describes how edge supports are laid out as sheet columns. The constructor first declares the
 * surface member sheet as a dependency, then registers each model property in turn with a fluent
 * chain. Each chain sets the column position from the private Order enum and may add a header,
 * number format, unit configuration, reference target or version gate. Translation stiffness
 * columns use a pressure unit configuration and rotation stiffness columns use a rotational
 * stiffness per length configuration. Their headers carry a {unit} placeholder, as do the start
 * and end point headers. The Parent ID column is read and written only for file version 1.0.6 or
 * later.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    using Models;
    using Models.Attributes;
    using Models.StructuralElements;
    using System;
    using UnitsNet;

    /// <summary>
    /// Maps an edge support on a 2D member to one sheet row; each property below is a column placed
    /// by its Order value.
    /// </summary>
    public sealed class ExcelStructuralEdgeConnectionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralEdgeConnection>
    {
        /// <summary>
        /// Column positions start at 2, so lower positions appear to be kept by the common base
        /// configuration; changing a value moves the column in every written file.
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Each value from 2 to 22 is used by exactly one property below, with no gaps, so a
            /// new column needs an unused number.
            /// </summary>
            Type = 2,
            Member2D = 3,
            Edge = 4,
            TranslationXType = 5,
            TranslationYType = 6,
            TranslationZType = 7,
            RotationXType = 8,
            RotationYType = 9,
            RotationZType = 10,
            TranslationXStiffness = 11,
            TranslationYStiffness = 12,
            TranslationZStiffness = 13,
            RotationXStiffness = 14,
            RotationYStiffness = 15,
            RotationZStiffness = 16,
            CoordinateSystem = 17,
            CoordinateDefinition = 18,
            Origin = 19,
            StartPoint = 20,
            EndPoint = 21,
            ParentId = 22
        }

        /// <summary>
        /// Six decimals keep small stiffness values from rounding to zero in the cell, for example
        /// 0.0000125 shows as 0.000013 rather than 0.00.
        /// </summary>
        private const string stiffnessFormat = "0.000000";

        public ExcelStructuralEdgeConnectionConfiguration()
        {
            // The surface member sheet must be handled first so that the 2D Member column can
            // resolve its references to rows there.
            DependsOn(typeof(ExcelStructuralSurfaceMember));

            Property(x => x.Type)
                .HasOrder((int)Order.Type);

            // The ';' separator lets one cell hold several surface member references, for example
            // two members written as two entries joined by a semicolon.
            Property(x => x.Member2D)
                .HasOrder((int)Order.Member2D)
                .HasHeader("2D Member")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember), multipleReferencesSeparator: ';');

            // The "0" format shows no decimal places, so an edge value of 3.0 is written as 3.
            Property(x => x.Edge)
                .HasOrder((int)Order.Edge)
                .HasFormat("0");

            // The six type columns use the short headers ux, uy, uz, fix, fiy and fiz. The
            // stiffness columns at positions 11 to 16 follow the same X, Y, Z order, translations
            // first.
            Property(x => x.TranslationXType)
                .HasOrder((int)Order.TranslationXType)
                .HasHeader("ux");

            Property(x => x.TranslationYType)
                .HasOrder((int)Order.TranslationYType)
                .HasHeader("uy");

            Property(x => x.TranslationZType)
                .HasOrder((int)Order.TranslationZType)
                .HasHeader("uz");

            Property(x => x.RotationXType)
                .HasOrder((int)Order.RotationXType)
                .HasHeader("fix");

            Property(x => x.RotationYType)
                .HasOrder((int)Order.RotationYType)
                .HasHeader("fiy");

            Property(x => x.RotationZType)
                .HasOrder((int)Order.RotationZType)
                .HasHeader("fiz");

            // Translation stiffness uses the pressure unit configuration. The same header, format
            // and unit chain is repeated for Y and Z, so a change to one axis should be made to
            // all three.
            Property(x => x.TranslationXStiffness)
                .HasOrder((int)Order.TranslationXStiffness)
                .HasHeader("Stiffness X {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);

            Property(x => x.TranslationYStiffness)
                .HasOrder((int)Order.TranslationYStiffness)
                .HasHeader("Stiffness Y {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);

            Property(x => x.TranslationZStiffness)
                .HasOrder((int)Order.TranslationZStiffness)
                .HasHeader("Stiffness Z {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);

            // Rotational stiffness uses a different unit configuration from translation stiffness.
            // Its headers reuse the Fix, Fiy and Fiz naming of the type columns.
            Property(x => x.RotationXStiffness)
                .HasOrder((int)Order.RotationXStiffness)
                .HasHeader("Stiffness Fix {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);

            Property(x => x.RotationYStiffness)
                .HasOrder((int)Order.RotationYStiffness)
                .HasHeader("Stiffness Fiy {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);

            Property(x => x.RotationZStiffness)
                .HasOrder((int)Order.RotationZStiffness)
                .HasHeader("Stiffness Fiz {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);

            // Coordinate system, coordinate definition and origin are given only a position, with
            // no header, format or unit set here.
            Property(x => x.CoordinateSystem)
                .HasOrder((int)Order.CoordinateSystem);

            Property(x => x.CoordinateDefinition)
                .HasOrder((int)Order.CoordinateDefinition);

            Property(x => x.Origin)
                .HasOrder((int)Order.Origin);

            // Start and end points are shown to three decimals, so 1.23456 is written as 1.235.
            // They use the OrDouble length configuration, not the plain length configuration that
            // the node coordinate columns use.
            Property(x => x.StartPoint)
                .HasOrder((int)Order.StartPoint)
                .HasHeader("Start point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

            Property(x => x.EndPoint)
                .HasOrder((int)Order.EndPoint)
                .HasHeader("End point {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);
            
                // Parent ID exists only in files of version 1.0.6 or later; older files are read
                // and written without this column.
                Property(person => person.ParentId)
                    .HasOrder((int)Order.ParentId)
                    .HasHeader("Parent ID")
                    .IsVersionedFrom(new Version(1, 0, 6));
        }
    }
}
