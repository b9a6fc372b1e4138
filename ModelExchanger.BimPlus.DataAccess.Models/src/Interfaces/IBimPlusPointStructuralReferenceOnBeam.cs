/*
 * Places a point along a beam: it names the curve member and an x position given relatively or
 * absolutely, optionally repeated with a delta step.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Models.Interfaces
{
    public interface IBimPlusPointStructuralReferenceOnBeam
    {
        /// <summary>
        /// Every setting is nullable, so unset and zero stay distinct.
        /// </summary>
        CoordinateDefinition? CoordinateDefinition { get; set; }

        ExtentOfForceOnBeam? Extent { get; set; }

        Origin? Origin { get; set; }

        BimPlusStructuralCurveMember ReferenceMember { get; set; }
        string ReferenceMemberName { get; set; }

        double? RelativePositionX { get; set; }

        double? AbsolutePositionX { get; set; }

        int? Repeat { get; set; }

        double? AbsoluteDeltaX { get; set; }

        double? RelativeDeltaX { get; set; }
    }
}
