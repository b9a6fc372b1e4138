using System;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Libraries;

namespace ModelExchanger.AnalysisDataModel.Libraries
{
    /// <summary>
    /// Abstract class representing a structural analytical cross-section.
    /// </summary>
    public abstract class StructuralCrossSection : StructuralAnalysisObjectBase, ILibraryElementAnalysisObject, IEquatable<StructuralCrossSection>
    {
        private StructuralMaterial material;
        private CrossSectionType crossSectionType;
        private string structuralName;
        private CrossSectionalProperties crossSectionalProperties;

        // Empty constructor for serialization
        protected StructuralCrossSection()
        {
            
        }

        /// <summary>
        /// Creates a cross-section.
        /// </summary>
        /// <param name="id">Id of the cross-section.</param>
        /// <param name="name">Name of the cross-section.</param>
        /// <param name="material">Material of the cross-section.</param>
        protected StructuralCrossSection(Guid id, string name, StructuralMaterial material)
            : base(id, name)
        {
            // The material is required. The properties object is created here instead of being
            // passed in, so every constructed section has one.
            Material = material.IsNotNull(nameof(material));
            // Must not be in the method signature because of serialization.
            CrossSectionalProperties = new CrossSectionalProperties();
        }

        /// <summary>
        /// Gets or sets the material used for the cross-section.
        /// </summary>
        public StructuralMaterial Material
        {
            get => material;
            set
            {
                material = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the cross-section type.
        /// </summary>
        public CrossSectionType CrossSectionType
        {
            // Only derived constructors set this, and each sets its own fixed kind.
            get => crossSectionType;
            protected set
            {
                crossSectionType = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the name of the structural client.
        /// </summary>
        public string StructuralName
        {
            get => structuralName;
            set
            {
                structuralName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the cross-sectional properties.
        /// </summary>
        public CrossSectionalProperties CrossSectionalProperties
        {
            get => crossSectionalProperties;
            set
            {
                crossSectionalProperties = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Returns true if analysis cross-sections are identical.
        /// </summary>
        /// <param name="other">Analysis cross-section to test for equality.</param>
        public bool Equals(StructuralCrossSection other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// Returns true if analysis cross-sections are identical.
        /// </summary>
        /// <param name="obj">Analysis cross-section to test for equality.</param>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            StructuralCrossSection otherCs = obj as StructuralCrossSection;
            return otherCs != null && Equals(otherCs, false);
        }

        // Internal "Equals" method with additional parameter in order to avoid 
        // second reference checking of parent method
        private bool Equals(StructuralCrossSection other, bool checkReference)
        {
            // Reference check will be done only if the method was called from another
            // "Equals" method in order to avoid second reference checking of parent method
            if (checkReference && CheckObjectReference(other)) return true;

            // StructuralName is not part of equality. Two sections that differ only in it are
            // equal.
            return base.Equals(other)
                && Equals(Material, other.Material) && CrossSectionType == other.CrossSectionType
                && Equals(CrossSectionalProperties, other.CrossSectionalProperties);
        }

        /// <summary>
        /// Serves as a hash function for the object.
        /// </summary>
        /// <returns>The hash code of this analysis cross-section.</returns>
        public override int GetHashCode()
        {
            // Derived classes also return this hash, so the hash never depends on any subtype
            // field.
            return base.GetHashCode();
        }
    }
}
