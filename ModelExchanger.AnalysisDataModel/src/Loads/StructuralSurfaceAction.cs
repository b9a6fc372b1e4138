using System;
using GarveNor;
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// structural surface load.
    /// </summary>
    [PublicAPI]
    public sealed class StructuralSurfaceAction : StructuralAnalysisObjectBase, ILoadAnalysisObject, IEquatable<StructuralSurfaceAction>, IHasParentId
    {
        /// <summary>
        /// The 2d structural reference.
        /// </summary>
        private StructuralSurfaceMember member2DReference;

        /// <summary>
        /// The load case.
        /// </summary>
        private StructuralLoadCase loadCase;

        /// <summary>
        /// The 2d region reference.
        /// </summary>
        private StructuralSurfaceMemberRegion member2DRegionReference;

        /// <summary>
        /// The 2d distribution reference.
        /// </summary>
        private StructuralSurfaceActionDistribution member2DDistributionReference;

        /// <summary>
        /// The direction.
        /// </summary>
        private ActionDirection direction = ActionDirection.Z;

        /// <summary>
        /// The type.
        /// </summary>
        private FlexibleEnum<ActionLoadType> type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        /// <summary>
        /// The value.
        /// </summary>
        private Pressure value;

        /// <summary>
        /// The coordinate system.
        /// </summary>
        private CoordinateSystem coordinateSystem;

        /// <summary>
        /// The location.
        /// </summary>
        private Location location;

        /// <summary>
        /// The parent id.
        /// </summary>
        private Nullable<Guid> parentId;

        /// <summary>Initializes a new instance of the <see cref="StructuralSurfaceAction" /> class.</summary>
        private StructuralSurfaceAction()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="StructuralSurfaceAction" /> class.</summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="surfaceMember">The surface member.</param>
        /// <param name="loadCase">The load case.</param>
        public StructuralSurfaceAction(
            Guid id,
            string name,
            Pressure value,
            StructuralSurfaceMember surfaceMember,
            StructuralLoadCase loadCase)
            : this(id, name, value, loadCase, surfaceMember, null, null) =>
            Guard.IsNotNull(surfaceMember, nameof(surfaceMember));

        /// <summary>Initializes a new instance of the <see cref="StructuralSurfaceAction" /> class.</summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="surfaceMember">The surface member.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="region">The region.</param>
        [Obsolete("Obsolete since v1.7.0, please use ctor with only region parameter to create a surface load that acts on a region")]
        public StructuralSurfaceAction(
            Guid id,
            string name,
            Pressure value,
            StructuralSurfaceMember surfaceMember,
            StructuralLoadCase loadCase,
            StructuralSurfaceMemberRegion region)
            : this(id, name, value, loadCase, null, region, null)
        {
        }

        /// <summary>Initializes a new instance of the <see cref="StructuralSurfaceAction" /> class.</summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="region">The region.</param>
        /// <param name="loadCase">The load case.</param>
        public StructuralSurfaceAction(
            Guid id,
            string name,
            Pressure value,
            StructuralSurfaceMemberRegion region,
            StructuralLoadCase loadCase)
            : this(id, name, value, loadCase, null, region, null) =>
            Guard.IsNotNull(region, nameof(region));

        /// <summary>Initializes a new instance of the <see cref="StructuralSurfaceAction" /> class.</summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="distribution">The distribution.</param>
        public StructuralSurfaceAction(
            Guid id,
            string name,
            Pressure value,
            StructuralSurfaceActionDistribution distribution,
            StructuralLoadCase loadCase)
            : this(id, name, value, loadCase, null, null, distribution) =>
            Guard.IsNotNull(distribution, nameof(distribution));

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralSurfaceAction" /> class.
        /// </summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="value">The value.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="surface">The surface.</param>
        /// <param name="region">The region.</param>
        /// <param name="distribution">The distribution.</param>
        private StructuralSurfaceAction(
            Guid id,
            string name,
            Pressure value,
            StructuralLoadCase loadCase,
            StructuralSurfaceMember surface,
            StructuralSurfaceMemberRegion region,
            StructuralSurfaceActionDistribution distribution)
            : base(id, name)
        {
            // Every public constructor goes through this one, so the load case is always checked
            // here. The target checks in the public constructors run after it, so a missing load
            // case throws first.
            Guard.IsNotNull(loadCase, nameof(loadCase));

            this.LoadCase = loadCase;
            // At most one of the three targets is set by a constructor; the setters still allow
            // any combination later.
            this.Member2DReference = surface;
            this.Member2DRegionReference = region;
            this.Member2DDistributionReference = distribution;
            // The value is set last, so it is the final change notification raised during
            // construction.
            this.Value = value;
        }

        /// <summary>Gets or sets the 2D structural reference.</summary>
        /// <value>The 2D structural reference.</value>
        public StructuralSurfaceMember Member2DReference
        {
            get => this.member2DReference;

            set
            {
                this.member2DReference = value;
                this.OnPropertyChanged(nameof(this.Member2DReference));
            }
        }

        /// <summary>Gets or sets the load case.</summary>
        /// <value>The load case.</value>
        public StructuralLoadCase LoadCase
        {
            get => this.loadCase;

            set
            {
                this.loadCase = value;
                this.OnPropertyChanged(nameof(this.LoadCase));
            }
        }

        /// <summary>Gets or sets the 2D region reference.</summary>
        /// <value>The 2D region reference.</value>
        public StructuralSurfaceMemberRegion Member2DRegionReference
        {
            get => this.member2DRegionReference;

            set
            {
                this.member2DRegionReference = value;
                this.OnPropertyChanged(nameof(this.Member2DRegionReference));
            }
        }

        /// <summary>Gets or sets the distribution load associated with the surface member.</summary>
        /// <value>The distribution.</value>
        public StructuralSurfaceActionDistribution Member2DDistributionReference
        {
            get => this.member2DDistributionReference;

            set
            {
                this.member2DDistributionReference = value;
                this.OnPropertyChanged(nameof(this.Member2DDistributionReference));
            }
        }

        /// <summary>Gets or sets the direction.</summary>
        /// <value>The direction.</value>
        public ActionDirection Direction
        {
            get => this.direction;

            // Direction starts at Z, so a surface load with no explicit direction acts along Z.
            set
            {
                this.direction = value;
                this.OnPropertyChanged(nameof(this.Direction));
            }
        }

        /// <summary>Gets or sets the type.</summary>
        /// <value>The type.</value>
        public FlexibleEnum<ActionLoadType> Type
        {
            get => this.type;

            set
            {
                this.type = value;
                this.OnPropertyChanged(nameof(this.Type));
            }
        }

        /// <summary>Gets or sets the value of the surface load.</summary>
        /// <value>The value.</value>
        public Pressure Value
        {
            get => this.value;

            set
            {
                this.value = value;
                this.OnPropertyChanged(nameof(this.Value));
            }
        }

        /// <summary>Gets or sets the coordinate system.</summary>
        /// <value>The coordinate system.</value>
        public CoordinateSystem CoordinateSystem
        {
            get => this.coordinateSystem;

            set
            {
                this.coordinateSystem = value;
                this.OnPropertyChanged(nameof(this.CoordinateSystem));
            }
        }

        /// <summary>Gets or sets the location.</summary>
        /// <value>The location.</value>
        public Location Location
        {
            get => this.location;

            set
            {
                this.location = value;
                this.OnPropertyChanged(nameof(this.Location));
            }
        }

        /// <inheritdoc />
        public Guid? ParentId
        {
            // The parent id is null unless it is assigned; it is not set in any constructor.
            get => this.parentId;

            set
            {
                this.parentId = value;
                this.OnPropertyChanged(nameof(this.ParentId));
            }
        }

        /// <inheritdoc />
        public bool Equals(StructuralSurfaceAction other)
        {
            return this.Equals(other, checkReference: true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (this.CheckObjectReference(obj)) return true;
            // Only the exact sealed type can match; a reference match has already returned true
            // above.
            return obj is StructuralSurfaceAction other && Equals(other, checkReference: false);
        }

        /// <inheritdoc />
        private bool Equals(StructuralSurfaceAction other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other)) return true;

            // All three targets take part, so loads with the same value that act on a member and
            // on its region are not equal. Two null parent ids compare equal.
            return base.Equals(other) && Equals(this.Member2DReference, other.Member2DReference) && Equals(this.LoadCase, other.LoadCase) && Equals(this.Member2DRegionReference, other.Member2DRegionReference) && Equals(this.Member2DDistributionReference, other.Member2DDistributionReference) && Equals(this.Direction, other.Direction) && Equals(this.Type, other.Type) && this.Value.UnitsNetEquals(other.Value) && Equals(this.CoordinateSystem, other.CoordinateSystem) && Equals(this.Location, other.Location) && Equals(this.ParentId, other.ParentId);
        }

        /// <inheritdoc />
        public override int GetHashCode() => base.GetHashCode();
    }
}
