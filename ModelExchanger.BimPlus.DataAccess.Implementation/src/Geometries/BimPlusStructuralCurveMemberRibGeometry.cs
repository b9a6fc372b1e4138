/*
 * Draws a structural rib as its curves plus a left and a right width beside them, always in gray.
 * The widths come either as millimetre lengths or as multiples of the hosting 2D member's
 * thickness. The rib's Position then decides which side gets which width. Both widths start at
 * zero, so an EffectiveWidth outside these two cases, or a Position not handled, gives zero-width
 * sides.
 */
using System;
using System.Drawing;
using System.Linq;

using GarveNor.CodeContracts;

using Infrastructure.Geometry;

using UnitsNet;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.Drawings.Contracts;
using ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Geometries
{
    public class BimPlusStructuralCurveMemberRibGeometry :
        BimPlusObjectGeometryBase<BimPlusStructuralCurveMemberRib>
    {
        private readonly IDrawing<StructuralCurveMemberRibDrawingParameters> _ribDrawing;

        public BimPlusStructuralCurveMemberRibGeometry(
            IDrawing<StructuralCurveMemberRibDrawingParameters> ribDrawing)
        {
            this._ribDrawing = ribDrawing.IsNotNull(nameof(ribDrawing));
        }

        public override Polyeder GetGeometry(
            BimPlusStructuralCurveMemberRib bimPlusObject)
        {
            bimPlusObject.IsNotNull(nameof(bimPlusObject));
            // The rib's own colour is not consulted here; every rib is drawn gray.
            uint representationColor = (uint)Color.Gray.ToArgb();

            var geometryCurves =
                bimPlusObject.Curves.Select(
                    x => x.ToGeometryCurve()).ToArray();

            // These defaults remain when no branch or case below assigns a value.
            Length widthLeftForCheckLength =
                    Length.Zero;

            Length widthRightForCheckLength =
                    Length.Zero;

            // Deal with Analysis Model Ribs (widths are given as lengths)
            if (bimPlusObject.EffectiveWidth == RibWidth.Width)
            {
                // Raw widths are cast to double and read as millimetres; the value read in each
                // case must be present because .Value is taken.
                switch (bimPlusObject.Position)
                {
                    // Only the left value is read; it is halved and used for both sides, e.g. 600
                    // gives 300 mm left and 300 mm right.
                    case RibShape.TSym:
                        {
                            Length adjustedWidthLeftForCheckLength =
                                Length.FromMillimeters(
                                    (double)bimPlusObject.WidthLeftForCheckLength.Value) / 2;

                            widthLeftForCheckLength = adjustedWidthLeftForCheckLength;

                            widthRightForCheckLength = adjustedWidthLeftForCheckLength;

                            break;
                        }
                    // The whole right value goes to the right side, and the left side stays zero.
                    case RibShape.LRight:
                        {
                            widthLeftForCheckLength =
                                Length.Zero;

                            widthRightForCheckLength =
                                Length.FromMillimeters(
                                    (double)bimPlusObject.WidthRightForCheckLength.Value);

                            break;
                        }
                    // The mirror of LRight: the left side takes the full left value, and the right
                    // side is zero.
                    case RibShape.LLeft:
                        {
                            widthLeftForCheckLength =
                                Length.FromMillimeters(
                                    (double)bimPlusObject.WidthLeftForCheckLength.Value);

                            widthRightForCheckLength =
                                Length.Zero;

                            break;
                        }
                    // Both values are used as given, so Automatic is treated like an unsymmetric
                    // T.
                    case RibShape.TNonSym:
                    case RibShape.Automatic:
                        {
                            widthLeftForCheckLength =
                                Length.FromMillimeters(
                                    (double)bimPlusObject.WidthLeftForCheckLength.Value);

                            widthRightForCheckLength =
                                Length.FromMillimeters(
                                    (double)bimPlusObject.WidthRightForCheckLength.Value);

                            break;
                        }
                }
            }
            // Deal with Construction Ribs (where widths are given as multiples of thickness:
            else if (bimPlusObject.EffectiveWidth == RibWidth.NumberOfThickness)
            {
                // The thickness must come from a hosting 2D member, with a plain member taking
                // precedence over a varying one; Thickness1 is read as millimetres.
                Length memberThickness;

                if (bimPlusObject.Member2D != null)
                {
                    memberThickness =
                        Length.FromMillimeters(
                            bimPlusObject.Member2D.Thickness1
                        );
                }
                else if (bimPlusObject.Member2DVarying != null)
                {
                    memberThickness =
                        Length.FromMillimeters(
                            bimPlusObject.Member2DVarying.Thickness1
                        );
                }
                else
                {
                    // This exception is raised only for thickness-based widths; length-based
                    // widths need no host.
                    throw new Exception("No 2D Member or 2D Member Varying defined on Structural Curve Member Rib");
                }

                switch (bimPlusObject.Position)
                {
                    // The factor times the thickness is halved per side, e.g. a factor of 6 on 200
                    // mm gives 1200 mm, so 600 mm on each side. The ! only suppresses the nullable
                    // warning, so the value must still be set.
                    case RibShape.TSym:
                    {
                        Length adjustedWidthLeftForCheckLength =
                            bimPlusObject.WidthLeftForCheck!.Value * memberThickness / 2;

                        widthLeftForCheckLength = adjustedWidthLeftForCheckLength;

                        widthRightForCheckLength = adjustedWidthLeftForCheckLength;

                        break;
                    }
                    // Right width is the factor times the thickness; the left side is zero.
                    case RibShape.LRight:
                    {
                        widthLeftForCheckLength =
                            Length.Zero;

                        widthRightForCheckLength =
                            bimPlusObject.WidthRightForCheck!.Value * memberThickness;

                        break;
                    }
                    case RibShape.LLeft:
                    {
                        widthLeftForCheckLength =
                            bimPlusObject.WidthLeftForCheck!.Value * memberThickness;

                        widthRightForCheckLength =
                            Length.Zero;

                        break;
                    }
                    // Each side multiplies its own factor by the same thickness.
                    case RibShape.TNonSym:
                    case RibShape.Automatic:
                    {
                        widthLeftForCheckLength =
                            bimPlusObject.WidthLeftForCheck!.Value * memberThickness;

                        widthRightForCheckLength =
                            bimPlusObject.WidthRightForCheck!.Value * memberThickness;

                        break;
                    }
                }
            }
            // The widths are now Length values whatever form they were given in, so the drawing
            // receives a uniform unit type.
            var drawingParameters =
                new StructuralCurveMemberRibDrawingParameters(
                    representationColor,
                    geometryCurves,
                    widthLeftForCheckLength,
                    widthRightForCheckLength,
                    null);

            var result =
                this._ribDrawing.Draw(drawingParameters);

            return result;
        }
    }
}
