/*
 * Builds the display polyeder for a structural point support from the node position and the
 * support's six constraint types. The translation and rotation constraints on X, Y and Z are each
 * converted to geometry constraint types and paired per axis in the drawing parameters. A custom
 * boundary condition is marked as eccentric, and the injected drawing produces the shape in green.
 */
using GarveNor.CodeContracts;
using Infrastructure.Geometry;
using Infrastructure.Geometry.Enums;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using System.Drawing;
using Point = Infrastructure.Geometry.Point;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    /// Represents the geometry of a BimPlusStructuralPointSupport that can be added to a polyeder
    /// </summary>
    public class BimPlusStructuralPointSupportGeometry
        : BimPlusObjectGeometryBase<BimPlusStructuralPointSupport>
    {
        /// <summary>
        /// Set once in the constructor and used for every support drawn by this instance.
        /// </summary>
        private readonly IDrawing<StructuralPointSupportDrawingParameters> _structuralPointSupportDrawing;

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralPointSupportGeometry"/> class.
        /// </summary>
        /// <param name="structuralPointSupportDrawing">Drawing for structural point support to use.</param>
        public BimPlusStructuralPointSupportGeometry(
            IDrawing<StructuralPointSupportDrawingParameters> structuralPointSupportDrawing)
        {
            structuralPointSupportDrawing.IsNotNull(nameof(structuralPointSupportDrawing));
            _structuralPointSupportDrawing = structuralPointSupportDrawing;
        }

        /// <inheritdoc />
        public override Polyeder GetGeometry(BimPlusStructuralPointSupport bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            // The support is drawn at the coordinates of its node; nothing else sets its
            // placement.
            var position = new Point(
                bimPlusObject.Node.X,
                bimPlusObject.Node.Y,
                bimPlusObject.Node.Z);

            var polyederColor = Color.Green.ToArgb();
            // Only the Custom boundary condition counts as eccentric; every other type is drawn as
            // a plain support.
            var isEccentric = bimPlusObject.Type == BoundaryNodeCondition.Custom;

            // Each enum value is converted separately, so a change in the mapping affects all six
            // axes alike.
            var translationConstraintX = bimPlusObject.TranslationXType.ToGeometryConstraintType();
            var translationConstraintY = bimPlusObject.TranslationYType.ToGeometryConstraintType();
            var translationConstraintZ = bimPlusObject.TranslationZType.ToGeometryConstraintType();

            var rotationConstraintX = bimPlusObject.RotationXType.ToGeometryConstraintType();
            var rotationConstraintY = bimPlusObject.RotationYType.ToGeometryConstraintType();
            var rotationConstraintZ = bimPlusObject.RotationZType.ToGeometryConstraintType();

            // The argument order interleaves translation and rotation for each axis (X, then Y,
            // then Z), unlike the order in which the values were computed above; swapping two
            // arguments would silently draw the wrong constraints.
            var parameters = new StructuralPointSupportDrawingParameters(
                position,
                (uint)polyederColor,
                isEccentric,
                translationConstraintX,
                rotationConstraintX,
                translationConstraintY,
                rotationConstraintY,
                translationConstraintZ,
                rotationConstraintZ);
            return _structuralPointSupportDrawing.Draw(parameters);
        }
    }
}
