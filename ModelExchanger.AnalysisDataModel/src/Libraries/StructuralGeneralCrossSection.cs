using System;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Libraries
{
    /// <summary>
    /// Represents a structural analytical general cross-section.
    /// Typically, these cross-sections are made up of different plates with different materials attached on another may be with rebars in between.
    /// </summary>
    public sealed class StructuralGeneralCrossSection : StructuralCrossSection, IEquatable<StructuralGeneralCrossSection>,
        IStructuralCrossSectionWithProfile, IStructuralCrossSectionWithDefinition
    {
        private CompositeProfileDefinition definition;

        // Empty constructor for serialization
        private StructuralGeneralCrossSection()
        {
        }

        /// <summary>
        /// Instantiates a general analytical cross-section.
        /// </summary>
        /// <param name="id">Id of the cross section.</param>
        /// <param name="name">Name of the cross-section.</param>
        /// <param name="material">The material of the cross-section.</param>
        /// <param name="definition">The composite definition of the cross-section</param>
        public StructuralGeneralCrossSection(Guid id, string name,
            StructuralMaterial material, CompositeProfileDefinition definition)
            : base(id, name, material)
        {
            // The definition is required here, and Profile is derived from its name.
            CrossSectionType = CrossSectionType.General;
            Definition = definition.IsNotNull(nameof(definition));
        }

        /// <summary>
        /// Gets or sets the definition of the cross-section.
        /// </summary>
        public CompositeProfileDefinition Definition
        {
            get => definition;
            set
            {
                definition = value;
                // Profile reads from Definition, so its change is announced together with the
                // definition's own.
                OnPropertyChanged(nameof(Profile));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the profile type of the cross-section.
        /// </summary>
        public string Profile => Definition?.Name;

        /// <summary>
        /// Returns true if analysis cross-sections are identical.
        /// </summary>
        /// <param name="other">Analysis general cross section to test for equality.</param>
        public bool Equals(StructuralGeneralCrossSection other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// Returns true if analysis cross-sections are identical.
        /// </summary>
        /// <param name="obj">Analysis general cross section to test for equality.</param>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            StructuralGeneralCrossSection otherCs = obj as StructuralGeneralCrossSection;
            return otherCs != null && Equals(otherCs, false);
        }

        // Internal "Equals" method with additional parameter in order to avoid 
        // second reference checking of parent method
        private bool Equals(StructuralGeneralCrossSection other, bool checkReference)
        {
            // Reference check will be done only if the method was called from another
            // "Equals" method in order to avoid second reference checking of parent method
            if (checkReference && CheckObjectReference(other)) return true;

            // Profile comes from Definition, so this second check only adds something if two equal
            // definitions could have different names.
            return base.Equals(other)
                   && Equals(Definition, other.Definition)
                   && string.Equals(Profile, other.Profile);
        }

        /// <summary>
        /// Serves as a hash function for the object.
        /// </summary>
        /// <returns>The hash code of this analysis general cross-section.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
