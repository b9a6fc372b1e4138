/*
 * Maps rigid-link rows to spreadsheet columns. A sealed configuration's constructor registers one
 * column per link property, using the base class's fluent Property calls. Each call sets the
 * column's position, header, number format and unit setup. The private Order enum supplies every
 * position passed to HasOrder, so the column sequence follows its values, not the order of the
 * Property calls. The Nodes column refers to point connection rows, and DependsOn names that same
 * type.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class ExcelRelConnectsRigidLinkConfiguration : ExcelObjectCommonConfiguration<ExcelRelConnectsRigidLink>
    {
        /// <summary>
        /// Custom .NET numeric format with one mandatory integer digit and exactly six decimals, so
        /// 1.5 is written as "1.500000" and 0.0000004 as "0.000000". The six resistance columns
        /// reuse it as well.
        /// </summary>
        private const string stiffnessFormat = "0.000000";
        public ExcelRelConnectsRigidLinkConfiguration()
        {
            // Names the same type that the Nodes column references below, the only reference
            // column in this configuration.
            DependsOn(typeof(ExcelStructuralPointConnection));

            // No header is set here, so the header comes from the base configuration. Values refer
            // to point connection rows, one per end of the link, separated by ';'.
            Property(x => x.Nodes)
                .HasOrder((int)Order.Nodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple);
            Property(x => x.HingesPosition)
                .HasOrder((int)Order.HingesPosition)
                .HasHeader("Hinge position");
            // Each of the six type columns gets a short header. The rotation axes are spelled fix,
            // fiy and fiz, the same spelling used later in the stiffness and resistance headers.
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

            // The doubled braces are escapes in the interpolated string, so the header holds the
            // literal text "{unit}" and nothing is substituted at this point. The same chain
            // attaches the unit configuration. Translational stiffness is force per length here:
            // meganewtons per metre or kip-force per foot, as the method name states.
            Property(x => x.TranslationXStiffness)
                .HasOrder((int)Order.TranslationXStiffness)
                .HasHeader($"Stiffness X {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationYStiffness)
                .HasOrder((int)Order.TranslationYStiffness)
                .HasHeader($"Stiffness Y {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationZStiffness)
                .HasOrder((int)Order.TranslationZStiffness)
                .HasHeader($"Stiffness Z {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            // Rotational stiffness takes a rotational stiffness unit instead: per radian in the
            // metric option and per degree in the imperial one, going by the configuration
            // method's name.
            Property(x => x.RotationXStiffness)
                .HasOrder((int)Order.RotationXStiffness)
                .HasHeader($"Stiffness Fix {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            Property(x => x.RotationYStiffness)
                .HasOrder((int)Order.RotationYStiffness)
                .HasHeader($"Stiffness Fiy {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);
            Property(x => x.RotationZStiffness)
                .HasOrder((int)Order.RotationZStiffness)
                .HasHeader($"Stiffness Fiz {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

            // Resistance takes a plain force unit for translation and, below, a torque unit for
            // rotation. These columns still share the six-decimal stiffnessFormat.
            Property(x => x.TranslationXResistance)
                .HasOrder((int)Order.TranslationXResistance)
                .HasHeader($"Resistance X {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);
            Property(x => x.TranslationYResistance)
                .HasOrder((int)Order.TranslationYResistance)
                .HasHeader($"Resistance Y {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);
            Property(x => x.TranslationZResistance)
                .HasOrder((int)Order.TranslationZResistance)
                .HasHeader($"Resistance Z {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);
            Property(x => x.RotationXResistance)
                .HasOrder((int)Order.RotationXResistance)
                .HasHeader($"Resistance Fix {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);
            Property(x => x.RotationYResistance)
                .HasOrder((int)Order.RotationYResistance)
                .HasHeader($"Resistance Fiy {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);
            Property(x => x.RotationZResistance)
                .HasOrder((int)Order.RotationZResistance)
                .HasHeader($"Resistance Fiz {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);
        }

        /// <summary>
        /// Holds the column positions passed to HasOrder. Inserting a member shifts the value of
        /// every member after it, and so moves every later column.
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Numbering starts at 2, so this configuration assigns no position 0 or 1. With
            /// implicit increments, HingesPosition is 3, the six type columns take 4 to 9, and
            /// RotationZResistance is 21.
            /// </summary>
            Nodes = 2,
            HingesPosition,
            TranslationXType,
            TranslationYType,
            TranslationZType,
            RotationXType,
            RotationYType,
            RotationZType,
            /// <summary>
            /// From here stiffness and resistance alternate per axis: TranslationXStiffness 10,
            /// TranslationXResistance 11, TranslationYStiffness 12, and so on. The constructor, by
            /// contrast, registers all stiffness columns before any resistance column.
            /// </summary>
            TranslationXStiffness,
            TranslationXResistance,
            TranslationYStiffness,
            TranslationYResistance,
            TranslationZStiffness,
            TranslationZResistance,
            RotationXStiffness,
            RotationXResistance,
            RotationYStiffness,
            RotationYResistance,
            RotationZStiffness,
            RotationZResistance
        }
    }
}
