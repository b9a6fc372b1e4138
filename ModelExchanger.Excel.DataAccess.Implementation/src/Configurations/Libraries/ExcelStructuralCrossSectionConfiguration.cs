/*
 * Configures how each property of ExcelStructuralCrossSection maps to a spreadsheet column: its
 * position, header text, number format, unit handling and links to other sheets. Everything is set
 * once in the constructor, which first declares the material dependency and then configures each
 * property in column order. Positions come from the private ColumnOrder enum. Unit handling mostly
 * goes through shared helpers called by name. The Material column references one
 * ExcelStructuralMaterial, and the FormCode column takes its compatibility rules from the injected
 * resolver.
 */
using ModelExchanger.Excel.DataAccess.Implementation.Compatibility;
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.Libraries
{
    /// <summary>
    /// Defines the configuration for <see cref="ExcelStructuralCrossSection"/>.
    /// </summary>
    public sealed class ExcelStructuralCrossSectionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCrossSection>
    {
        /// <summary>
        /// Column positions start at 2 and rise by one per member, so Shape is 4, Profile is 6 and
        /// CrossSectionalPropertiesWplz is 15; inserting or moving a member shifts every column
        /// after it.
        /// </summary>
        private enum ColumnOrder
        {
            Material = 2,
            CrossSectionType,
            Shape,
            Parameters,
            Profile,
            FormCode,
            DescriptionId,
            CrossSectionalPropertiesA,
            CrossSectionalPropertiesIy,
            CrossSectionalPropertiesIz,
            CrossSectionalPropertiesIt,
            CrossSectionalPropertiesIw,
            CrossSectionalPropertiesWply,
            CrossSectionalPropertiesWplz
        }

        /// <summary>
        /// The resolver is used only for the FormCode column, and it is queried once when the
        /// configuration is built.
        /// </summary>
        public ExcelStructuralCrossSectionConfiguration(IExcelObjectPropertyCompatibilityResolver compatibilityResolver)
        {
            // The declared dependency matches the reference that the Material column sets up
            // below.
            DependsOn(typeof(ExcelStructuralMaterial));

            // Each cell in this column points to exactly one ExcelStructuralMaterial, as
            // ReferencesMode.ReferencesOne specifies.
            Property(x => x.Material)
                .HasOrder((int) ColumnOrder.Material)
                .HasReferenceTo(typeof(ExcelStructuralMaterial), ReferencesMode.ReferencesOne);
            Property(x => x.CrossSectionType)
                .HasOrder((int) ColumnOrder.CrossSectionType)
                .HasHeader("Cross-section Type");
            Property(x => x.Shape)
                .HasOrder((int) ColumnOrder.Shape);
            // The "{unit}" placeholder in the header is paired with the unit configuration, which
            // here comes from a shared helper for a length array.
            Property(x => x.Parameters)
                .HasOrder((int) ColumnOrder.Parameters)
                .HasHeader("Parameters {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitArrayWithMillimetersAndInches);
            Property(x => x.Profile)
                .HasOrder((int) ColumnOrder.Profile);
            // ResolveAll is keyed by the model type and the property name, so renaming FormCode
            // changes which compatibilities are found.
            Property(x => x.FormCode)
                .HasOrder((int) ColumnOrder.FormCode)
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCrossSection), nameof(ExcelStructuralCrossSection.FormCode)));
            Property(x => x.DescriptionId)
                .HasOrder((int) ColumnOrder.DescriptionId)
                .HasHeader("Description ID of the profile");
            // The five section-property columns from A through Wplz all use the format "0.000",
            // which shows three decimal places.
            Property(x => x.CrossSectionalPropertiesA)
                .HasOrder((int) ColumnOrder.CrossSectionalPropertiesA)
                .HasHeader("A {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureAreaUnitWithSquareMetersAndSquareFeet);
            Property(x => x.CrossSectionalPropertiesIy)
                .HasOrder((int) ColumnOrder.CrossSectionalPropertiesIy)
                .HasHeader("Iy {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureAreaMomentOfInertiaUnitWithMetersToTheFourthAndFeetToTheFourth);
            Property(x => x.CrossSectionalPropertiesIz)
                .HasOrder((int) ColumnOrder.CrossSectionalPropertiesIz)
                .HasHeader("Iz {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureAreaMomentOfInertiaUnitWithMetersToTheFourthAndFeetToTheFourth);
            Property(x => x.CrossSectionalPropertiesIt)
                .HasOrder((int) ColumnOrder.CrossSectionalPropertiesIt)
                .HasHeader("It {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureAreaMomentOfInertiaUnitWithMetersToTheFourthAndFeetToTheFourth);
            // Iw is the only column configured inline rather than through a shared helper, giving
            // both a metric and an imperial unit.
            Property(x => x.CrossSectionalPropertiesIw)
                .HasOrder((int) ColumnOrder.CrossSectionalPropertiesIw)
                .HasHeader("Iw {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration((unitConfig) =>
                {
                    // The getter reads MetersToTheSixth from the nullable quantity and passes null
                    // through. The setter builds the quantity from a double and keeps null as
                    // null. "[m6]" is the header label.
                    unitConfig.HasMetricUnit(
                        unit => unit?.MetersToTheSixth,
                        value => value == null ? (WarpingMomentOfInertia?)null : WarpingMomentOfInertia.FromMetersToTheSixth((double)value),
                        "[m6]");
                    // This mirrors the metric case in FeetToTheSixth, labelled "[ft6]", and again
                    // keeps null as null.
                    unitConfig.HasImperialUnit(
                        unit => unit?.FeetToTheSixth,
                        value => value == null ? (WarpingMomentOfInertia?)null : WarpingMomentOfInertia.FromFeetToTheSixth((double)value),
                        "[ft6]");
                });
            // Wply and Wplz both use the same volume-unit helper.
            Property(x => x.CrossSectionalPropertiesWply)
                .HasOrder((int) ColumnOrder.CrossSectionalPropertiesWply)
                .HasHeader("Wply {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureVolumeUnitWithCubicMetersAndCubicFeet);
            Property(x => x.CrossSectionalPropertiesWplz)
                .HasOrder((int) ColumnOrder.CrossSectionalPropertiesWplz)
                .HasHeader("Wplz {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(ConfigureVolumeUnitWithCubicMetersAndCubicFeet);
        }
    }
}
