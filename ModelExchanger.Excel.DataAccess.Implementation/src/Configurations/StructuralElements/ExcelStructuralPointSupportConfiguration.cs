/*
 * Configures how point supports map to spreadsheet columns: each property gets a column position,
 * most get a header, and the stiffness values also get a six-decimal format and a unit setup. The
 * Order enum fixes the column sequence, and the constructor wires each property through the fluent
 * configuration inherited from the common base. The dependency on point connections is declared
 * first because the Node column refers to them.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    using Models;
    using Models.Attributes;
    using Models.StructuralElements;
    using UnitsNet;

    public sealed class ExcelStructuralPointSupportConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralPointSupport>
    {
        /// <summary>
        /// Column positions start at 2 and run without gaps to 15; the six type columns (4 to 9)
        /// come before the six stiffness columns (10 to 15), and both groups use the same X, Y, Z
        /// translation then rotation sequence.
        /// </summary>
        private enum Order
        {
            Type = 2,
            Node = 3,
            TranslationXType = 4,
            TranslationYType = 5,
            TranslationZType = 6,
            RotationXType = 7,
            RotationYType = 8,
            RotationZType = 9,
            TranslationXStiffness = 10,
            TranslationYStiffness = 11,
            TranslationZStiffness = 12,
            RotationXStiffness = 13,
            RotationYStiffness = 14,
            RotationZStiffness = 15
        }

        /// <summary>
        /// A custom .NET numeric format that always shows six decimals, so 12.5 is written as
        /// 12.500000.
        /// </summary>
        private const string stiffnessFormat = "0.000000";

        public ExcelStructuralPointSupportConfiguration()
        {
            DependsOn(typeof(ExcelStructuralPointConnection));

            Property(x => x.Type)
                .HasOrder((int)Order.Type);

            // A Node cell may hold several point connection references split on ';', for example
            // N1;N2.
            Property(x => x.Node)
                .HasOrder((int)Order.Node)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), multipleReferencesSeparator: ';');

            // Type columns get short code headers, while the stiffness headers below carry a
            // {unit} placeholder that goes with their unit configuration.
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

            // Translation stiffness uses the force-per-length unit setup; the three rotation
            // stiffness columns further down use the rotational stiffness setup instead, so
            // changing one group leaves the other alone.
            Property(x => x.TranslationXStiffness)
                .HasOrder((int)Order.TranslationXStiffness)
                .HasHeader("Stiffness X {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

            Property(x => x.TranslationYStiffness)
                .HasOrder((int)Order.TranslationYStiffness)
                .HasHeader("Stiffness Y {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

            Property(x => x.TranslationZStiffness)
                .HasOrder((int)Order.TranslationZStiffness)
                .HasHeader("Stiffness Z {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

            Property(x => x.RotationXStiffness)
                .HasOrder((int)Order.RotationXStiffness)
                .HasHeader("Stiffness Fix {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

            Property(x => x.RotationYStiffness)
                .HasOrder((int)Order.RotationYStiffness)
                .HasHeader("Stiffness Fiy {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

            Property(x => x.RotationZStiffness)
                .HasOrder((int)Order.RotationZStiffness)
                .HasHeader("Stiffness Fiz {unit}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
        }
    }
}
