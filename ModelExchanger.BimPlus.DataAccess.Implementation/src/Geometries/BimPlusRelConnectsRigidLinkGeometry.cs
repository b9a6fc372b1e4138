using System.Drawing;
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using GarveNor.CodeContracts;
using JetBrains.Annotations;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    ///     Provides convenience functions for working with rigid element's geometry.
    /// </summary>
    /// <seealso cref="ModelExchanger.BimPlus.DataAccess.Implementation.Geometries.BimPlusObjectGeometryBase{BimPlusRelConnectsRigidLink}" />
    [UsedImplicitly]
    public sealed class BimPlusRelConnectsRigidLinkGeometry : BimPlusObjectGeometryBase<BimPlusRelConnectsRigidLink>
    {
        private readonly IDrawing<RelConnectsRigidLinkDrawingParameters> drawingParameters;

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusRelConnectsRigidLinkGeometry"/> class.
        /// </summary>
        /// <param name="drawingParameters">The drawing parameters.</param>
        public BimPlusRelConnectsRigidLinkGeometry([NotNull] IDrawing<RelConnectsRigidLinkDrawingParameters> drawingParameters)
        {
            // The drawing is injected and checked once, so GetGeometry can use it without further
            // null checks.
            this.drawingParameters = drawingParameters.IsNotNull(nameof(drawingParameters));
        }

        /// <summary>
        ///     Gets the geometry.
        /// </summary>
        /// <param name="bimPlusObject">The BIM plus object.</param>
        /// <returns>
        ///     Geometry.
        /// </returns>
        public override Polyeder GetGeometry(BimPlusRelConnectsRigidLink bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            // Assumes at least two nodes. Only the first two are drawn, as the link's end points,
            // and any extra nodes are ignored.
            var parameters = new RelConnectsRigidLinkDrawingParameters(new Infrastructure.Geometry.Point(bimPlusObject.Nodes[0].X, bimPlusObject.Nodes[0].Y, bimPlusObject.Nodes[0].Z),
                                                                       new Infrastructure.Geometry.Point(bimPlusObject.Nodes[1].X, bimPlusObject.Nodes[1].Y, bimPlusObject.Nodes[1].Z),
                                                                       (uint)Color.Blue.ToArgb());

            return drawingParameters.Draw(parameters);
        }
    }
}
