/*
 * Builds a CurveStructuralReferenceOnEdge on a surface member from a new
 * StructuralSurfaceMemberBuilder, using edge index 2 unless WithEdge sets another before Build.
 */
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public class CurveStructuralReferenceOnEdgeBuilder
    {
        private int edge = 2;

        public CurveStructuralReferenceOnEdge Build()
        {
            // The surface comes from a new StructuralSurfaceMemberBuilder on each call, so only
            // the edge index can be set here.
            return new CurveStructuralReferenceOnEdge(new StructuralSurfaceMemberBuilder().Build(), edge);
        }

        public CurveStructuralReferenceOnEdgeBuilder WithEdge(int index)
        {
            edge = index;
            return this;
        }
    }
}
