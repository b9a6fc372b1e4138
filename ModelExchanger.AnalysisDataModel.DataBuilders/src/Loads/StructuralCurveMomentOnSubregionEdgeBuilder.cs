/*
 * Holds a region and an edge number set through chained calls and, each time the base builder asks
 * for the object, pairs them in a new subregion-edge reference that carries a moment with the
 * subregion-edge action and a fixed magnitude, while Id, Name and LoadCase come from the base
 * builder.
 */
using System;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    /// <summary>
    /// Builds a 1 kN·m/m moment on an edge of a subregion, which defaults to edge 1 of a freshly
    /// built region.
    /// </summary>
    public sealed class StructuralCurveMomentOnSubregionEdgeBuilder : StructuralCurveActionBaseBuilder<StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>, MomentDirection, TorquePerLength, StructuralCurveMomentOnSubregionEdgeBuilder>
    {
        /// <summary>
        /// Built once when the builder is constructed, so all moments built from it share this
        /// region until WithSurface replaces it.
        /// </summary>
        private StructuralSurfaceMemberRegion region = StructuralSurfaceMemberRegionBuilder.Create();
        private Int32 edge = 1;

        protected override StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge> CreateObject()
        {
            // The reference takes the field values at build time, so a later WithEdge changes only
            // moments built after that call.
            var currentSet = new CurveStructuralReferenceOnSubregionEdge(region, edge);

            return new StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>(Id, Name,
                CurveForceAction.SubregionEdge,
                TorquePerLength.FromKilonewtonMetersPerMeter(1),
                LoadCase, currentSet);
        }

        public StructuralCurveMomentOnSubregionEdgeBuilder WithEdge(int value)
        {
            edge = value;
            return this;
        }

        /// <summary>
        /// Despite its name, this method sets the region, not a surface.
        /// </summary>
        public StructuralCurveMomentOnSubregionEdgeBuilder WithSurface(StructuralSurfaceMemberRegion value)
        {
            region = value;
            return this;
        }
    }
}
