/*
 * Changes the local system of a RelConnectsStructuralMember by passing a single system to the
 * inherited SwapConstraints.
 */
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS.StructuralElements
{
    /// <summary>
    /// Provides the transformation to change the lcs of an <see cref="RelConnectsStructuralMember"/>.
    /// </summary>
    public sealed class RelConnectsStructuralMemberLCSTransformation : ConstraintLocalCoordinateSystemTransformation<RelConnectsStructuralMember,
        ForcePerLength?,RotationalStiffness?>
    {
        #region Methods

        /// <summary>
        /// When going back to Default the current system is passed, and otherwise the target is. A
        /// change between two non-default systems therefore uses only the target.
        /// </summary>
        protected override void Transform(RelConnectsStructuralMember instance, LocalCoordinateSystem current,
            LocalCoordinateSystem target)
        {
            if (target == LocalCoordinateSystem.Default)
            {
                SwapConstraints(instance, current);
            }
            else
            {
                SwapConstraints(instance, target);
            }
        }

        #endregion
    }
}
