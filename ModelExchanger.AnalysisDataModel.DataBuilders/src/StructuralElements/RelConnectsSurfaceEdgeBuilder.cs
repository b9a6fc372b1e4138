/*
 * Builds RelConnectsSurfaceEdge objects through chained With methods that overwrite private fields
 * and return the same builder. CreateModel passes the surface member and edge index to the
 * constructor, and sets the six constraints, the coordinate definition, origin, both start/end
 * pairs and the parent id through an initializer. Each constraint setter takes a type and an
 * optional value. WithConstraints sets only types, rejects Flexible and clears every value.
 * WithPosition decides which of the relative or absolute start/end pairs is filled and nulls the
 * other pair.
 */
using System;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public class RelConnectsSurfaceEdgeBuilder : BuilderBase<RelConnectsSurfaceEdge, RelConnectsSurfaceEdgeBuilder>
    {
        /// <summary>
        /// The default surface member is built once for each builder with four curves and a fixed
        /// name, and the default edge index 2 points into it.
        /// </summary>
        private StructuralSurfaceMember referenceMember2D = StructuralSurfaceMemberBuilder.Setup()
            .WithNumberOfCurves(4)
            .WithName("S105")
            .Build();
        private int edgeIndex = 2;
        /// <summary>
        /// All six default constraints carry a value, including the rigid and free ones; the value
        /// is kept whatever the type, and the default Z rotation is free with a negative value.
        /// </summary>
        private Constraint<Pressure?> _translationX = new Constraint<Pressure?>(ConstraintType.Rigid, Pressure.FromMeganewtonsPerSquareMeter(1.2));
        private Constraint<Pressure?> _translationY = new Constraint<Pressure?>(ConstraintType.Flexible, Pressure.FromMeganewtonsPerSquareMeter(5));
        private Constraint<Pressure?> _translationZ = new Constraint<Pressure?>(ConstraintType.Flexible, Pressure.FromMeganewtonsPerSquareMeter(1.4444));
        private Constraint<RotationalStiffnessPerLength?> _rotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Flexible, RotationalStiffnessPerLength.FromMeganewtonMetersPerRadianPerMeter(5.3));
        private Constraint<RotationalStiffnessPerLength?> _rotationY = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Rigid, RotationalStiffnessPerLength.FromMeganewtonMetersPerRadianPerMeter(4.4));
        private Constraint<RotationalStiffnessPerLength?> _rotationZ = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free, RotationalStiffnessPerLength.FromMeganewtonMetersPerRadianPerMeter(-7.5));
        /// <summary>
        /// The coordinate definition and origin start at their enum defaults, while the relative
        /// pair starts at 0 to 1 with the absolute pair null, until WithPosition sets them.
        /// </summary>
        private CoordinateDefinition _coordinateDefinition;
        private double? _relativeStart = 0D;
        private double? _relativeEnd = 1;
        private Length? _absoluteStart;
        private Length? _absoluteEnd;
        private Origin _origin;
        private Guid? parentId;

        protected override string NamePrefix => "L";

        /// <summary>
        /// The edge parameter defaults to 0, so WithMember2D(member) without an index moves the
        /// edge from the builder default of 2 to 0.
        /// </summary>
        public RelConnectsSurfaceEdgeBuilder WithMember2D(StructuralSurfaceMember member2D, int edge = 0)
        {
            referenceMember2D = member2D;
            edgeIndex = edge;
            return this;
        }

        /// <summary>
        /// The value may be null; the type and value are stored together as given, without checking
        /// whether they fit each other.
        /// </summary>
        public RelConnectsSurfaceEdgeBuilder WithTranslationX(ConstraintType type, Pressure? value)
        {
            _translationX = new Constraint<Pressure?>(type, value);
            return this;
        }

        public RelConnectsSurfaceEdgeBuilder WithTranslationY(ConstraintType type, Pressure? value)
        {
            _translationY = new Constraint<Pressure?>(type, value);
            return this;
        }

        public RelConnectsSurfaceEdgeBuilder WithTranslationZ(ConstraintType type, Pressure? value)
        {
            _translationZ = new Constraint<Pressure?>(type, value);
            return this;
        }

        public RelConnectsSurfaceEdgeBuilder WithRotationX(ConstraintType type, RotationalStiffnessPerLength? value)
        {
            _rotationX = new Constraint<RotationalStiffnessPerLength?>(type, value);
            return this;
        }

        public RelConnectsSurfaceEdgeBuilder WithRotationY(ConstraintType type, RotationalStiffnessPerLength? value)
        {
            _rotationY = new Constraint<RotationalStiffnessPerLength?>(type, value);
            return this;
        }

        public RelConnectsSurfaceEdgeBuilder WithRotationZ(ConstraintType type, RotationalStiffnessPerLength? value)
        {
            _rotationZ = new Constraint<RotationalStiffnessPerLength?>(type, value);
            return this;
        }

        /// <summary>
        /// All six arguments are checked before any field changes, in the order tranX to rotZ. The
        /// first Flexible one raises an ArgumentException naming that parameter and leaves the
        /// builder untouched.
        /// </summary>
        public RelConnectsSurfaceEdgeBuilder WithConstraints(
            ConstraintType tranX,
            ConstraintType tranY,
            ConstraintType tranZ,
            ConstraintType rotX,
            ConstraintType rotY,
            ConstraintType rotZ)
        {
            if (tranX == ConstraintType.Flexible)
                throw new ArgumentException("Use .WithTranslationX() to set translation X because 'Flexible' requires a value", nameof(tranX));

            if (tranY == ConstraintType.Flexible)
                throw new ArgumentException("Use .WithTranslationY() to set translation Y because 'Flexible' requires a value", nameof(tranY));

            if (tranZ == ConstraintType.Flexible)
                throw new ArgumentException("Use .WithTranslationZ() to set translation Z because 'Flexible' requires a value", nameof(tranZ));

            if (rotX == ConstraintType.Flexible)
                throw new ArgumentException("Use .WithRotationX() to set rotation X because 'Flexible' requires a value", nameof(rotX));

            if (rotY == ConstraintType.Flexible)
                throw new ArgumentException("Use .WithRotationY() to set rotation Y because 'Flexible' requires a value", nameof(rotY));

            if (rotZ == ConstraintType.Flexible)
                throw new ArgumentException("Use .WithRotationZ() to set rotation Z because 'Flexible' requires a value", nameof(rotZ));

            // Every setter in this chain returns this, so the chain ends on the same builder. Each
            // passes a null value, so values from the defaults or from earlier calls are dropped:
            // WithConstraints(Rigid, Free, Rigid, Free, Free, Rigid) yields six constraints with
            // no values.
            return WithTranslationX(tranX, null)
                .WithTranslationY(tranY, null)
                .WithTranslationZ(tranZ, null)
                .WithRotationX(rotX, null)
                .WithRotationY(rotY, null)
                .WithRotationZ(rotZ, null);
        }

        /// <summary>
        /// Start and end are not range-checked. With Relative they are stored as fractions, and any
        /// other definition stores them as meters; for example, Absolute with 1.5 and 3 gives
        /// absolute points of 1.5 m and 3 m and null relative points.
        /// </summary>
        public RelConnectsSurfaceEdgeBuilder WithPosition(Origin origin, CoordinateDefinition coordinateDefinition, double start, double end)
        {
            _origin = origin;
            _coordinateDefinition = coordinateDefinition;

            // Only Relative takes this branch, and every other definition value is treated as
            // absolute.
            if (coordinateDefinition == CoordinateDefinition.Relative)
            {
                _relativeStart = start;
                _relativeEnd = end;
                _absoluteStart = null;
                _absoluteEnd = null;
            }
            else
            {
                _relativeStart = null;
                _relativeEnd = null;
                _absoluteStart = Length.FromMeters(start);
                _absoluteEnd = Length.FromMeters(end);
            }

            return this;
        }

        public RelConnectsSurfaceEdgeBuilder WithParentId(Guid? value)
        {
            parentId = value;
            return this;
        }

        /// <summary>
        /// Both start/end pairs are always passed, and after WithPosition one of them is null;
        /// before any WithPosition call the model gets relative 0 to 1 and null absolute points.
        /// </summary>
        protected override RelConnectsSurfaceEdge CreateModel()
        {
            return new RelConnectsSurfaceEdge(Id, Name, referenceMember2D, edgeIndex)
            {
                RotationX = _rotationX,
                RotationY = _rotationY,
                RotationZ = _rotationZ,
                TranslationX = _translationX,
                TranslationY = _translationY,
                TranslationZ = _translationZ,
                CoordinateDefinition = _coordinateDefinition,
                EndPointAbsolute = _absoluteEnd,
                EndPointRelative = _relativeEnd,
                StartPointAbsolute = _absoluteStart,
                StartPointRelative = _relativeStart,
                Origin = _origin,
                ParentId = parentId,
            };
        }
    }
}
