/*
 * Exposes a read-only integer edge index, and the derived interface adds the structural surface
 * member that goes with it.
 */
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;

namespace ModelExchanger.AnalysisDataModel.Interfaces
{
    public interface IHasEdgeIndex
    {
        int Edge { get; }
    }

    public interface IHasEdgeIndexOfStructuralSurfaceMember : IHasEdgeIndex
    {
        StructuralSurfaceMember Member2D { get; }
    }
}
