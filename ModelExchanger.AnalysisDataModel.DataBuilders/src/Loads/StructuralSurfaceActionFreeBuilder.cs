namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Extensions;
    using ModelExchanger.AnalysisDataModel.Loads;
    using ModelExchanger.AnalysisDataModel.Subtypes;
    using ModelExchanger.AnalysisDataModel.Subtypes.Load;
    using ModelExchanger.Shared.Models.Enums;

    using UnitsNet;
    using UnitsNet.Units;

    using GarveNor;
    using GarveNor.CodeContracts;
    using GarveNor.DataBuilders;

    /// <summary>
    /// Builds a free surface load with a triangular default boundary, a uniform pressure, variable
    /// type and Y direction, and every setting can be overridden through fluent setters before
    /// Build.
    /// </summary>
    public class StructuralSurfaceActionFreeBuilder : BuilderBase<StructuralSurfaceActionFree, StructuralSurfaceActionFreeBuilder>
    {
        private StructuralLoadCase _referenceLoadCase = StructuralLoadCaseBuilder.Create();

        /// <summary>
        /// The default load is uniform, so it does not depend on the edges. WithCurves alone leaves
        /// it unchanged.
        /// </summary>
        private IStructuralSurfaceActionFreeLoad load = new StructuralSurfaceActionFreeLoadUniform(new Pressure(15, PressureUnit.KilonewtonPerSquareCentimeter));

        private Validity _validity = Validity.ZIsZero;

        private ActionDirection _direction = ActionDirection.Y;

        private FlexibleEnum<ActionLoadType> _type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        private IEnumerable<Curve<Coordinate>> edges;

        /// <summary>
        /// The default boundary closes a triangle v1 to v2, v2 to v3 and v3 back to v1, so each
        /// vertex is the start of one edge.
        /// </summary>
        public StructuralSurfaceActionFreeBuilder()
        {
            var v1 = CoordinateBuilder.Setup().WithXYZ(Length.FromMeters(1.5), Length.FromMeters(2.4), Length.FromMeters(3.3)).Build();
            var v2 = CoordinateBuilder.Setup().WithXYZ(Length.FromMeters(1.1), Length.FromMeters(-1.1), Length.FromMeters(-3)).Build();
            var v3 = CoordinateBuilder.Setup().WithXYZ(Length.FromMeters(-0.5), Length.FromMeters(5), Length.FromMeters(-9)).Build();

            Curve<Coordinate>[] borders =
                {
                    CurveBuilder<Coordinate>.Setup().WithNodesOfLine(v1, v2).Build(),
                    CurveBuilder<Coordinate>.Setup().WithNodesOfLine(v2, v3).Build(),
                    CurveBuilder<Coordinate>.Setup().WithNodesOfLine(v3, v1).Build()
                };

            // These edges are used unless WithCurves replaces them. WithValues reads them when it
            // is called, so curves set afterwards do not move the load points.
            edges = borders;
        }

        private Length? _validityFrom = null;

        private Length? _validityTo = null;

        private LocalZDirection _localZDirection = LocalZDirection.Up;

        private Location _location = Location.Length;

        protected override string NamePrefix => "SFF";

        /// <summary>
        /// Sets the reference load case that will be associated with the new structural surface action.
        /// </summary>
        /// <param name="loadCase">The load case action interval object.</param>
        /// <returns>The builder.</returns>
        public StructuralSurfaceActionFreeBuilder WithLoadCase(StructuralLoadCase loadCase)
        {
            _referenceLoadCase = loadCase;
            return this;
        }

        /// <summary>
        /// Sets the curves bounding the surface action. e.g. WithCurves(myCurve1, myCurve2).
        /// </summary>
        /// <param name="edges">The edges.</param>
        /// <returns>The builder.</returns>
        public StructuralSurfaceActionFreeBuilder WithCurves(params Curve<Coordinate>[] edges)
        {
            this.edges = edges;
            return this;
        }

        /// <summary>
        /// The established Validity.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="from">The from value.</param>
        /// <param name="to">The to value.</param>
        /// <returns>The builder.</returns>
        public StructuralSurfaceActionFreeBuilder WithValidity(Validity value, Length? from = null, Length? to = null)
        {
            // Only both bounds being null is rejected. FromTo with a single bound passes, and
            // bounds given with any other validity are still stored.
            if (value == Validity.FromTo && (from is null && to is null))
            {
                throw new ArgumentException("You must specify ValidityFrom and ValidityTo when setting Validity to FromTo", nameof(Validity));
            }

            // Every call overwrites both bounds, so omitting them resets them to null.
            this._validity = value;
            _validityFrom = from;
            _validityTo = to;
            return this;
        }

        public StructuralSurfaceActionFreeBuilder WithLocalZDirection(LocalZDirection value)
        {
            _localZDirection = value;
            return this;
        }

        /// <summary>
        /// Sets a single load value for the structural surface action free. For uniform load only.
        /// </summary>
        /// <param name="value">The pressure.</param>
        /// <returns>The builder.</returns>
        public StructuralSurfaceActionFreeBuilder WithValue(Pressure value)
        {
            load = new StructuralSurfaceActionFreeLoadUniform(value);
            return this;
        }

        /// <summary>
        /// Sets the load values for the structural surface action free in the first points of its edges.
        /// </summary>
        /// <param name="distribution">The distribution.</param>
        /// <param name="q1">The value of structural surface action free in first point.</param>
        /// <param name="q2">The value of structural surface action free in second point.</param>
        /// <param name="q3">The value of structural surface action free in a third point - e.g. for triangle distribution (ignored in other distributions).</param>
        /// <returns>A builder.</returns>
        /// <exception cref="NotImplementedException">Throws if SurfaceDistribution is unknown.</exception>
        /// <exception cref="Exception">Uniform distribution not supported.</exception>
        public StructuralSurfaceActionFreeBuilder WithValues(SurfaceDistribution distribution, Pressure q1, Pressure q2, Pressure? q3 = null)
        {
            // A uniform load has only one value, which WithValue sets.
            if (distribution == SurfaceDistribution.Uniform)
            {
                throw new Exception("Please use WithValue() if you want to use Uniform distribution");
            }

            // The load points come from the current edges, so call WithCurves before WithValues if
            // custom edges are needed.
            Guard.IsNotNull(edges, nameof(edges));

            // Points are taken in flattened edge order. With the default triangle, q1, q2 and q3
            // fall on v1, v2 and v3 provided each edge contributes its start point first.
            var allEdgePoints = edges.GetFlattenListCoordinatesFromCurve().ToList();

            Guard.HasAtLeastNElements(allEdgePoints, 2, "allPoints");

            // A DirectionXY load needs a third point and q3. A null q3 throws
            // InvalidOperationException when its Value is read.
            if (distribution == SurfaceDistribution.DirectionXY)
            {
                Guard.HasAtLeastNElements(allEdgePoints, 3, "allPoints");

                load = new StructuralSurfaceActionFreeLoadTwoDirections(
                                                new LoadInPoint(allEdgePoints.ElementAt(0), q1),
                                                 new LoadInPoint(allEdgePoints.ElementAt(1), q2),
                                                 new LoadInPoint(allEdgePoints.ElementAt(2), q3.Value));
            }
            else if (distribution == SurfaceDistribution.DirectionX || distribution == SurfaceDistribution.DirectionY)
            {
                load = new StructuralSurfaceActionFreeLoadOneDirection(
                    distribution,
                    new LoadInPoint(allEdgePoints.ElementAt(0), q1),
                    new LoadInPoint(allEdgePoints.ElementAt(1), q2));
            }
            else
            {
                // Any other distribution throws, and the previously set load is kept.
                throw new NotImplementedException();
            }

            return this;
        }

        public StructuralSurfaceActionFreeBuilder WithDirection(ActionDirection value)
        {
            _direction = value;
            return this;
        }

        public StructuralSurfaceActionFreeBuilder WithLocation(Location value)
        {
            _location = value;
            return this;
        }

        public StructuralSurfaceActionFreeBuilder WithType(ActionLoadType type)
        {
            _type = new FlexibleEnum<ActionLoadType>(type);
            return this;
        }

        public StructuralSurfaceActionFreeBuilder WithType(string type)
        {
            _type = new FlexibleEnum<ActionLoadType>(type);
            return this;
        }

        public StructuralSurfaceActionFreeBuilder WithLoad(IStructuralSurfaceActionFreeLoad load)
        {
            this.load = load;
            return this;
        }

        protected override StructuralSurfaceActionFree CreateModel()
        {
            // Edges are materialised into a new list here, so changing the builder's edges after
            // Build does not alter this model. The coordinate system is always 3D.
            return new StructuralSurfaceActionFree(Id, Name, _referenceLoadCase, edges.ToList(), load)
            {
                CoordinateSystem = FreeLoadCoordinateSystem.Global,
                Direction = _direction,
                Location = _location,
                Validity = _validity,
                ValidityFrom = _validityFrom,
                ValidityTo = _validityTo,
                LocalZDirection = _localZDirection,
                Type = _type
            };
        }
    }
}
