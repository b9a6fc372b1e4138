using System;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AnalysisDataModel.Libraries
{
    /// <summary>
    /// Represents a structural analytical manufactured cross-section.
    /// Typically, these cross-sections are made up of one and only one steel profile available in a library.
    /// </summary>
    public sealed class StructuralManufacturedCrossSection : StructuralCrossSection, IEquatable<StructuralManufacturedCrossSection>,
        IStructuralCrossSectionWithFormCode, IStructuralCrossSectionWithDescriptionId, 
        IStructuralCrossSectionWithProfile, IStructuralCrossSectionWithDefinition
    {
        private FormCode formCode;
        private DescriptionId descriptionId;
        private string profileName;
        private CompositeProfileDefinition definition;

        // Empty constructor for serialization
        private StructuralManufacturedCrossSection()
        {
        }

        /// <summary>
        /// Instantiates a manufactured analytical cross-section.
        /// </summary>
        /// <param name="id">Id of the cross section.</param>
        /// <param name="name">Name of the cross-section.</param>
        /// <param name="material">The material of the cross-section.</param>
        /// <param name="profile">The profile type of the manufactured cross-section.</param>
        /// <param name="formCode">The structural design code of the cross-section. The cross-section must comply with this code.</param>
        /// <param name="descriptionId">The classification id of the cross-section sectional properties.</param>
        public StructuralManufacturedCrossSection(Guid id, string name, StructuralMaterial material,
            string profile, FormCode formCode, DescriptionId descriptionId)
            : base(id, name, material)
        {
            // The profile name given here is hidden by the Profile getter once a Definition is
            // set.
            CrossSectionType = CrossSectionType.Manufactured;
            Profile = profile.IsNotNullOrWhiteSpace(nameof(profile));
            FormCode = formCode.IsDefined(nameof(formCode));
            DescriptionId = descriptionId.IsDefined(nameof(descriptionId));
        }

        /// <summary>
        /// Gets or sets the structural design code of the cross-section.
        /// The cross-section must comply with this code.
        /// </summary>
        public FormCode FormCode
        {
            get => formCode;
            set
            {
                formCode = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the classification id of the cross-section sectional properties.
        /// </summary>
        public DescriptionId DescriptionId
        {
            get => descriptionId;
            set
            {
                descriptionId = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the profile type of the manufactured cross-section.
        /// </summary>
        public string Profile
        {
            // A set Definition takes precedence. The stored name is returned only while Definition
            // is null, and setting Profile then has no visible effect.
            get => Definition != null ? Definition.Name : profileName;
            set
            {
                profileName = value;
                OnPropertyChanged();
            }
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
                // Assigning or clearing Definition can change what Profile returns, so both
                // changes are announced.
                OnPropertyChanged(nameof(Profile));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns true if analysis cross-sections are identical.
        /// </summary>
        /// <param name="other">Analysis manufactured cross section to test for equality.</param>
        public bool Equals(StructuralManufacturedCrossSection other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// Returns true if analysis cross-sections are identical.
        /// </summary>
        /// <param name="obj">Analysis manufactured cross section to test for equality.</param>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            StructuralManufacturedCrossSection otherCs = obj as StructuralManufacturedCrossSection;
            return otherCs != null && Equals(otherCs, false);
        }

        // Internal "Equals" method with additional parameter in order to avoid 
        // second reference checking of parent method
        private bool Equals(StructuralManufacturedCrossSection other, bool checkReference)
        {
            // Reference check will be done only if the method was called from another
            // "Equals" method in order to avoid second reference checking of parent method
            if (checkReference && CheckObjectReference(other)) return true;

            // Profile is compared as the getter returns it, so with definitions set, the stored
            // names take no part in the comparison.
            return base.Equals(other) 
                && FormCode == other.FormCode
                && DescriptionId == other.DescriptionId 
                && string.Equals(Profile, other.Profile) 
                && Equals(Definition, other.definition);
        }

        /// <summary>
        /// Serves as a hash function for the object.
        /// </summary>
        /// <returns>The hash code of this analysis manufactured cross-section.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
