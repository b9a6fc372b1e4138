/*
 * Builds a StructuralSurfaceActionDistribution over a set of edge curves and 1D members, always
 * with the EdgesAnd1DMembers target. Each With method replaces one field and returns the builder.
 * CreateModel passes the type and edges to the constructor and sets the LCS adjustment and members
 * through the initializer.
 */
using GarveNor.DataBuilders;

using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;

using System;
using System.Collections.Generic;

using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public sealed class StructuralSurfaceActionDistributionBuilder : BuilderBase<StructuralSurfaceActionDistribution, StructuralSurfaceActionDistributionBuilder>
    {
        /// <summary>
        /// The default local axes use the XByVector type with the vector (1 m, 0, 0).
        /// </summary>
        private LCSAdjustment<Member2DLCSType> adjustment =
            new LCSAdjustment<Member2DLCSType>(Member2DLCSType.XByVector) { X = Length.FromMeters(1), Y = Length.FromMeters(0), Z = Length.FromMeters(0) };

        /// <summary>
        /// The default edges come from QuickCreate on the curve builder. The default 1D member list
        /// is empty rather than null.
        /// </summary>
        private IReadOnlyList<Curve<StructuralPointConnection>> edges =
            BuilderBase<Curve<StructuralPointConnection>, CurveBuilder<StructuralPointConnection>>.QuickCreate(4, 1);

        private IReadOnlyList<StructuralCurveMember> beams = Array.Empty<StructuralCurveMember>();

        private SurfaceActionDistributionType distributionType;

        protected override string NamePrefix => "FL";

        /// <summary>
        /// The id set on the base builder is used, as in the other builders.
        /// </summary>
        protected override StructuralSurfaceActionDistribution CreateModel()
        {
            return new StructuralSurfaceActionDistribution(
                Id,
                Name,
                distributionType,
                edges,
                SurfaceActionDistributionTo.EdgesAnd1DMembers)
            {
                LCSAdjustment = adjustment,
                Members1D = beams
            };
        }

        public StructuralSurfaceActionDistributionBuilder WithType(SurfaceActionDistributionType value)
        {
            distributionType = value;
            return this;
        }

        public StructuralSurfaceActionDistributionBuilder WithLCSAdjustment(LCSAdjustment<Member2DLCSType> value)
        {
            adjustment = value;
            return this;
        }

        public StructuralSurfaceActionDistributionBuilder WithEdges(IReadOnlyList<Curve<StructuralPointConnection>> value)
        {
            edges = value;
            return this;
        }

        /// <summary>
        /// The params array itself is stored as the list, not a copy of it, so WithEdges(a, b)
        /// keeps a two-element array.
        /// </summary>
        public StructuralSurfaceActionDistributionBuilder WithEdges(params Curve<StructuralPointConnection>[] value)
        {
            edges = value;
            return this;
        }

        public StructuralSurfaceActionDistributionBuilder WithMembers1D(IReadOnlyList<StructuralCurveMember> value)
        {
            beams = value;
            return this;
        }
    }
}
