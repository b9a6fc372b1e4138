/*
 * Holds one cross-section entry as plain settable properties: its material, shape codes, profile
 * text and optional section values, with no logic of its own.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Libraries
{
    using AnalysisDataModel.Enums;
    using StructuralElements;
    using Subtypes.CrossSectionShape;

    public sealed class BimPlusStructuralCrossSection : BimPlusObjectAbstract
    {
        /// <summary>
        /// The material is kept both as an object and by name; these are separate properties and
        /// nothing here keeps them in step.
        /// </summary>
        public BimPlusStructuralMaterial Material { get; set; }
        public string MaterialName { get; set; }
        public FormCode? FormCode { get; set; }
        public DescriptionId? DescriptionId { get; set; }
        public CrossSectionType CrossSectionType { get; set; }
        public ProfileLibraryId? Shape { get; set; }
        public string Profile { get; set; }
        public string ParametersMm { get; set; }
        public BimPlusCompositeProfileDefinition Definition { get; set; }
        public string DefinitionDescription { get; set; }
        public string StructuralName { get; set; }
        /// <summary>
        /// The section values are nullable, so an absent value stays null rather than defaulting to
        /// zero.
        /// </summary>
        public double? CrossSectionalPropertiesA { get; set; }
        public double? CrossSectionalPropertiesIy { get; set; }
        public double? CrossSectionalPropertiesIz { get; set; }
        public double? CrossSectionalPropertiesIt { get; set; }
        public double? CrossSectionalPropertiesIw { get; set; }
        public double? CrossSectionalPropertiesWply { get; set; }
        public double? CrossSectionalPropertiesWplz { get; set; }
    }
}
