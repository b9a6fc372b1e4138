using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using System;
using GarveNor;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// Represents a structural load group.
    /// </summary>
    /// <seealso cref="StructuralAnalysisObjectBase" />
    /// <seealso cref="IEquatable{T}" />
    /// <seealso cref="ILoadAnalysisObject" />
    public sealed class StructuralLoadGroup : StructuralAnalysisObjectBase, ILoadAnalysisObject, IEquatable<StructuralLoadGroup>
    {
        #region Backing Fields
        private LoadGroupType _loadGroupType;

        private Relation? _relation;

        private FlexibleEnum<Load> _load;

        #endregion

        #region Constructors

        /// <summary>
        /// Parameterless constructor.
        /// </summary>
        private StructuralLoadGroup()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralLoadGroup"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="loadGroupType">Type of the load group.</param>
        public StructuralLoadGroup(System.Guid id, string name, LoadGroupType loadGroupType)
            : base(id, name)
        {
            // Only the type is checked here, so a new group starts with Relation and Load left at
            // their defaults until callers set them.
            Guard.IsDefined(loadGroupType, nameof(loadGroupType));

            // Assigning through the property rather than the field raises a change notification
            // from inside the constructor.
            LoadGroupType = loadGroupType;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the type of the load group.
        /// </summary>
        /// <value>The type of the load group.</value>
        public LoadGroupType LoadGroupType
        {
            get => _loadGroupType;
            set
            {
                _loadGroupType = value;
                OnPropertyChanged(nameof(LoadGroupType));
            }
        }

        /// <summary>
        /// Gets the relation for the type of load.
        /// </summary>
        /// <value>The relation.</value>
        public Relation? Relation
        {
            get => _relation;
            set
            {
                _relation = value;
                OnPropertyChanged(nameof(Relation));
            }
        }

        /// <summary>
        /// Gets the generalized load type.
        /// </summary>
        /// <value>The load type.</value>
        public FlexibleEnum<Load> Load
        {
            get => _load;
            set
            {
                _load = value;
                OnPropertyChanged(nameof(Load));
            }
        }

        #endregion

        #region IEquatable

        /// <inheritdoc />
        public bool Equals(StructuralLoadGroup other)
        {
            // The typed overload tests reference identity itself; the object overload has already
            // done that before delegating, so it passes false.
            return Equals(other, true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            var other = obj as StructuralLoadGroup;

            return other != null && Equals(other, false);
        }

        /// <summary>
        /// Checks the equality between this instance and another instance.
        /// </summary>
        /// <param name="other">The other.</param>
        /// <param name="checkReference">if set to <c>true</c> [check reference].</param>
        private bool Equals(StructuralLoadGroup other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;

            // Load goes through static object.Equals, so two null loads compare equal and a null
            // on one side compares unequal without throwing.
            return base.Equals(other) &&
                   LoadGroupType == other.LoadGroupType &&
                    Relation == other.Relation &&
                   Equals(Load, other.Load);
        }

        /// <inheritdoc />
        // ReSharper disable NonReadonlyMemberInGetHashCode
        public override int GetHashCode()
        {
            // Only the base state feeds the hash, so changing the group type, relation or load
            // never moves an instance in a hash set, and equal groups still hash alike.
            return base.GetHashCode();
        }

        #endregion
    }
}
