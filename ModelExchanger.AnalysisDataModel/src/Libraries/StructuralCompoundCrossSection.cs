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
    /// Represents a structural analytical compound cross-section.
    /// Typically, these cross-sections are made up of different cross-sections with the same material attached on another.
    /// </summary>
    public sealed class StructuralCompoundCrossSection : StructuralCrossSection, IEquatable<StructuralCompoundCrossSection>,
        IStructuralCrossSectionWithShape, IStructuralCrossSectionWithParameters, IStructuralCrossSectionWithProfile
    {
        // Initialize with allowed ids
        public static readonly ProfileLibraryId[] AllowedProfileLibraryIds =
        {
            ProfileLibraryId.DoubleISection,
            ProfileLibraryId.DoubleChannelFtf,
            ProfileLibraryId.DoubleChannelBtb,
            ProfileLibraryId.StarredAngle,
            ProfileLibraryId.DoubleAngleBtb,
            ProfileLibraryId.DoubleAngleFtf,
            ProfileLibraryId.DoubleAngleBtbLl,
            ProfileLibraryId.DoubleAngleFtfLl,
            ProfileLibraryId.FourAngleBtb,
            ProfileLibraryId.FourAngleFtf,
            ProfileLibraryId.FourAngleI,
            ProfileLibraryId.DoublePipe
        };

        private ProfileLibraryId shape;
        private IReadOnlyList<Length> parameters;
        private string profile;

        // Empty constructor for serialization
        private StructuralCompoundCrossSection()
        {
        }

        /// <summary>
        /// Instantiates a compound analytical cross-section.
        /// </summary>
        /// <param name="id">Id of the cross section.</param>
        /// <param name="name">Name of the cross-section.</param>
        /// <param name="material">The material of the cross-section.</param>
        /// <param name="shape">The shape of cross-section based on library defined shapes.</param>
        /// <param name="parameters">The parameters of the cross-section.</param>
        /// <param name="profile">The profile type of the cross-section.</param>
        public StructuralCompoundCrossSection(Guid id, string name, StructuralMaterial material,
            ProfileLibraryId shape, IReadOnlyList<Length> parameters, string profile)
            : base(id, name, material)
        {
            // Only the shapes in AllowedProfileLibraryIds pass validation. Any other library id is
            // rejected here, even when it is defined.
            CrossSectionType = CrossSectionType.Compound;
            Shape = shape.IsDefined(nameof(shape), AllowedProfileLibraryIds);
            Profile = profile.IsNotNullOrWhiteSpace(nameof(profile));
            // At least one parameter is required at construction. The setter accepts any list.
            parameters.IsNotNull(nameof(parameters));
            parameters.HasAtLeastNElements(1, nameof(parameters));
            Parameters = parameters;
        }

        /// <summary>
        /// Gets or sets the cross-section shape.
        /// </summary>
        public ProfileLibraryId Shape
        {
            get => shape;
            set
            {
                shape = value;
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
        /// <param name="other">Analysis compound cross section to test for equality.</param>
        public bool Equals(StructuralCompoundCrossSection other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// Returns true if analysis cross-sections are identical.
        /// </summary>
        /// <param name="obj">Analysis compound cross section to test for equality.</param>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            StructuralCompoundCrossSection otherCs = obj as StructuralCompoundCrossSection;
            return otherCs != null && Equals(otherCs, false);
        }

        // Internal "Equals" method with additional parameter in order to avoid 
        // second reference checking of parent method
        private bool Equals(StructuralCompoundCrossSection other, bool checkReference)
        {
            // Reference check will be done only if the method was called from another
            // "Equals" method in order to avoid second reference checking of parent method
            if (checkReference && CheckObjectReference(other)) return true;
            if (other is null) return false;

            // Lists of different length are unequal, and this also keeps the index loop below
            // within bounds.
            if (Parameters.Count != other.Parameters.Count) return false;

            // This starts true only for empty lists. Each loop step then overwrites it, and the
            // loop stops at the first length outside 1e-05.
            var t = Parameters.Count == 0;
            for (int i = 0; i < Parameters.Count; i++)
            {
                t = Parameters[i].Equals(other.Parameters[i], 1e-05, ComparisonType.Absolute);
                if (!t) break;
            }

            // The profile comparison is ordinal and case-sensitive.
            return base.Equals(other)
                   && t
                   && Shape == other.Shape
                   && string.Equals(Profile, other.Profile);
        }

        /// <summary>
        /// Serves as a hash function for the object.
        /// </summary>
        /// <returns>The hash code of this analysis compound cross-section.</returns>
        public override int GetHashCode()
        {
            // Uses the base hash, which keeps it consistent with the tolerant parameter
            // comparison.
            return base.GetHashCode();
        }
    }
}
