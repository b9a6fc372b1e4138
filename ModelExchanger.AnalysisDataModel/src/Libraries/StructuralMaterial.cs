using System;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Attributes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Libraries
{
    /// <summary>
    /// Model for storing information about a material (library item).
    /// </summary>
    [LibraryItem]
    public sealed class StructuralMaterial : StructuralAnalysisObjectBase, ILibraryElementAnalysisObject, IEquatable<StructuralMaterial>
    {
        /// <summary>
        /// Backing fields for the properties below. Every setter raises a change notification, even
        /// when the new value equals the old one.
        /// </summary>
        private Enums.MaterialType type;
        private string quality;
        private Density unitMass;
        private Pressure eModulus;
        private Pressure gModulus;
        private double poissonCoefficient;
        private CoefficientOfThermalExpansion thermalExpansion;
        private string subtype;
        private string designProperties;
        private string structuralName;

        /// <summary>
        /// Required by the data framework.
        /// </summary>
        private StructuralMaterial()
        {
        }

        /// <inheritdoc/>
        public StructuralMaterial(Guid id, string name, MaterialType type, string quality)
            : base(id, name)
        {
            // Type and Quality are only checked here. The setters accept any value, including an
            // undefined enum value or a blank quality.
            this.Type = type.IsDefined(nameof(type));
            this.Quality = quality.IsNotNullOrWhiteSpace(nameof(quality));
        }
        
        /// <summary>
        /// Gets or sets the material type.
        /// </summary>
        public MaterialType Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
                this.OnPropertyChanged(nameof(this.Type));
            }
        }

        /// <summary>
        /// Gets or sets the material quality, e.g. C/35/45 for concrete, or S355 for structural steel.
        /// </summary>
        public string Quality
        {
            get
            {
                return this.quality;  
            }
            set
            {
                this.quality = value;
                this.OnPropertyChanged(nameof(this.Quality));
            }
        }

        /// <summary>
        /// Gets or sets the mass per unit of volume.
        /// </summary>
        public Density UnitMass
        {
            get
            {
                return this.unitMass;
            }
            set
            {
                this.unitMass = value;
                this.OnPropertyChanged(nameof(this.UnitMass));
            }
        }
        
        /// <summary>
        /// Gets or sets the E-modulus, i.e. the normal stress / normal strain.
        /// </summary>
        public Pressure EModulus
        {
            get
            {
                return this.eModulus;
            }
            set
            {
                this.eModulus = value;
                this.OnPropertyChanged(nameof(this.EModulus));
            }
        }
        
        /// <summary>
        /// Gets or sets the G-modulus, i.e. the shear stress / shear strain.
        /// </summary>
        public Pressure GModulus
        {
            get
            {
                return this.gModulus;
            }
            set
            {
                this.gModulus = value;
                this.OnPropertyChanged(nameof(this.GModulus));
            }
        }

        /// <summary>
        /// Gets or sets the Poisson coefficient, i.e. has no unit.
        /// </summary>
        public double PoissonCoefficient
        {
            get
            {
                return this.poissonCoefficient;
            }
            set
            {
                this.poissonCoefficient = value;
                this.OnPropertyChanged(nameof(this.PoissonCoefficient));
            }
        }

        /// <summary>
        /// Gets or sets the thermal expansion.
        /// </summary>
        public CoefficientOfThermalExpansion ThermalExpansion
        {
            get
            {
                return this.thermalExpansion;
            }
            set
            {
                this.thermalExpansion = value;
                this.OnPropertyChanged(nameof(this.ThermalExpansion));
            }
        }

        /// <summary>
        /// Marked optional, so this may stay null. Null and empty are different values for Equals.
        /// </summary>
        [OptionalValue]
        public string Subtype
        {
            get
            {
                return this.subtype;
            }
            set
            {
                this.subtype = value;
                this.OnPropertyChanged(nameof(this.Subtype));
            }
        }

        [OptionalValue]
        public string DesignProperties
        {
            get
            {
                return this.designProperties;
            }
            set
            {
                this.designProperties = value;
                this.OnPropertyChanged(nameof(this.DesignProperties));
            }
        }

        [OptionalValue]
        public string StructuralName
        {
            get
            {
                return this.structuralName;
            }
            set
            {
                this.structuralName = value;
                this.OnPropertyChanged(nameof(this.StructuralName));
            }
        }
        
        /// <inheritdoc/>
        public bool Equals(StructuralMaterial other)
        {
            // The typed overload asks for the reference check itself. The object overload does it
            // before casting, so it passes false here to avoid checking twice.
            return this.Equals(other, true);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            if (this.CheckObjectReference(obj))
            {
                return true;
            }

            // Null or an object of another type gives false. A subclass cannot be passed in
            // because the class is sealed.
            var other = obj as StructuralMaterial;
            return other != null && this.Equals(other, false);
        }


        /// <summary>
        /// Check whether this model is equal to another. Small differences for actual elements are allowed.
        /// </summary>
        /// <param name="other">Model to compare with.</param>
        /// <param name="checkReference">Indication to check if its the same object.</param>
        private bool Equals(StructuralMaterial other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other))
            {
                return true;
            }

            // Each quantity uses an absolute tolerance of 1e-5 in its own unit. For example, two
            // E-moduli in pascal that differ by less than 0.00001 Pa are equal. The Poisson
            // coefficient is compared exactly, and the strings are compared ordinally, with two
            // nulls counting as equal.
            var equals = base.Equals(other)
                         && this.Type == other.Type
                         && string.Equals(this.Quality, other.Quality)
                         && this.UnitMass.Equals(other.UnitMass, Math.Pow(10, -5), ComparisonType.Absolute)
                         && this.EModulus.Equals(other.EModulus, Math.Pow(10, -5), ComparisonType.Absolute)
                         && this.GModulus.Equals(other.GModulus, Math.Pow(10, -5), ComparisonType.Absolute)
                         && this.PoissonCoefficient.Equals(other.PoissonCoefficient)
                         && this.ThermalExpansion.Equals(other.ThermalExpansion, Math.Pow(10, -5), ComparisonType.Absolute)
                         && string.Equals(this.Subtype, other.Subtype)
                         && string.Equals(this.DesignProperties, other.DesignProperties)
                         && string.Equals(this.StructuralName, other.StructuralName);

            return equals;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // The hash comes only from the base. Base equality is part of Equals, so objects that
            // are equal within tolerance still share a hash code.
            return base.GetHashCode();
        }
    }
}
