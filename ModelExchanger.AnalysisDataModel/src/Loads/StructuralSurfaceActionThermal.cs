using System;
using UnitsNet;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// Represents a temperature load applied to the 2D member.
    /// </summary>
    public sealed class StructuralSurfaceActionThermal : StructuralAnalysisObjectBase, ILoadAnalysisObject, IEquatable<StructuralSurfaceActionThermal>
    {
        private StructuralSurfaceMember member2d;
        private StructuralSurfaceMemberRegion member2DRegion;
        private StructuralLoadCase loadCase;
        private Temperature value1;
        private Temperature? value2;
        private Guid? parentId;

        // Empty constructor for serialization
        private StructuralSurfaceActionThermal()
        {
        }

        /// <summary>
        /// Instantiates a 3D temperature load.
        /// </summary>
        /// <param name="id">The Id of the load.</param>
        /// <param name="name">The name of the load.</param>
        /// <param name="member2d">The 2D member the load is applied to.</param>
        /// <param name="loadCase">The <see cref="StructuralLoadCase"/> the load belongs to.</param>
        /// <param name="value">The applied temperature value.</param>
        public StructuralSurfaceActionThermal(Guid id, string name,
            StructuralSurfaceMember member2d, StructuralLoadCase loadCase, Temperature value)
            : this(id, name, member2d, null, loadCase, value, null)
        {
        }

        /// <summary>
        /// Instantiates a 3D temperature load with a linear variation along the member.
        /// <paramref name="value2"/> will be applied to the member's end.
        /// </summary>
        /// <param name="id">The Id of the load.</param>
        /// <param name="name">The name of the load.</param>
        /// <param name="member2d">The 2D member the load is applied to.</param>
        /// <param name="loadCase">The <see cref="StructuralLoadCase"/> the load belongs to.</param>
        /// <param name="value">The applied temperature applied at the start of the member.</param>
        /// <param name="value2">The applied temperature applied at the end of the member.</param>
        public StructuralSurfaceActionThermal(Guid id, string name,
            StructuralSurfaceMember member2d, StructuralLoadCase loadCase, Temperature value, Temperature value2)
            : this(id, name, member2d, null, loadCase, value, (Temperature?)value2)
        {
        }

        /// <summary>
        /// Instantiates a 3D temperature load applied to a 2D member region.
        /// </summary>
        /// <param name="id">The Id of the load.</param>
        /// <param name="name">The name of the load.</param>
        /// <param name="member2d">The 2D member the load is applied to.</param>
        /// <param name="member2dRegion">The 2D member region the load is applied to.</param>
        /// <param name="loadCase">The <see cref="StructuralLoadCase"/> the load belongs to.</param>
        /// <param name="value">The applied temperature value.</param>
        public StructuralSurfaceActionThermal(Guid id, string name,
            StructuralSurfaceMember member2d, StructuralSurfaceMemberRegion member2dRegion, StructuralLoadCase loadCase, Temperature value)

            : this(id, name, member2d, member2dRegion, loadCase, value, null)
        {
        }

        /// <summary>
        /// Instantiates a 3D temperature load applied to a 2D member region with a linear variation.
        /// <paramref name="value2"/> will be applied to the member's end.
        /// </summary>
        /// <param name="id">The Id of the load.</param>
        /// <param name="name">The name of the load.</param>
        /// <param name="member2d">The 2D member the load is applied to.</param>
        /// <param name="member2dRegion">The 2D member region the load is applied to.</param>
        /// <param name="loadCase">The <see cref="StructuralLoadCase"/> the load belongs to.</param>
        /// <param name="value">The applied temperature applied at the start of the member.</param>
        /// <param name="value2">The applied temperature applied at the end of the member.</param>
        public StructuralSurfaceActionThermal(Guid id, string name,
            StructuralSurfaceMember member2d, StructuralSurfaceMemberRegion member2dRegion, StructuralLoadCase loadCase,
            Temperature value, Temperature value2)
            : this(id, name, member2d, member2dRegion, loadCase, value, (Temperature?)value2)
        {
        }

        private StructuralSurfaceActionThermal(Guid id, string name,
            StructuralSurfaceMember member2d, StructuralSurfaceMemberRegion member2DRegion, StructuralLoadCase loadCase,
            Temperature value, Temperature? value2)
            : base(id, name)
        {
            // Member and load case are checked first so that a null member fails here rather than
            // being used in the region check below.
            Member2D = member2d.IsNotNull(nameof(member2d));
            LoadCase = loadCase.IsNotNull(nameof(loadCase));
            Value1 = value;
            Value2 = value2;
            // A region is accepted only if it points to this very member instance. An equal but
            // separate copy of the member is rejected.
            if (member2DRegion != null
                && !ReferenceEquals(member2DRegion.Member2D, member2d))
                throw new ArgumentException("The region must reference the same 2D member.", nameof(member2DRegion));
            // Assigned only after the check, so a failed check leaves no region set.
            Member2DRegion = member2DRegion;
        }

        /// <summary>
        /// Gets or sets the 2D temperature load is applied to.
        /// </summary>
        public StructuralSurfaceMember Member2D
        {
            get => member2d;
            set
            {
                member2d = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the 2D temperature load is applied to.
        /// </summary>
        public StructuralSurfaceMemberRegion Member2DRegion
        {
            get => member2DRegion;
            set
            {
                member2DRegion = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="StructuralLoadCase"/> the load belongs to.
        /// </summary>
        public StructuralLoadCase LoadCase
        {
            get => loadCase;
            set
            {
                loadCase = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the temperature applied to a member as first value.
        /// </summary>
        public Temperature Value1
        {
            get => value1;
            set
            {
                value1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the temperature applied to a member as second value for a temperature
        /// variation along the member.
        /// </summary>
        public Temperature? Value2
        {
            get => value2;
            set
            {
                value2 = value;
                // Variation is computed from Value2, so listeners are told it changed too, before
                // Value2's own notification.
                OnPropertyChanged(nameof(Variation));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets the variation type based on <see cref="Value1"/> and <see cref="Value2"/>.
        /// </summary>
        public TemperatureVariation Variation =>
            Value2 == null ? TemperatureVariation.Constant : TemperatureVariation.Linear;

        /// <summary>
        /// Gets or sets the Id of the parent object.
        /// </summary>
        public Guid? ParentId
        {
            get => parentId;
            set
            {
                parentId = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Returns true if analysis temperature load loads are identical.
        /// </summary>
        /// <param name="other">Analysis temperature load to test for equality.</param>
        public bool Equals(StructuralSurfaceActionThermal other)
        {
            // Typed callers have not done a reference check yet, so this path asks for one.
            return Equals(other, true);
        }

        /// <summary>
        /// Returns true if analysis temperature load loads are identical.
        /// </summary>
        /// <param name="obj">Analysis temperature load to test for equality.</param>
        public override bool Equals(object obj)
        {
            // The reference check runs here, so the private overload is told to skip it.
            if (CheckObjectReference(obj)) return true;
            StructuralSurfaceActionThermal otherLoad = obj as StructuralSurfaceActionThermal;
            return otherLoad != null && Equals(otherLoad, false);
        }

        // Internal "Equals" method with additional parameter in order to avoid 
        // second reference checking of parent method
        private bool Equals(StructuralSurfaceActionThermal other, bool checkReference)
        {
            // Reference check will be done only if the method was called from another
            // "Equals" method in order to avoid second reference checking of parent method
            if (checkReference && CheckObjectReference(other)) return true;

            // Temperatures match within an absolute 1e-05 in the unit of this value. For example,
            // 20.000004 and 20 °C are equal. Value2 matches when both are null, or when both are
            // set and within that tolerance. One set and one null is unequal.
            return base.Equals(other)
                   && Equals(Member2D, other.Member2D) && Equals(Member2DRegion, other.Member2DRegion) && Equals(LoadCase, other.LoadCase)
                   && Value1.Equals(other.Value1, 1e-05, ComparisonType.Absolute)
                   && (Value2.HasValue && other.Value2.HasValue
                       ? Value2.Value.Equals(other.Value2.Value, 1e-05, ComparisonType.Absolute)
                       : !Value2.HasValue && !other.Value2.HasValue)
                   && Variation == other.Variation
                   && Nullable.Equals(ParentId, other.ParentId);
        }

        /// <summary>
        /// Serves as a hash function for the object.
        /// </summary>
        /// <returns>The hash code of this analysis temperature load.</returns>
        public override int GetHashCode()
        {
            // Only the base hash is used, so objects equal within the tolerance still hash alike.
            // Any field added to the hash would have to respect that tolerance.
            return base.GetHashCode();
        }
    }
}
