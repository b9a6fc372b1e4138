/*
 * Moves an analysis model from its current local coordinate system to a requested one. Transform
 * checks its inputs and returns early when nothing would change. When both the current and the
 * requested system are not Default, it first goes to Default by calling itself.
 * ApplyTransformation then runs each registered per-type transformation on every model instance of
 * that transformation's target type. The source system is read from ModelInformation, so it must
 * still hold the old value while ApplyTransformation runs. It is overwritten only afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation.Extensions;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.Implementation.Transformation.LCS
{
    public sealed class AnalysisModelLocalCoordinateSystemTransformationService : IAnalysisModelLocalCoordinateSystemTransformationService
    {
        #region Fields

        /// <summary>
        /// Ordered list of per-type transformations; ApplyTransformation runs them in list order,
        /// and a type matched by several entries is transformed by each of them.
        /// </summary>
        private readonly IReadOnlyList<ICoordinateSystemTransformation<LocalCoordinateSystem>> LocalCoordinateSystemTransformations;

        #endregion

        #region Constructor

        public AnalysisModelLocalCoordinateSystemTransformationService(IReadOnlyList<ICoordinateSystemTransformation<LocalCoordinateSystem>> localCoordinateSystemTransformations)
        {
            LocalCoordinateSystemTransformations = Guard.IsNotNull(localCoordinateSystemTransformations, nameof(localCoordinateSystemTransformations));
        }

        #endregion

        #region Public methods

        public void Transform(AnalysisModel target, LocalCoordinateSystem newLocalCoordinateSystem)
        {
            Guard.IsNotNull(target, nameof(target));
            Guard.IsNotNull(target.ModelInformation, nameof(target.ModelInformation));
            Guard.IsDefined(newLocalCoordinateSystem, nameof(newLocalCoordinateSystem));

            // Same system means no work, which also ends the recursion below once the model has
            // reached Default.
            if (target.ModelInformation.LocalCoordinateSystem == newLocalCoordinateSystem) return;

            // First transform back to the known LCORR and then to the newLocalCoordinateSystem, the function calls back to itself to prevent writing the same code twice.
            if (target.ModelInformation.LocalCoordinateSystem != LocalCoordinateSystem.Default &&
                newLocalCoordinateSystem != LocalCoordinateSystem.Default)
            {
                // Example: from RolledIByNinety to RolledDByNinety, this call converts
                // RolledIByNinety to Default and stores Default; the lines below then convert
                // Default to RolledDByNinety, so each transformation only ever sees a Default
                // source or target.
                Transform(target, LocalCoordinateSystem.Default);
            }
            
            ApplyTransformation(target, newLocalCoordinateSystem);
            // Must come after ApplyTransformation, which passes the stored system as the source of
            // every conversion.
            target.ModelInformation.LocalCoordinateSystem = newLocalCoordinateSystem;
        }

        #endregion

        #region Private methods
 
        private void ApplyTransformation(AnalysisModel target, LocalCoordinateSystem localCoordinateSystem)
        {
            foreach (var AnalysisModelLocalCoordinateSystemTransformation in LocalCoordinateSystemTransformations)
            {
                // Selects every object in the model of the transformation's target type; with
                // none, the transformation is skipped.
                var typeDependentInstancesInModel = target.OfType(AnalysisModelLocalCoordinateSystemTransformation.TargetType);

                foreach (var dependentInstance in typeDependentInstancesInModel)
                {
                    // The source is the model's stored system, which is not updated until
                    // Transform finishes, so every instance in this pass is converted from the
                    // same source system.
                    AnalysisModelLocalCoordinateSystemTransformation.Transform(dependentInstance, target.ModelInformation.LocalCoordinateSystem, localCoordinateSystem);
                }
            }
        }
        #endregion
    }
}
