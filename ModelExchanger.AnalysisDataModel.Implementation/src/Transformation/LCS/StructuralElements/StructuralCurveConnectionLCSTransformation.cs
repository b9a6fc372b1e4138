/*
 * Applies the inherited constraint swap to a StructuralCurveConnection. This happens only when its
 * CoordinateSystem is Local and it has no MemberRib; other connections are returned without any
 * change.
 */
using ModelExchanger.AnalysisDataModel.Attributes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using GarveNor;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS.StructuralElements
{
    /// <summary>
    /// Provides the transformation to change the lcs of an <see cref="StructuralCurveConnection"/>.
    /// </summary>
    public sealed class StructuralCurveConnectionLCSTransformation : 
        ConstraintLocalCoordinateSystemTransformation<StructuralCurveConnection,Pressure?,RotationalStiffnessPerLength?>
    {
        #region Methods

        protected override void Transform(StructuralCurveConnection instance, LocalCoordinateSystem current,
            LocalCoordinateSystem target)
        {
            if (instance.CoordinateSystem != CoordinateSystem.Local)
            {
                return;
            }

            // A connection that has a MemberRib set keeps its constraints as they are, even in the
            // local system.
            if (instance.MemberRib != null)
            {
                return;
            }

            // As for the member connection, the current system is used when returning to Default
            // and the target is used otherwise.
            if (target == LocalCoordinateSystem.Default)
            {
                SwapConstraints(instance,current);
            }
            else
            {
                SwapConstraints(instance, target);
            }
        }

        #endregion
    }
}
