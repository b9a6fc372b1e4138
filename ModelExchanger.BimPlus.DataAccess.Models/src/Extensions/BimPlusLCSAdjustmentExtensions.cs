/*
 * Builds a CoordinateSystemAdjustment from the local coordinate system settings of curves and 2D
 * members. Each public overload first maps its own LCS enum to an adjustment type, falling back to
 * None. It then passes that type, the X, Y and Z vector parts and the rotation to
 * CreateAdjustment, which turns them into unit values. The reference-based overload picks
 * whichever 2D member is set and delegates to the matching member overload.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions
{
    using UnitsNet;
    using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
    using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
    using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
    using AnalysisDataModel.Enums;
    using Infrastructure.Geometry;
    using Infrastructure.Geometry.Enums;

    public static class BimPlusLCSAdjustmentExtensions
    {
        /// <summary>
        /// Converts a curve's local coordinate adjustment; the Default value, the point and UCS
        /// values and unknown values give no adjustment.
        /// </summary>
        public static CoordinateSystemAdjustment ToCoordinateSystemAdjustment(
            this BimPlusLCSAdjustment<CurveLCSType> lcsAdjustment)
        {
            // The initial None is overwritten by every switch branch; it only keeps the variable
            // definitely assigned.
            var adjustmentType = CoordinateSystemAdjustmentType.None;

            switch (lcsAdjustment.LCS)
            {
                // VectorZ maps to a Parallel adjustment and VectorY to a Projected one; the vector
                // parts and rotation are passed on in every case, even when the type stays None.
                case CurveLCSType.VectorZ:
                    adjustmentType = CoordinateSystemAdjustmentType.Parallel;
                    break;

                case CurveLCSType.VectorY:
                    adjustmentType = CoordinateSystemAdjustmentType.Projected;
                    break;

                case CurveLCSType.Default:
                default:
                    adjustmentType = CoordinateSystemAdjustmentType.None;
                    break;
            }


            return CreateAdjustment(
                adjustmentType,
                lcsAdjustment.X,
                lcsAdjustment.Y,
                lcsAdjustment.Z,
                lcsAdjustment.Rotation);
        }

        /// <summary>
        /// SameAsMembers1D and unknown values give no adjustment, because the geometry library has
        /// no matching type for them here.
        /// </summary>
        public static CoordinateSystemAdjustment ToCoordinateSystemAdjustment(this BimPlusStructuralSurfaceMember member2D)
        {
            // Same pattern as the curve overload, but the values come from the member's
            // LCSAdjustment-prefixed properties.
            var adjustmentType = CoordinateSystemAdjustmentType.None;

            switch (member2D.LCSAdjustmentLCS)
            {
                case Member2DLCSType.XByVector:
                    adjustmentType = CoordinateSystemAdjustmentType.XOrientation;
                    break;

                case Member2DLCSType.SameAsMembers1D:
                default:
                    adjustmentType = CoordinateSystemAdjustmentType.None;
                    break;
            }
            

            return CreateAdjustment(
                adjustmentType,
                member2D.LCSAdjustmentX,
                member2D.LCSAdjustmentY,
                member2D.LCSAdjustmentZ,
                member2D.LCSAdjustmentRotation);
        }

        /// <summary>
        /// Only XByVector is mapped; every other value keeps None.
        /// </summary>
        public static CoordinateSystemAdjustment ToCoordinateSystemAdjustment(this BimPlusStructuralSurfaceMemberVarying member2Dvarying)
        {
            // Here the empty default branch leaves None in place, so unlike the other overloads
            // this initial value is what non-XByVector inputs return with.
            var adjustmentType = CoordinateSystemAdjustmentType.None;
            switch (member2Dvarying.LCSAdjustmentLCS)
            {
                case Member2DLCSType.XByVector:
                    adjustmentType = CoordinateSystemAdjustmentType.XOrientation;
                    break;

                default:
                    break;
            }

            return CreateAdjustment(
                adjustmentType,
                member2Dvarying.LCSAdjustmentX,
                member2Dvarying.LCSAdjustmentY,
                member2Dvarying.LCSAdjustmentZ,
                member2Dvarying.LCSAdjustmentRotation);
        }

        public static CoordinateSystemAdjustment ToCoordinateSystemAdjustment(
            this IBimPlusHasMember2DReference objectWithMember2DReference)
        {
            // Member2D is checked first, so when both references are set the varying member is
            // ignored.
            if (objectWithMember2DReference.Member2D != null)
            {
                return objectWithMember2DReference
                    .Member2D
                    .ToCoordinateSystemAdjustment();
            }
            else if (objectWithMember2DReference.Member2DVarying != null)
            {
                return objectWithMember2DReference
                    .Member2DVarying
                    .ToCoordinateSystemAdjustment();
            }

            // Returns null, not a None adjustment, when neither 2D member is referenced, so
            // callers must check for null.
            return null;
        }

        private static CoordinateSystemAdjustment CreateAdjustment(
            CoordinateSystemAdjustmentType type,
            double? x,
            double? y,
            double? z,
            double rotation)
        {
            // Missing vector parts become zero lengths, present ones are read as metres and
            // rotation as degrees: x = 1.5, y = null, z = 2 and rotation = 90 give 1.5 m, 0 m, 2 m
            // and a 90 degree angle.
            return new CoordinateSystemAdjustment(
                type,
                x is null ? Length.Zero : Length.FromMeters(x.Value),
                y is null ? Length.Zero : Length.FromMeters(y.Value),
                z is null ? Length.Zero : Length.FromMeters(z.Value),
                Angle.FromDegrees(rotation));
        }
    }
}
