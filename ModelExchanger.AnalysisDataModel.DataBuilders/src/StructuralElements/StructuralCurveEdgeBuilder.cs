/*
 * Builds StructuralCurveEdge objects from a surface member and a list of curves of point
 * connections, passing both to the constructor together with Id and Name. The parent id goes
 * through an initializer. WithNodes and WithCurves both replace the whole curve list, so whichever
 * is called last wins.
 */
using System;
using System.Collections.Generic;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public class StructuralCurveEdgeBuilder : BuilderBase<StructuralCurveEdge, StructuralCurveEdgeBuilder>
    {
        private StructuralSurfaceMember _surface = StructuralSurfaceMemberBuilder.Create();
        private IReadOnlyList<Curve<StructuralPointConnection>> _curves = CurveBuilder<StructuralPointConnection>.QuickCreate(1, 1);
        private Guid? parentId;

        protected override string NamePrefix => "ES";

        protected override StructuralCurveEdge CreateModel()
        {
            return new StructuralCurveEdge(Id, Name, _surface, _curves)
            {
                ParentId = parentId,
            };
        }

        public StructuralCurveEdgeBuilder WithMember2D(StructuralSurfaceMember value)
        {
            _surface = value;
            return this;
        }

        /// <summary>
        /// Wraps all given nodes into a single polyline curve, so three nodes give a list holding
        /// one curve, and any earlier curves are discarded.
        /// </summary>
        public StructuralCurveEdgeBuilder WithNodes(params StructuralPointConnection[] values)
        {
            _curves = new Curve<StructuralPointConnection>[] { CurveBuilder<StructuralPointConnection>.Setup().WithNodes(Enums.CurveGeometricalShape.Polyline, values).Build() };
            return this;
        }

        /// <summary>
        /// Stores the received array itself as the list; an array passed directly is kept by
        /// reference, not copied.
        /// </summary>
        public StructuralCurveEdgeBuilder WithCurves(params Curve<StructuralPointConnection>[] values)
        {
            _curves = values;
            return this;
        }

        public StructuralCurveEdgeBuilder WithParentId(Guid? value)
        {
            parentId = value;
            return this;
        }
    }
}
