using System;
using System.Collections.Generic;
using UnitsNet;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Libraries
{
    /// <summary>
    /// Represents a structural analytical combination cross-section.
    /// Typically, these cross-sections are made up of different plates with different materials and different cross-sections
    /// attached on another by rebars.
    /// </summary>
    public sealed class StructuralCombinationCrossSection : StructuralCrossSection, IEquatable<StructuralCombinationCrossSection>,
        IStructuralCrossSectionWithFormCode, IStructuralCrossSectionWithDescriptionId,
        IStructuralCrossSectionWithParameters, IStructuralCrossSectionWithProfile
    {
        private FormCode formCode;
        private DescriptionId descriptionId;
        private IReadOnlyList<Length> parameters;
        private string profile;

        // Empty constructor for serialization
        private StructuralCombinationCrossSection()
        {
        }

        /// <summary>
        /// Instantiates a combination analytical cross-section.
        /// </summary>
        /// <param name="id">Id of the cross section.</param>
        /// <param name="name">Name of the cross-section.</param>
        /// <param name="material">The material of the cross-section.</param>
        /// <param name="profile">The profile type of the cross-section.</param>
        /// <param name="formCode">The structural design code of the cross-section. The cross-section must comply with this code.</param>
        /// <param name="descriptionId">The classification id of the cross-section sectional properties.</param>
        /// <param name="parameters">The parameters of the cross-section.</param>
        public StructuralCombinationCrossSection(Guid id, string name, StructuralMaterial material,
            string profile, FormCode formCode, DescriptionId descriptionId, IReadOnlyList<Length> parameters)
            : base(id, name, material)
        {
            // The type is fixed here and its setter is protected, so callers cannot change it
            // afterwards.
            CrossSectionType = CrossSectionType.Combination;
            // The constructor rejects a blank profile, undefined enum values, and a null or empty
            // parameter list. The setters do not repeat these checks.
            Profile = profile.IsNotNullOrWhiteSpace(nameof(profile));
            FormCode = formCode.IsDefined(nameof(formCode));
            DescriptionId = descriptionId.IsDefined(nameof(descriptionId));
            parameters.IsNotNull(nameof(parameters));
            parameters.HasAtLeastNElements(1, nameof(parameters));
            Parameters = parameters;
        }

        /// <summary>
        /// Gets or sets the structural design code of the cross section.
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
        /// Gets or sets the cross-section parameters, i.e. height, width, height of head, width of ribs,...
        /// </summary>
        public IReadOnlyList<Length> Parameters
        {
            get => parameters;
            set
            {
                parameters = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the profile type of the cross-section.
        /// </summary>
        public string Profile
        {
            get => profile;
            set
            {
                profile = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns true if analysis cross-sections are identical.
        /// </summary>
        /// <param name="other">Analysis combination cross section to test for equality.</param>
        public bool Equals(StructuralCombinationCrossSection other)
        {
            if (other is null) return false;
            return Equals(other, true);
        }

        /// <summary>
        /// Returns true if analysis combination cross-sections are identical.
        /// </summary>
        /// <param name="obj">Analysis combination cross section to test for equality.</param>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            StructuralCombinationCrossSection otherCs = obj as StructuralCombinationCrossSection;
            return otherCs != null && Equals(otherCs, false);
        }

        // Internal "Equals" method with additional parameter in order to avoid 
        // second reference checking of parent method
        private bool Equals(StructuralCombinationCrossSection other, bool checkReference)
        {
            // Reference check will be done only if the method was called from another
            // "Equals" method in order to avoid second reference checking of parent method
            if (checkReference && CheckObjectReference(other)) return true;

            // A different number of parameters means unequal, and the index loop below relies on
            // the counts matching.
            if (Parameters.Count != other.Parameters.Count) return false;

            // An empty list counts as equal. Otherwise the loop below sets the result for each
            // element.
            var t = Parameters.Count == 0;
            for (int i = 0; i < Parameters.Count; i++)
            {
                // Each length must match within an absolute 1e-05 in the unit of this element. The
                // loop stops at the first mismatch.
                t = Parameters[i].Equals(other.Parameters[i], 1e-05, ComparisonType.Absolute);
                if (!t) break;
            }

            // Parameters are compared in order, so the same values in another order are unequal.
            return base.Equals(other)
                   && FormCode == other.FormCode
                   && t
                   && DescriptionId == other.DescriptionId;
        }

        /// <summary>
        /// Serves as a hash function for the object.
        /// </summary>
        /// <returns>The hash code of this analysis combination cross-section.</returns>
        public override int GetHashCode()
        {
            // Only the base hash is used, so lists that are equal within the tolerance still hash
            // alike.
            return base.GetHashCode();
        }
    }
}
