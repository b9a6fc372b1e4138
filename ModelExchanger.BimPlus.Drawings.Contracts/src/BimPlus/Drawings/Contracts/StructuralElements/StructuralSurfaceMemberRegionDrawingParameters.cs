/*
 * Holds the Loop of a surface-member region; Guard.IsNotNull returns it, so guarding and storing
 * happen together.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralSurfaceMemberRegionDrawingParameters : IDrawingParameters
    {
        public StructuralSurfaceMemberRegionDrawingParameters(Loop loop)
        {
            Loop = Guard.IsNotNull(loop, nameof(loop));
        }

        public Loop Loop { get; }
    }
}
