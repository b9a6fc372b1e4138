/*
 * Holds the Loop of a surface connection for drawing; Guard.IsNotNull returns the loop, so
 * checking and storing are one step.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class StructuralSurfaceConnectionDrawingParameters : IDrawingParameters
    {
        public StructuralSurfaceConnectionDrawingParameters(Loop loop)
        {
            Loop = Guard.IsNotNull(loop, nameof(loop));
        }

        public Loop Loop { get; }
    }
}
