/*
 * Holds the Loop of a surface-member opening, null-guarded before it is stored.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralSurfaceMemberOpeningDrawingParameters : IDrawingParameters
    {
        public StructuralSurfaceMemberOpeningDrawingParameters(Loop loop)
        {
            Guard.IsNotNull(loop, nameof(loop));
            Loop = loop;
        }

        public Loop Loop { get; }
    }
}
