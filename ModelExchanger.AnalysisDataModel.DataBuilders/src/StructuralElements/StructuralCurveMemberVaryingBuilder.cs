/*
 * Builds a StructuralCurveMemberVarying from a list of segments. CreateModel guarantees at least
 * one segment by adding a default segment when the list is empty, and that added segment stays in
 * the builder for later builds.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public sealed class StructuralCurveMemberVaryingBuilder : BuilderBase<StructuralCurveMemberVarying, StructuralCurveMemberVaryingBuilder>
    {
        protected override string NamePrefix => "AD";
        private List<ArbitraryDefinitionSegment> segments = new List<ArbitraryDefinitionSegment>();

        protected override StructuralCurveMemberVarying CreateModel()
        {
            if (!segments.Any())
            {
                segments.Add(ArbitraryDefinitionSegmentBuilder.Create());
            }
            return new StructuralCurveMemberVarying(Id, Name, segments);
        }

        /// <summary>
        /// Requires at least one segment, checked by the guard; the array is copied into a new
        /// list, so later changes to the caller's array do not reach the builder.
        /// </summary>
        public StructuralCurveMemberVaryingBuilder WithSegments(params ArbitraryDefinitionSegment[] segments)
        {
            Guard.HasAtLeastNElements(segments, 1, nameof(segments));
            this.segments = segments.ToList();
            return this;
        }
    }
}
