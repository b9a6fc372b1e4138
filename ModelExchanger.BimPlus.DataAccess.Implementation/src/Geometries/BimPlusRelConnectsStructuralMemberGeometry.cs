/*
 * Turns a structural-member connection into a drawable polyhedron. It takes the member's curve,
 * the six translation and rotation constraint types, and two flags derived from the connection's
 * position. These are packed into drawing parameters, handed to the injected drawing, and the
 * drawing's result is returned. A member with more than one curve is not drawn; a Polyeder built
 * from the color alone is returned instead.
 */
using System.Drawing;
using Infrastructure.Geometry;
using JetBrains.Annotations;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    /// <summary>
    ///     Provides convenience functions for working with relational structural member's geometry.
    /// </summary>
    /// <seealso cref="ModelExchanger.BimPlus.DataAccess.Implementation.Geometries.BimPlusObjectGeometryBase{BimPlusRelConnectsStructuralMember}" />
    [UsedImplicitly]
    public class BimPlusRelConnectsStructuralMemberGeometry : BimPlusObjectGeometryBase<BimPlusRelConnectsStructuralMember>
    {
        /// <summary>
        /// Drawing component that does the actual geometry construction; set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly IDrawing<RelConnectsStructuralMemberDrawingParameters> _drawing;

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusRelConnectsStructuralMemberGeometry"/> class.
        /// </summary>
        /// <param name="drawing">The drawing.</param>
        public BimPlusRelConnectsStructuralMemberGeometry([NotNull] IDrawing<RelConnectsStructuralMemberDrawingParameters> drawing)
        {
            drawing.IsNotNull(nameof(drawing));

            _drawing = drawing;
        }

        /// <summary>
        ///     Gets the geometry.
        /// </summary>
        /// <param name="bimPlusObject">The BIM plus object.</param>
        /// <returns>
        ///     Geometry.
        /// </returns>
        public override Polyeder GetGeometry(BimPlusRelConnectsStructuralMember bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            // Green ARGB reinterpreted as uint; used both for the undrawn fallback and for the
            // drawing parameters.
            uint color = (uint)Color.Green.ToArgb();

            // A count of zero also passes this check, so the Curves[0] access below needs the list
            // to hold at least one curve.
            if (bimPlusObject.Member.Curves.Count > 1)
            {
                return new Polyeder(color);
            }

            var curve = bimPlusObject.Member.Curves[0].ToGeometryCurve();

            // The six degrees of freedom are converted one by one and passed positionally,
            // translations X, Y, Z then rotations X, Y, Z, to the parameter constructor.
            var constraintTranslationX = bimPlusObject.TranslationXType.ToGeometryConstraintType();
            var constraintTranslationY = bimPlusObject.TranslationYType.ToGeometryConstraintType();
            var constraintTranslationZ = bimPlusObject.TranslationZType.ToGeometryConstraintType();

            var constraintRotationX = bimPlusObject.RotationXType.ToGeometryConstraintType();
            var constraintRotationY = bimPlusObject.RotationYType.ToGeometryConstraintType();
            var constraintRotationZ = bimPlusObject.RotationZType.ToGeometryConstraintType();

            // Position Begin gives isNegative true and isEccentric false; End gives false and
            // true; any other position gives both true.
            bool isNegative = bimPlusObject.Position != AnalysisDataModel.Enums.Position.End;
            bool isEccentric = bimPlusObject.Position != AnalysisDataModel.Enums.Position.Begin;

            var parameters = new RelConnectsStructuralMemberDrawingParameters(color, curve, constraintTranslationX, constraintTranslationY, constraintTranslationZ,
                                                                              constraintRotationX, constraintRotationY, constraintRotationZ, isNegative, isEccentric);

            // The returned polyhedron comes entirely from the drawing component.
            return _drawing.Draw(parameters);
        }
    }
}
