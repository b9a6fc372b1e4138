/*
 * Builds an ArbitraryDefinitionSegment from a begin and an end cross-section, a span and an
 * alignment, filling in any missing cross-section only when the model is created.
 */
using ModelExchanger.AnalysisDataModel.DataBuilders.Libraries;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Libraries;
using GarveNor.CodeContracts;
using GarveNor.DataBuilders;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes
{
    public sealed class ArbitraryDefinitionSegmentBuilder : BuilderBase<ArbitraryDefinitionSegment, ArbitraryDefinitionSegmentBuilder>
    {
        /// <summary>
        /// Defaults to 1. WithSpan checks values against the range 0 to 1.
        /// </summary>
        private double span = 1;
        private StructuralCrossSection crossSectionBegin;
        private StructuralCrossSection crossSectionEnd;
        /// <summary>
        /// When WithAlignment is never called, this stays at the enum's default value and is passed
        /// on unchanged.
        /// </summary>
        private CurveAlignment alignment;

        protected override string NamePrefix => "";

        protected override ArbitraryDefinitionSegment CreateModel()
        {
            // A missing begin gets a freshly created cross-section. That section is kept in the
            // field, so later builds from this builder reuse it.
            if (crossSectionBegin == null)
            {
                crossSectionBegin = StructuralCrossSectionBuilder.Create();
            }
            if (crossSectionEnd == null)
            {
                // A missing end reuses the begin object, so by default both ends share one
                // cross-section instance.
                crossSectionEnd = crossSectionBegin;
            }
            return new ArbitraryDefinitionSegment(crossSectionBegin, crossSectionEnd, span, alignment);
        }

        public ArbitraryDefinitionSegmentBuilder WithCrossSection(StructuralCrossSection crossSection)
        {
            crossSectionBegin = crossSection;
            crossSectionEnd = crossSection;
            return this;
        }
        /// <summary>
        /// Passing null for cssEnd makes the end fall back to the begin section when the model is
        /// created.
        /// </summary>
        public ArbitraryDefinitionSegmentBuilder WithCrossSections(StructuralCrossSection cssBegin, StructuralCrossSection cssEnd)
        {
            crossSectionBegin = cssBegin;
            crossSectionEnd = cssEnd;
            return this;
        }

        public ArbitraryDefinitionSegmentBuilder WithAlignment(CurveAlignment alignment)
        {
            this.alignment = alignment;
            return this;
        }

        public ArbitraryDefinitionSegmentBuilder WithSpan(double span)
        {
            Guard.IsInRange(span, 0d, 1d, nameof(span));
            this.span = span;
            return this;
        }
    }
}
