/*
 * Collects an opening and an edge number through chained setters and, on each build, wraps the
 * current pair in a new opening-edge reference that becomes the target of a moment with the
 * opening-edge action and a fixed magnitude, while Id, Name and LoadCase come from the base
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
    /// Builds a 1 kN·m/m moment on an edge of an opening, which defaults to edge 1 of a freshly
    /// built opening.
    /// </summary>
    public sealed class StructuralCurveMomentOnOpeningEdgeBuilder : StructuralCurveActionBaseBuilder<StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>, MomentDirection, TorquePerLength, StructuralCurveMomentOnOpeningEdgeBuilder>
    {
        /// <summary>
        /// Created once per builder, so every moment built before WithSurface is called refers to
        /// this same opening object.
        /// </summary>
        private StructuralSurfaceMemberOpening opening = StructuralSurfaceMemberOpeningBuilder.Create();
        private Int32 edge = 1;

        protected override StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge> CreateObject()
        {
            // The edge number is passed on without any range check here, so 0 or a negative value
            // reaches the reference as given.
            var currentSet = new CurveStructuralReferenceOnOpeningEdge(opening, edge);

            return new StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>(Id, Name,
                CurveForceAction.OpeningEdge,
                TorquePerLength.FromKilonewtonMetersPerMeter(1),
                LoadCase, currentSet);
        }

        public StructuralCurveMomentOnOpeningEdgeBuilder WithEdge(int value)
        {
            edge = value;
            return this;
        }

        /// <summary>
        /// Despite its name, this method sets the opening, not a surface.
        /// </summary>
        public StructuralCurveMomentOnOpeningEdgeBuilder WithSurface(StructuralSurfaceMemberOpening value)
        {
            opening = value;
            return this;
        }

    }
}
