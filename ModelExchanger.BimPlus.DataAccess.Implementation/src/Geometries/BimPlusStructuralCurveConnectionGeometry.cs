/*
 * Builds the display geometry for a structural curve connection, always in green. GetCurve takes
 * the single curve of the member or rib the connection sits on. GetGeometry then cuts that curve
 * down to the connection's start and end, using either the relative or the absolute positions. It
 * also converts the six translation and rotation constraint types. When the connection uses a
 * local coordinate system, it adds the host's coordinate-system adjustment from
 * GetCoordinateSystemAdjustment, and it passes everything to the injected drawing.
 */
using System;
using System.Drawing;
using System.Linq;

using GarveNor.CodeContracts;

using Infrastructure.Geometry;
using Infrastructure.Geometry.Curves;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralCurveConnectionGeometry :
        BimPlusObjectGeometryBase<BimPlusStructuralCurveConnection>
    {
        /// <summary>
        /// Injected drawing that turns the assembled parameters into the returned polyhedron; it is
        /// null-checked once here so GetGeometry can use it without checks.
        /// </summary>
        private readonly IDrawing<StructuralCurveConnectionDrawingParameters> structuralCurveConnectionDrawing;

        public BimPlusStructuralCurveConnectionGeometry(
            IDrawing<StructuralCurveConnectionDrawingParameters> drawing)
        {
            // The contract check rejects a null drawing and also yields the value that gets
            // stored.
            this.structuralCurveConnectionDrawing = drawing.IsNotNull(nameof(drawing));
        }

        public override Polyeder GetGeometry(
            BimPlusStructuralCurveConnection bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));

            var geometryCurve =
                this.GetCurve(bimPlusObject);

            // Computed before the null check so the empty result and the drawn result carry the
            // same green colour.
            uint representationColor =
                (uint)Color.Green.ToArgb();

            // GetCurve returns null when the host has more than one curve; the connection is then
            // returned as an empty polyhedron holding only the colour.
            if (geometryCurve == null)
            {
                return
                    new Polyeder(representationColor);
            }

            // Each of the six degrees of freedom is mapped separately; the parameter list below
            // interleaves them per axis (translation X, rotation X, translation Y, and so on).
            var constraintTypeTranslationXType =
                bimPlusObject.TranslationXType.ToGeometryConstraintType();
            var constraintTypeTranslationYType =
                bimPlusObject.TranslationYType.ToGeometryConstraintType();
            var constraintTypeTranslationZType =
                bimPlusObject.TranslationZType.ToGeometryConstraintType();

            var constraintTypeRotationXType =
                bimPlusObject.RotationXType.ToGeometryConstraintType();
            var constraintTypeRotationYType =
                bimPlusObject.RotationYType.ToGeometryConstraintType();
            var constraintTypeRotationZType =
                bimPlusObject.RotationZType.ToGeometryConstraintType();

            // Only Relative takes the relative pair; every other value uses the absolute pair, and
            // whichever pair is read must be set because .Value is taken on it.
            if (bimPlusObject.CoordinateDefinition == CoordinateDefinition.Relative)
            {
                geometryCurve = geometryCurve.GetRelativePart(
                    bimPlusObject.StartPointRelative.Value,
                    bimPlusObject.EndPointRelative.Value,
                    bimPlusObject.Origin.ToGeometryOrigin());
            }
            else
            {
                geometryCurve = geometryCurve.GetAbsolutePart(
                    bimPlusObject.StartPointAbsolute.Value,
                    bimPlusObject.EndPointAbsolute.Value,
                    bimPlusObject.Origin.ToGeometryOrigin());
            }

            // Only a Local coordinate system gets an adjustment taken from the host; otherwise
            // null is passed to the drawing.
            CoordinateSystemAdjustment
                coordinateSystemAdjustment =
                    bimPlusObject.CoordinateSystem == ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem.Local
                        ? this.GetCoordinateSystemAdjustment(bimPlusObject)
                        : null;

            // Argument order matters: the curve is now the trimmed part, not the host's full
            // curve.
            var drawingParameters =
                new StructuralCurveConnectionDrawingParameters(
                    geometryCurve,
                    representationColor,
                    constraintTypeTranslationXType,
                    constraintTypeRotationXType,
                    constraintTypeTranslationYType,
                    constraintTypeRotationYType,
                    constraintTypeTranslationZType,
                    constraintTypeRotationZType,
                    coordinateSystemAdjustment);

            return
                this.structuralCurveConnectionDrawing.Draw(drawingParameters);
        }

        /// <summary>
        /// A member takes precedence over a rib. Exactly one curve is converted, more than one
        /// yields null, and zero curves make First throw InvalidOperationException.
        /// </summary>
        private Curve GetCurve(
            BimPlusStructuralCurveConnection bimPlusObject)
        {
            if (bimPlusObject.ReferenceMember != null)
            {
                if (bimPlusObject.ReferenceMember.Curves.Count > 1)
                {
                    return
                        null;
                }

                return
                    bimPlusObject.ReferenceMember.Curves.First().ToGeometryCurve();
            }

            if (bimPlusObject.ReferenceMemberRib != null)
            {
                if (bimPlusObject.ReferenceMemberRib.Curves.Count > 1)
                {
                    return
                        null;
                }

                return
                    bimPlusObject.ReferenceMemberRib.Curves.First().ToGeometryCurve();
            }

            // Thrown when the connection references neither a member nor a rib.
            throw new Exception("A Structural Curve Connection must have a member or rib on which it is placed.");
        }

        /// <summary>
        /// Checks the host in the same order as GetCurve, so the adjustment and the curve come from
        /// the same member or rib. For a rib, it takes the adjustment from its hosting 2D member,
        /// or else from its varying 2D member.
        /// </summary>
        private CoordinateSystemAdjustment GetCoordinateSystemAdjustment(
            BimPlusStructuralCurveConnection bimPlusObject)
        {
            if (bimPlusObject.ReferenceMember != null)
            {
                return
                    bimPlusObject.ReferenceMember.LCSAdjustment.ToCoordinateSystemAdjustment();
            }

            if (bimPlusObject.ReferenceMemberRib != null)
            {
                if (bimPlusObject.ReferenceMemberRib.Member2D != null)
                {
                    return
                        bimPlusObject.ReferenceMemberRib.Member2D.ToCoordinateSystemAdjustment();
                }

                if (bimPlusObject.ReferenceMemberRib.Member2DVarying != null)
                {
                    return
                        bimPlusObject.ReferenceMemberRib.Member2DVarying.ToCoordinateSystemAdjustment();
                }
            }

            // Reached when the rib has neither kind of 2D member; the drawing then receives no
            // adjustment.
            return
                null;
        }
    }
}
