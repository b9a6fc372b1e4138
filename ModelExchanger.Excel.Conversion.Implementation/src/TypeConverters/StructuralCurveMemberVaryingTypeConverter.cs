/*
 * Converts variable cross-section members in both directions between the Excel row form and the
 * core model, choosing the direction from the source's runtime type. In the core form a member
 * holds an ordered list of segments. In the Excel form the same data sits in three parallel arrays
 * (cross-section names, spans, alignments) read by a shared index. A segment whose begin and end
 * sections differ is written as one comma-joined name and split back on import. Only Excel-to-core
 * results are added to the context's item dictionary.
 */
using AutoMapper;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.StructuralElements;
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisDataModelEnums = ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.TypeConverters
{
    public sealed class StructuralCurveMemberVaryingTypeConverter<TFrom, TTo> : ITypeConverter<TFrom, TTo>
        where TTo : class
    {
        public TTo Convert(TFrom source, TTo destination, ResolutionContext context)
        {
            // Compares exact runtime types, so subclasses of either type fall through to
            // NotSupportedException. The as TTo casts yield null when TTo is not compatible with
            // the built object.
            var type = source.GetType();
            if (typeof(ExcelStructuralCurveMemberVarying) == type)
            {
                var coreOutputObject = ConvertToCore(source as ExcelStructuralCurveMemberVarying, context);
                // Stores the new core member in the context's item dictionary; the core-to-Excel
                // direction stores nothing.
                context.AddItemToDictionary(coreOutputObject);
                return coreOutputObject as TTo;
            }
            else if (typeof(StructuralCurveMemberVarying) == type)
                return ConvertToExcel(source as StructuralCurveMemberVarying, context) as TTo;
            else
                throw new NotSupportedException();
        }

        /// <summary>
        /// Converts the core to excel.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="context">The context.</param>
        private ExcelStructuralCurveMemberVarying ConvertToExcel(StructuralCurveMemberVarying value, ResolutionContext context)
        {
            var excelValue = new ExcelStructuralCurveMemberVarying();

            // basic properties
            excelValue.Id = value.Id;
            excelValue.Name = value.Name;

            // concrete properties
            var crossSections = new List<string>();
            var spans = new List<double?>();
            var alignments = new List<ExcelCurveAlignment?>();

            // create variables
            foreach (var item in value.Segments)
            {
                // Begin and end are compared with ==. For begin A and end B the entry is "A,B",
                // while an equal pair gives just "A"; this is the form ConvertToCore splits on the
                // comma.
                crossSections.Add(item.CrossSectionBegin == item.CrossSectionEnd ? item.CrossSectionBegin.Name : item.CrossSectionBegin.Name + "," + item.CrossSectionEnd.Name);
                spans.Add(item.Span);
                alignments.Add(context.Mapper.Map<ExcelCurveAlignment>(item.Alignment));
            }

            // The three arrays are filled in the same loop, so index i in each describes segment
            // i.
            excelValue.CrossSections = crossSections.ToArray();
            excelValue.Spans = spans.ToArray();
            excelValue.Alignments = alignments.ToArray();

            return excelValue;
        }

        /// <summary>
        /// Converts the excel to core.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="context">The context.</param>
        private StructuralCurveMemberVarying ConvertToCore(ExcelStructuralCurveMemberVarying value, ResolutionContext context)
        {
            var segments = new List<ArbitraryDefinitionSegment>();

            // Iterates over CrossSections only. Spans and Alignments must be at least as long,
            // since they are indexed with the same i.
            for (int i = 0; i < value.CrossSections.Length; i++)
            {
                var crossSection = value.CrossSections[i];
                var span = value.Spans[i];
                var alignment = value.Alignments[i];

                // A row with no cross-section, span or alignment is skipped, so blank columns add
                // no segment and later segments keep their order.
                if (crossSection != null || span.HasValue || alignment.HasValue)
                {
                    // Messages count segments from one: a missing span at index 0 reports segment
                    // 1.
                    if (!span.HasValue)
                        throw new ModelExchangerException($"The span of segment {i + 1} is NULL");

                    if (crossSection.Contains(","))
                    {
                        // Only the first two parts are used and names are not trimmed: "A,B,C"
                        // yields begin A and end B, and "A, B" looks up " B".
                        var split = crossSection.Split(',');
                        var crossSectionBegin = context.GetDerivedReferenceObject<AnalysisDataModel.Libraries.StructuralCrossSection>(split[0]);
                        var crossSectionEnd = context.GetDerivedReferenceObject<AnalysisDataModel.Libraries.StructuralCrossSection>(split[1]);
                        // The alignment is mapped from the nullable Excel value read at the top of
                        // the loop.
                        segments.Add(new ArbitraryDefinitionSegment(crossSectionBegin, crossSectionEnd, span.Value, context.Mapper.Map<ModelExchanger.AnalysisDataModel.Enums.CurveAlignment>(value.Alignments[i])));
                    }
                    else
                    {
                        var crossSectionBegin = context.GetDerivedReferenceObject<AnalysisDataModel.Libraries.StructuralCrossSection>(crossSection);
                        segments.Add(new ArbitraryDefinitionSegment(crossSectionBegin, span.Value, context.Mapper.Map<ModelExchanger.AnalysisDataModel.Enums.CurveAlignment>(value.Alignments[i])));
                    }
                }
            }
            // Segments keep their array order, and skipped rows leave no gap in the list.
            return new StructuralCurveMemberVarying(value.Id, value.Name, segments);
        }
    }
}
