/*
 * Models a surface load on an area bounded by coordinate curves, holding its load case, load
 * definition and settings such as direction, validity range, coordinate system and location; each
 * setter raises a property-change notification. The constructor requires a load case, at least one
 * curve and a load definition. It then checks that the load definition's concrete type matches its
 * distribution and that every reference point named in it exists among the curve nodes. Equality
 * compares the curves pairwise in order, along with the base object and the remaining properties,
 * while the hash code is delegated to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using ModelExchanger.Shared.Models.Loads;
using UnitsNet;
using SurfaceDistribution = ModelExchanger.Shared.Models.Enums.SurfaceDistribution;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>Structural surface acting on free.</summary>
    public sealed class StructuralSurfaceActionFree : StructuralAnalysisObjectBase, ILoadAnalysisObject, IEquatable<StructuralSurfaceActionFree>
    {
        #region fields

        /// <summary>
        /// The concrete type of this load must match its Distribution value. That match, and the
        /// point references, are checked only in the public constructor.
        /// </summary>
        private IStructuralSurfaceActionFreeLoad loadDefinition;
        private StructuralLoadCase loadCase;
        private IReadOnlyList<Curve<Coordinate>> curves;
        /// <summary>
        /// The defaults are direction Z, load type Standard and validity ZIsZero. The constructor
        /// leaves them as they are.
        /// </summary>
        private ActionDirection direction = ActionDirection.Z;
        private FlexibleEnum<ActionLoadType> type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);
        private Validity validity = Validity.ZIsZero;
        /// <summary>
        /// Both bounds are nullable and are compared through UnitsNetEquals in EqualsValidity, not
        /// with the == operator.
        /// </summary>
        private Length? validityFrom;
        private Length? validityTo;
        private LocalZDirection localZDirection;
        private FreeLoadCoordinateSystem coordinateSystem;
        private Location location;

        #endregion fields

        #region constructors

        /// <summary>
        /// Builds an instance without any guard checks, so reference fields such as curves and
        /// loadDefinition stay null until they are set through the properties.
        /// </summary>
        private StructuralSurfaceActionFree()
        {
        }

        /// <summary>Constructor with all necessary parameters.</summary>
        /// <param name="id">The unique identifier for StructuralSurfaceActionFree</param>
        /// <param name="name">Internal name of StructuralSurfaceActionFree</param>
        /// <param name="loadCase">Load case</param>
        /// <param name="curves">Curves of area defined by coordinates.</param>
        /// <param name="load">Load definition for area with free shape.</param>
        public StructuralSurfaceActionFree(Guid id, string name, StructuralLoadCase loadCase,
            IReadOnlyList<Curve<Coordinate>> curves, IStructuralSurfaceActionFreeLoad load) : base(id, name)
        {
            // The load case and curves must be assigned before CheckLoadInput, because it reads
            // them through the properties. An empty curve list throws here after the assignment,
            // so the partly built object is never returned.
            LoadCase = Guard.IsNotNull(loadCase, nameof(loadCase));
            Curves = Guard.IsNotNull(curves, nameof(curves));
            Guard.HasAtLeastNElements(curves, 1, nameof(curves));

            // LoadDefinition is also set before validation. CheckLoadInput reads the property
            // rather than a parameter.
            LoadDefinition = Guard.IsNotNull(load, nameof(load));
            CheckLoadInput();
        }
        #endregion constructors

        #region properties
        /// <summary>Defines surface action with distribution.</summary>
        public IStructuralSurfaceActionFreeLoad LoadDefinition
        {
            get => loadDefinition;
            set
            {
                // Assigning a new load definition here does not re-run CheckLoadInput. A later
                // value can therefore reference points that are absent from Curves, or have a type
                // that does not match its distribution.
                loadDefinition = value;
                OnPropertyChanged(nameof(LoadDefinition));
            }
        }

        /// <summary>Load case.</summary>
        public StructuralLoadCase LoadCase
        {
            get => loadCase;
            set
            {
                loadCase = value;
                OnPropertyChanged(nameof(LoadCase));
            }
        }

        /// <summary>Curves of area defined by coordinates.</summary>
        public IReadOnlyList<Curve<Coordinate>> Curves
        {
            get => curves;
            set
            {
                // Replacing the curves is also not validated, so point references checked in the
                // constructor may no longer resolve.
                curves = value;
                OnPropertyChanged(nameof(Curves));
            }
        }

        /// <summary> A force can act in the direction of a Global Axis or be Normal. </summary>
        public ActionDirection Direction
        {
            get => direction;
            set
            {
                direction = value;
                OnPropertyChanged(nameof(Direction));
            }
        }

        /// <summary>Type of action on the surface.</summary>
        public FlexibleEnum<ActionLoadType> Type
        {
            get => type;
            set
            {
                type = value;
                OnPropertyChanged(nameof(Type));
            }
        }

        /// <summary> The selected validity is used for application. </summary>
        public Validity Validity
        {
            get => validity;
            set
            {
                validity = value;
                OnPropertyChanged(nameof(Validity));
            }
        }

        /// <summary> Validity from defined parametrically. </summary>
        public Length? ValidityFrom
        {
            get => validityFrom;
            set
            {
                validityFrom = value;
                OnPropertyChanged(nameof(ValidityFrom));
            }
        }

        /// <summary> Validity to defined parametrically. </summary>
        public Length? ValidityTo
        {
            get => validityTo;
            set
            {
                validityTo = value;
                OnPropertyChanged(nameof(ValidityTo));
            }
        }

        /// <summary>Local point displayed positive in first (second) direction.</summary>
        public LocalZDirection LocalZDirection
        {
            get => localZDirection;
            set
            {
                localZDirection = value;
                OnPropertyChanged(nameof(LocalZDirection));
            }
        }

        /// <summary>Coordinate system of surface load.</summary>
        public FreeLoadCoordinateSystem CoordinateSystem
        {
            get => coordinateSystem;
            set
            {
                coordinateSystem = value;
                OnPropertyChanged(nameof(CoordinateSystem));
            }
        }

        /// <summary>Gets or sets system line location in vertical elements.</summary>
        public Location Location
        {
            get => location;
            set
            {
                location = value;
                OnPropertyChanged(nameof(Location));
            }
        }
        #endregion properties

        #region methods

        /// <summary>
        /// Implements the <see cref="IEquatable{T}"/> interface. Check equality by public properties.
        /// </summary>
        /// <param name="other">The other model to compare.</param>
        /// <returns>Equality result.</returns>
        public bool Equals(StructuralSurfaceActionFree? other) => Equals(other, true);

        /// <summary>
        /// Overriden Equals method. Check if object is StructuralSurfaceActionFree and has same reference or same parameters.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>Equality result.</returns>
        public override bool Equals(object? obj)
        {
            if (this.CheckObjectReference(obj)) return true;
            return obj is StructuralSurfaceActionFree model && this.Equals(model, false);
        }

        private bool Equals(StructuralSurfaceActionFree? other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other)) return true;
            if (other is null) return false;
            // This early exit on differing counts also keeps the loop below from indexing past the
            // end of other.Curves.
            if (Curves.Count != other.Curves.Count)
                return false;

            // Starting from Count > 0 means two instances with zero curves compare unequal. For
            // example, with counts 0 and 0 the loop never runs and the flag stays false.
            var credEqals = Curves.Count > 0;
            for (int i = 0; i < Curves.Count; i++)
            {
                // Curves are matched by index, so the same curves in a different order make the
                // flag false. The &= operator keeps comparing the remaining pairs after a
                // mismatch.
                credEqals &= Curves[i].Equals(other.Curves[i]);
            }

            // The base comparison runs first, and && stops at the first property that differs.
            return
                base.Equals(other) &&
                Equals(LoadCase, other.LoadCase) &&
                credEqals &&
                Direction == other.Direction &&
                Equals(Type, other.Type) &&
                Equals(LoadDefinition, other.LoadDefinition) &&
                EqualsValidity(other, true) &&
                Equals(LocalZDirection, other.LocalZDirection) &&
                CoordinateSystem == other.CoordinateSystem &&
                Location == other.Location;
        }

        /// <summary>
        /// Compares the Validity kind and both nullable bounds when the flag is true. When it is
        /// false, validity is ignored and the method returns true. The only caller shown passes
        /// true.
        /// </summary>
        private bool EqualsValidity(StructuralSurfaceActionFree? other, bool validityValid)
        {
            if (validityValid)
            {
                return
                    Validity == other.Validity &&
                    UnitsNetExtensions.UnitsNetEquals(ValidityFrom, other.ValidityFrom) &&
                    UnitsNetExtensions.UnitsNetEquals(ValidityTo, other.ValidityTo);
            }
            else return true;
        }

        /// <summary>Returns the hash code for this model.</summary>
        /// <returns>A hash code for the current model.</returns>
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Runs the three distribution checks in a fixed order. Each one returns immediately unless
        /// the distribution matches its own case, so at most one of them performs checks. The nodes
        /// of all curves are flattened once into a list that both point checks search.
        /// </summary>
        private void CheckLoadInput()
        {
            CheckLoadUniform(LoadDefinition);
            var allpoints = this.Curves.SelectMany(curve => curve.Nodes).ToList();
            CheckLoadOneDirection(allpoints, LoadDefinition);
            CheckLoadTwoDirections(allpoints, LoadDefinition);
        }

        private void CheckLoadUniform(IStructuralSurfaceActionFreeLoad load)
        {
            // Non-uniform distributions need no type check here; they are handled by the direction
            // checks below.
            if (load.Distribution != SurfaceDistribution.Uniform)
                return;

            // The as cast yields null when the load is not the uniform type, so Guard.IsNotNull
            // throws for a mismatched pairing.
            Guard.IsNotNull(load as StructuralSurfaceActionFreeLoadUniform, nameof(load));
        }

        private Coordinate FindCoordiante(IEnumerable<Coordinate> allPoints, LoadInPointShared<Coordinate> load)
        {
            // Matches a node to a load point by Name alone and returns the first match, or null
            // when no node has that name. With duplicate names only existence matters, because
            // callers just test the result for null.
            return allPoints.FirstOrDefault(actCoordinate => actCoordinate.Name == load.Location.Name);
        }

        private void CheckLoadOneDirection(IEnumerable<Coordinate> allPoints, IStructuralSurfaceActionFreeLoad load)
        {
            var loadLocation = load.Distribution;

            // DirectionX and DirectionY both need a
            // StructuralSurfaceActionFreeLoadOneDirection, with two reference points.
            if (loadLocation != SurfaceDistribution.DirectionX
                && loadLocation != SurfaceDistribution.DirectionY)
                return;

            // For example, a load whose Distribution is DirectionX but whose object is not the
            // one-direction type makes the cast null, and the guard throws.
            var LoadSpecific = Guard.IsNotNull(load as StructuralSurfaceActionFreeLoadOneDirection, nameof(load));
            // Both reference points must name an existing curve node. Otherwise an
            // ArgumentException is thrown with the shown message.
            Guard.IsTrue<ArgumentException>(FindCoordiante(allPoints, LoadSpecific.ValueFirst) != null, "Location reference has to be in curves");
            Guard.IsTrue<ArgumentException>(FindCoordiante(allPoints, LoadSpecific.ValueSecond) != null, "Location reference has to be in curves");
        }

        private void CheckLoadTwoDirections(IEnumerable<Coordinate> allPoints, IStructuralSurfaceActionFreeLoad load)
        {
            var loadLocation = load.Distribution;

            // Only DirectionXY needs the three-point load type; the other distributions return
            // here without checks.
            if (loadLocation != SurfaceDistribution.DirectionXY)
                return;

            // DirectionXY requires the two-direction load type. Any other type yields null from
            // the cast and the guard throws.
            var LoadSpecific = Guard.IsNotNull(load as StructuralSurfaceActionFreeLoadTwoDirections, nameof(load));
            // All three reference points are checked in turn, and the first whose name matches no
            // curve node throws an ArgumentException.
            Guard.IsTrue<ArgumentException>(FindCoordiante(allPoints, LoadSpecific.ValueFirst) != null, "Location reference has to be in curves");
            Guard.IsTrue<ArgumentException>(FindCoordiante(allPoints, LoadSpecific.ValueSecond) != null, "Location reference has to be in curves");
            Guard.IsTrue<ArgumentException>(FindCoordiante(allPoints, LoadSpecific.ValueThird) != null, "Location reference has to be in curves");
        }
        #endregion methods
    }
}
