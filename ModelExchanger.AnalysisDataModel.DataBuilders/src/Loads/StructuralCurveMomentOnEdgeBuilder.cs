/*
 * Builds StructuralCurveMoment objects that reference one edge of a surface member through
 * CurveStructuralReferenceOnEdge. The reference is made from the surface plus either an edge
 * number or a StructuralCurveEdge object. Whenever the object has been set it takes precedence,
 * and a value given to WithEdge is then ignored. The Edge action kind, a fixed magnitude of 1 kN·m
 * per meter and the load case from the base builder complete the moment.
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
    public sealed class StructuralCurveMomentOnEdgeBuilder : StructuralCurveActionBaseBuilder<StructuralCurveMoment<CurveStructuralReferenceOnEdge>, MomentDirection, TorquePerLength, StructuralCurveMomentOnEdgeBuilder>
    {
        private StructuralSurfaceMember surface = StructuralSurfaceMemberBuilder.Create();
        /// <summary>
        /// The edge number starts at 1 and is read only while internalEdge is null.
        /// </summary>
        private Int32 edge = 1;
        private StructuralCurveEdge internalEdge;

        protected override StructuralCurveMoment<CurveStructuralReferenceOnEdge> CreateObject()
        {
            // A non-null internalEdge selects the object overload, and passing null to
            // WithInternalEdge switches back to the numbered edge.
            var currentSet
                = internalEdge == null
                    ? new CurveStructuralReferenceOnEdge(surface, edge)
                : new CurveStructuralReferenceOnEdge(surface, (StructuralCurveEdge)internalEdge);

            return new StructuralCurveMoment<CurveStructuralReferenceOnEdge>(Id, Name,
                CurveForceAction.Edge,
                TorquePerLength.FromKilonewtonMetersPerMeter(1),
                LoadCase, currentSet);
        }

        public StructuralCurveMomentOnEdgeBuilder WithEdge(int edge)
        {
            this.edge = edge;
            return this;
        }

        public StructuralCurveMomentOnEdgeBuilder WithSurface(StructuralSurfaceMember surface)
        {
            this.surface = surface;
            return this;
        }

        public StructuralCurveMomentOnEdgeBuilder WithInternalEdge(StructuralCurveEdge internalEdge)
        {
            this.internalEdge = internalEdge;
            return this;
        }

    }
}
