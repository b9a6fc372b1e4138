/*
 * Converts a varying-section curve member between its spreadsheet row and the analysis model. The
 * row keeps three parallel arrays (cross-section text, span and alignment text) with one slot per
 * segment. Import walks the slots together and builds one segment from each. Export rebuilds the
 * three arrays from the model's segments. Section names are resolved through the reference
 * dictionary, and alignment text passes through the enum mapper in both directions.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    using System.Collections.Generic;
    using System.Linq;
    using GarveNor.CodeContracts;
    using GarveNor.Exceptions;
    using GarveNor.Mappers;
    using ModelExchanger.AnalysisDataModel.StructuralElements;
    using ModelExchanger.AnalysisDataModel.Subtypes;
    using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
    using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

    public sealed class StructuralCurveMemberVaryingMapper : ObjectMapperForTypeBase<StructuralCurveMemberVarying, ExcelStructuralCurveMemberVarying>
    {
        /// <summary>
        /// Turns section names from the sheet into cross-section objects when importing.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IEnumMapper enumMapper;

        public StructuralCurveMemberVaryingMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        public override StructuralCurveMemberVarying MapToAdm(ExcelStructuralCurveMemberVarying excelObject)
        {
            return new StructuralCurveMemberVarying(excelObject.Id, excelObject.Name, this.GetSegments(excelObject));
        }

        public override ExcelStructuralCurveMemberVarying MapToExcel(StructuralCurveMemberVarying analysisObject)
        {
            var excelCurveMemberVarying = new ExcelStructuralCurveMemberVarying();
            excelCurveMemberVarying.Id = analysisObject.Id;
            excelCurveMemberVarying.Name = analysisObject.Name;
            // If a segment's begin and end are the same object, only one name is written;
            // otherwise the form "A,B" is written, which BuildSegment splits again on import.
            excelCurveMemberVarying.CrossSections = analysisObject.Segments.Select(segment => ReferenceEquals(segment.CrossSectionBegin, segment.CrossSectionEnd)
                ? segment.CrossSectionBegin.Name
                : segment.CrossSectionBegin.Name + "," + segment.CrossSectionEnd.Name).ToArray();
            // Spans are widened to nullable so they fit the sheet's span column, where an empty
            // cell marks the end of the segments.
            excelCurveMemberVarying.Spans = analysisObject.Segments.Select(segment => (double?)segment.Span).ToArray();
            excelCurveMemberVarying.Alignments = analysisObject.Segments.Select(segment => enumMapper.EnumToString(segment.Alignment)).ToArray();
            return excelCurveMemberVarying;
        }

        private IReadOnlyList<ArbitraryDefinitionSegment> GetSegments(ExcelStructuralCurveMemberVarying excelObject)
        {
            var segments = new List<ArbitraryDefinitionSegment>();
            // The slot count comes from CrossSections alone, so Spans and Alignments are read at
            // the same index and need at least as many entries.
            for (var index = 0; index < excelObject.CrossSections.Length; index++)
            {
                var segmentCrossSection = excelObject.CrossSections[index];
                var segmentSpan = excelObject.Spans[index];
                var segmentAlignment = excelObject.Alignments[index];
                // The first slot with all three cells empty ends the segment list, and any later
                // slots are ignored.
                if (segmentCrossSection == null && segmentSpan == null && segmentAlignment == null)
                {
                    break;
                }

                // An empty span in a slot that is otherwise filled raises an error with a 1-based
                // number, so a fault at index 2 is reported as segment 3.
                segments.Add(this.BuildSegment(segmentCrossSection, segmentSpan ?? throw new ModelExchangerException($"The span of segment {index + 1} is NULL"), enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.CurveAlignment?>(segmentAlignment).Value));
            }

            // Segments stay in sheet order, which matches the order MapToExcel writes them back.
            return segments;
        }

        private ArbitraryDefinitionSegment BuildSegment(string crossSection, double span, ModelExchanger.AnalysisDataModel.Enums.CurveAlignment alignment)
        {
            // "A,B" gives a tapered segment from A to B; only the first two parts of the split are
            // used, each trimmed, so "A, B" names the same sections.
            if (crossSection.Contains(','))
            {
                var varyingCrossSections = crossSection.Split(',').Select(part => part.Trim()).ToArray();
                var beginCrossSection = this.referenceDictionary.GetDerivedReferenceObject<AnalysisDataModel.Libraries.StructuralCrossSection>(varyingCrossSections[0]);
                var endCrossSection = this.referenceDictionary.GetDerivedReferenceObject<AnalysisDataModel.Libraries.StructuralCrossSection>(varyingCrossSections[1]);
                return new ArbitraryDefinitionSegment(beginCrossSection, endCrossSection, span, alignment);
            }
            else
            {
                // Text without a comma names a single section, which is used for the whole length
                // of the segment.
                var constantCrossSection = this.referenceDictionary.GetDerivedReferenceObject<AnalysisDataModel.Libraries.StructuralCrossSection>(crossSection);
                return new ArbitraryDefinitionSegment(constantCrossSection, span, alignment);
            }
        }
    }
}
