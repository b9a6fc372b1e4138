/*
 * Configures ExcelStructuralCurveMemberVarying, the type that curve members reference through
 * ArbitraryDefinition. The whole type is versioned from 1.0.5, and it has three variable,
 * index-numbered column groups: cross-sections, spans and alignments.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class ExcelStructuralCurveMemberVaryingConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveMemberVarying>
    {
        #region Ctors

        public ExcelStructuralCurveMemberVaryingConfiguration()
        {
            DependsOn(typeof(ExcelStructuralCrossSection));
            IsVersionedFrom(new Version(1, 0, 5));

            // Cross-section names are split on ',' rather than the ';' used in the other
            // configurations. This is the only property passing true as the second IsVariable
            // argument, and its header changes from "Cross section {index}" (1.0.0) to "Cross
            // sections {index}".
            Property(instance => instance.CrossSections)
                .HasReferenceTo(typeof(ExcelStructuralCrossSection), ReferencesMode.Multiple, ',')
                .IsVariable(true, true)
                .HasHeader("Cross section {index}", new Version(1, 0, 0))
                .HasHeader("Cross sections {index}")
                .HasOrder((int)Order.CrossSections);

            // Spans take the format "0.00" but no unit configuration, so, unlike the lengths in
            // the other configurations, their header has no "{unit}" placeholder.
            Property(instance => instance.Spans)
                .IsVariable(true, false)
                .HasFormat("0.00")
                .HasHeader("Span {index}")
                .HasOrder((int)Order.Spans);

            Property(instance => instance.Alignments)
                .IsVariable(true, false)
                .HasHeader("Alignment {index}")
                .HasOrder((int)Order.Alignments);
        }

        #endregion

        #region Types

        private enum Order
        {
            CrossSections = 2,
            Spans = 3,
            Alignments = 4,
        }

        #endregion
    }
}
