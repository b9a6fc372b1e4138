/*
 * Converts varying-section curve members between the analysis model and the BimPlus format, in
 * both directions. Export flattens the segment list into three parallel strings joined by
 * semicolons: cross sections, spans and alignments. Import splits them back, pairs entries by
 * index, rebuilds each segment, and looks up cross sections by name through the resolution
 * context.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Globalization;
using System.Linq;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
	public sealed class BimPlusStructuralCurveMemberVaryingMappingProfile : Profile
	{
		private const string separatorBetweenSegmentData = ";";
		private const string separatorBetweenCrossSectionNames = ",";

		public BimPlusStructuralCurveMemberVaryingMappingProfile()
		{
			// Each segment writes one name when its begin and end sections compare equal with ==,
			// otherwise "begin,end". Example: segments A→A with span 2.5 and A→B with span 3 give
			// CrossSections "A;A,B" and Spans "2.5;3".
			CreateMap<StructuralCurveMemberVarying, BimPlusStructuralCurveMemberVarying>()
				.ForMember(destination => destination.CrossSections, opt => opt.MapFrom(source => string.Join(separatorBetweenSegmentData, source.Segments.Select(segment => segment.CrossSectionBegin == segment.CrossSectionEnd ? segment.CrossSectionBegin.Name : $"{segment.CrossSectionBegin.Name}{separatorBetweenCrossSectionNames}{segment.CrossSectionEnd.Name}").ToArray())))
				.ForMember(destination => destination.Spans, opt => opt.MapFrom(source => string.Join(separatorBetweenSegmentData, source.Segments.Select(segment => segment.Span.ToString(CultureInfo.InvariantCulture)))))
				.ForMember(destination => destination.Alignments, opt => opt.MapFrom(source => string.Join(separatorBetweenSegmentData, source.Segments.Select(segment => segment.Alignment.ToString()))));

			// ConvertUsing skips member-by-member mapping, so MapToCore alone builds the whole
			// object.
			CreateMap<BimPlusStructuralCurveMemberVarying, StructuralCurveMemberVarying>()
				.ConvertUsing(MapToCore);
		}

		private StructuralCurveMemberVarying MapToCore(BimPlusStructuralCurveMemberVarying source, StructuralCurveMemberVarying destination, ResolutionContext context)
		{
			var segments = new System.Collections.Generic.List<ArbitraryDefinitionSegment>();

			// Only the first character of each separator constant is used for splitting.
			var crossSectionSegmentDefinitions = source.CrossSections.Split(separatorBetweenSegmentData[0]);
			var spanSegmentDefinitions = source.Spans.Split(separatorBetweenSegmentData[0]);
			var alignmentSegmentDefinitions = source.Alignments.Split(separatorBetweenSegmentData[0]);

			// The loop count comes from the cross-section list. Spans and alignments must have at
			// least as many entries, or indexing throws.
			for (var i = 0; i < crossSectionSegmentDefinitions.Length; i++)
			{
				var typecsSegmentDefinition = crossSectionSegmentDefinitions[i];

				// Both parsing here and the export's ToString use the invariant culture, so a round
				// trip does not depend on the machine's culture.
				var span = double.Parse(spanSegmentDefinitions[i], CultureInfo.InvariantCulture);

				// Alignment text must match a CurveAlignment member name, as written by the
				// export.
				var alignment = (CurveAlignment)Enum.Parse(typeof(CurveAlignment), alignmentSegmentDefinitions[i]);

				// A comma marks a tapered segment, where typecs[0] is the start section and
				// typecs[1] is the end section.
				if (typecsSegmentDefinition.Contains(separatorBetweenCrossSectionNames))
				{
					var typecs = typecsSegmentDefinition.Split(separatorBetweenCrossSectionNames[0]);

					segments.Add(new ArbitraryDefinitionSegment(context.GetDerivedReferenceObject<StructuralCrossSection>(typecs[0]), context.GetDerivedReferenceObject<StructuralCrossSection>(typecs[1]), span, alignment));
				}
				else
				{
					var typecs = typecsSegmentDefinition;

					// A single name means a constant section, so the one-section constructor is
					// used.
					segments.Add(new ArbitraryDefinitionSegment(context.GetDerivedReferenceObject<StructuralCrossSection>(typecs), span, alignment));
				}
			}

			// Segment order follows the order of the entries in the strings.
			var result = new StructuralCurveMemberVarying(source.Id, source.Name, segments);

			context.AddItemToDictionary(result);

			return result;
		}
	}
}
