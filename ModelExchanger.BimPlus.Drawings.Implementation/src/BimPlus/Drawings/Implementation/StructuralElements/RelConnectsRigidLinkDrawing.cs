/*
 * Draws a rigid link as one rectangular bar from the master point to the slave point, in the
 * colour from the parameters. The bar's square cross-section is NodeCubeSize on each side, which
 * is 0.06 m with the default global sizes.
 */
using System.Collections.Generic;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;
using ModelExchanger.BimPlus.Drawings.Contracts;
using static GarveNor.CodeContracts.Guard;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.Drawings.Implementation.StructuralElements
{
    public sealed class RelConnectsRigidLinkDrawing : IDrawing<RelConnectsRigidLinkDrawingParameters>
    {
        private readonly IGlobalDrawingParameters globalDrawingParameters;

        public RelConnectsRigidLinkDrawing(IGlobalDrawingParameters globalDrawingParameters)
        {
            this.globalDrawingParameters = globalDrawingParameters;
        }

        public Polyeder Draw(RelConnectsRigidLinkDrawingParameters parameters)
        {
            parameters.IsNotNull(nameof(parameters));
            var result = new Polyeder(parameters.Color);
            // The cast selects the Line constructor that takes a point sequence, here a two-point
            // array from master to slave.
            var line = new Line((IEnumerable<Point>)new[] { parameters.MasterPoint, parameters.SlavePoint });
            result.AddThreeDRectangle(line, globalDrawingParameters.NodeCubeSize, globalDrawingParameters.NodeCubeSize);
            return result;
        }
    }
}
