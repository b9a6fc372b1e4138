/*
 * Checks a cross-section record and, depending on its cross-section type string, fills in default
 * values or clears fields that do not belong to that type. All rules are registered in the
 * constructor through factory methods inherited from the base validator, which receives the enum
 * mapper. Each property gets a chain of SetValidator calls, so several validators act on the same
 * property. Most of those validators are keyed on the CrossSectionType string, so the type must be
 * present for the type-specific defaulting to take effect.
 */
using FluentValidation;
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.Libraries
{
    /// <summary>
    /// Sealed validator whose rules live entirely in the constructor; it adds no members of its own
    /// beyond what the base class supplies.
    /// </summary>
    public sealed class ExcelStructuralCrossSectionValidator : ExcelBaseValidator<ExcelStructuralCrossSection>
    {
        #region Constructor

        /// <summary>
        /// The mapper goes to the base class and is also captured by the required-when lambdas
        /// below, which turn the type string into a CrossSectionType before comparing it.
        /// </summary>
        public ExcelStructuralCrossSectionValidator(IEnumMapper mapper) : base(mapper)
        {
            // Material and type are checked for emptiness first; every type-conditional rule below
            // reads CrossSectionType.
            RuleFor(crossSection => crossSection.Material).NotEmpty();
            RuleFor(crossSection => crossSection.CrossSectionType).NotEmpty();

            // Parameters get a default pair for Parametric, are cleared for Manufactured and
            // General, and are required only when the mapped type is Combination or Compound.
            RuleFor(crossSection => crossSection.Parameters)
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection =>
                        {
                            // Worked value: a Parametric record that takes this default ends up
                            // with two lengths, 300 mm then 500 mm, in that order.
                            crossSection.Parameters = new[]
                            {
                                Length.FromMillimeters(300),
                                Length.FromMillimeters(500)
                            };
                        },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Parametric,
                        alwaysApply: false))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.Parameters = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Manufactured,
                        true))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.Parameters = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.General,
                        true))
                .SetValidator(
                    CreateRequiredWhenValidator(
                        crossSection => mapper.StringToEnum<CrossSectionType>(crossSection.CrossSectionType) == CrossSectionType.Combination ||
                                        mapper.StringToEnum<CrossSectionType>(crossSection.CrossSectionType) == CrossSectionType.Compound));


            // Shape must name a defined ProfileLibraryId. The allowed-value subsets for Parametric
            // and Compound are chosen by comparing the raw type string with the enum member name,
            // while the required rules elsewhere use the mapper. Parametric defaults to
            // "Rectangle"; Combination, Manufactured and General clear the shape.
            RuleFor(crossSection => crossSection.Shape)
                .SetValidator(CreateEnumIsDefinedValidator<ProfileLibraryId>())
                .SetValidator(
                    CreateEnumAllowedValuesWhenValidator<ProfileLibraryId>(
                        StructuralParametricCrossSection.AllowedProfileLibraryIds,
                        crossSection => crossSection.CrossSectionType == nameof(CrossSectionType.Parametric)))
                .SetValidator(
                    CreateEnumAllowedValuesWhenValidator<ProfileLibraryId>(
                        StructuralCompoundCrossSection.AllowedProfileLibraryIds,
                        crossSection => crossSection.CrossSectionType == nameof(CrossSectionType.Compound)))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.Shape = "Rectangle"; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Parametric,
                        false))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.Shape = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Combination,
                        true))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.Shape = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Manufactured,
                        true))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.Shape = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.General,
                        true));

            // An undefined FormCode is replaced through the default action that assigns 0. The
            // code is then cleared for Parametric, Compound and General, so for those types only a
            // null FormCode remains.
            RuleFor(crossSection => crossSection.FormCode)
                .SetValidator(
                    CreateEnumIsDefinedWithDefaultValidator<FormCode>(
                        crossSection => crossSection.FormCode = 0))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.FormCode = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Parametric,
                        true))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.FormCode = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Compound,
                        true))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.FormCode = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.General,
                        true));

            // DescriptionId follows the same pattern as FormCode: an undefined value is set to 0,
            // and the field is cleared for Parametric, Compound and General.
            RuleFor(crossSection => crossSection.DescriptionId)
                .SetValidator(CreateEnumIsDefinedWithDefaultValidator<DescriptionId>(crossSection => crossSection.DescriptionId = 0))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.DescriptionId = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Parametric,
                        true))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.DescriptionId = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Compound,
                        true))
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.DescriptionId = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.General,
                        true));

            // Profile is cleared for Parametric and required for every other mapped type. For
            // example, a Manufactured record with no profile fails the required rule, while a
            // Parametric record's profile is dropped.
            RuleFor(crossSection => crossSection.Profile)
                .SetValidator(
                    CreateDefaultWhenValidator(
                        crossSection => { crossSection.Profile = null; },
                        crossSection => crossSection.CrossSectionType,
                        CrossSectionType.Parametric,
                        true))
                .SetValidator(
                    CreateRequiredWhenValidator(
                        crossSection => mapper.StringToEnum<CrossSectionType>(crossSection.CrossSectionType) != CrossSectionType.Parametric));
        }

        #endregion
    }
}
