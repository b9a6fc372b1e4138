using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Example.Libraries;
using ModelExchanger.AnalysisDataModel.Example.Loads;
using ModelExchanger.AnalysisDataModel.Example.Other;
using ModelExchanger.AnalysisDataModel.Example.Results;
using ModelExchanger.AnalysisDataModel.Example.StructuralElements;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Example
{
    /// <summary>
    /// Main class to build new model.
    /// </summary>
    public sealed class House
    {
        /// <summary>
        /// Order matters: each example looks up objects added by earlier entries by name, so an
        /// entry must come after every example it references, or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly IExample[] _data = new IExample[]
        {
            // Other information.
            new ProjectInformationExample(),
            new ModelInformationExample(),

            // Structural elements.
            new StructuralStoreyExample(),
            new StructuralMaterialExample(),
            new StructuralCrossSectionExample(),
            new StructuralProxyElementExample(),
            new StructuralPointConnectionExample(),
            new StructuralCurveMemberVaryingExample(), // First reference point in member.
            new StructuralCurveMemberExample(), // Membered in memberVarying.
            new StructuralPointSupportExample(), // Reference element StructuralPointConnectionExample.
            new RelConnectsRigidLinkExample(), // Reference element StructuralPointConnectionExample.
            new StructuralSurfaceActionDistributionExample(),
            new RelConnectsStructuralMemberExample(), // Reference elements StructuralCurveMemberVaryingExample and StructuralCurveMemberExample.
            new StructuralSurfaceMemberExample(),
            new StructuralSurfaceMemberOpeningExample(), // Reference element StructuralSurfaceMemberExample.
            new StructuralSurfaceMemberRegionExample(), // Reference element StructuralSurfaceMemberExample.
            new StructuralSurfaceConnectionExample(), // Reference element StructuralSurfaceMemberExample.
            new StructuralEdgeConnectionExample(), // Reference element StructuralSurfaceMemberExample.
            new StructuralCurveEdgeExample(), // Reference element StructuralEdgeConnectionExample.
            new RelConnectsSurfaceEdgeExample(), // Reference element StructuralSurfaceMemberExample.
            new RelConnectsRigidMemberExample(), // Reference element StructuralPointConnectionExample and StructuralSurfaceMemberExample.
            new StructuralCurveMemberRibExample(), // Reference element StructuralSurfaceMemberExample.
            new StructuralCurveConnectionExample(), // Reference element StructuralSurfaceMemberExample and StructuralCurveMemberRibExample.
            new RelConnectsRigidCrossExample(), // Reference element StructuralCurveMemberRibExample and StructuralCurveMemberExample.
            new StructuralLoadGroupExample(),
            new StructuralLoadCaseExample(), // Reference element StructuralLoadGroupExample.
            new StructuralLoadCombinationExample(), // Reference elements StructuralLoadCaseExample and StructuralLoadGroupExample.
            new StructuralPointActionOnNodeExample(), // Reference element StructuralLoadCaseExample and StructuralPointConnectionExample.
            new StructuralPointActionOnBeamExample(), // Reference element StructuralLoadCaseExample and StructuralCurveMemberVaryingExample.
            new StructuralPointActionFreeExample(), // Reference element StructuralLoadCaseExample.
            new StructuralPointMomentOnNodeExample(), // Reference element StructuralLoadCaseExample and StructuralPointConnectionExample.
            new StructuralPointMomentOnBeamExample(), // Reference element StructuralLoadCaseExample and StructuralCurveMemberVaryingExample.
            new StructuralCurveActionOnBeamExample(), // Reference element StructuralLoadCaseExample, StructuralCurveMemberVaryingExample and StructuralCurveMemberExample.
            new StructuralCurveActionOnRibExample(), // Reference elements StructuralLoadCaseExample, StructuralCurveMemberRibExample and StructuralCurveMemberRibExample.
            new StructuralCurveActionOnEdgeExample(), // Reference element StructuralLoadCaseExample and StructuralCurveEdgeExample.
            new StructuralCurveActionOnOpeningEdgeExample(), // Reference element StructuralLoadCaseExample and StructuralCurveEdgeExample.
            new StructuralCurveActionOnSubregionEdgeExample(),
            new StructuralCurveActionFreeExample(), // Reference element StructuralLoadCaseExample.
            new StructuralCurveActionThermalExample(), // Reference element StructuralLoadCaseExample and StructuralCurveMemberVaryingExample.
            new StructuralCurveMomentOnBeamExample(), // Reference element StructuralLoadCaseExample, StructuralCurveMemberVaryingExample and StructuralCurveMemberExample.
            new StructuralCurveMomentOnRibExample(), // Reference elements StructuralLoadCaseExample, StructuralCurveMemberVaryingExample and StructuralCurveMemberRibExample.
            new StructuralCurveMomentOnEdgeExample(), // Reference element StructuralLoadCaseExample and StructuralCurveEdgeExample.
            new StructuralCurveMomentOnOpeningEdgeExample(), // Reference element StructuralLoadCaseExample and StructuralCurveEdgeExample.
            new StructuralSurfaceActionExample(), // Reference element StructuralLoadCaseExample, StructuralSurfaceMemberExample and StructuralSurfaceMemberRegionExample.
            new StructuralSurfaceActionFreeExample(), // Reference element StructuralLoadCaseExample.
            new StructuralSurfaceActionThermalExample(),
            new StructuralPointSupportDeformationExample(), // Reference element StructuralPointConnectionExample and StructuralCurveMemberExample.
            new ResultAnalysis1DInternalForcesExample(), // Reference element StructuralLoadCaseExample and StructuralCurveMemberVaryingExample.
            new ResultAnalysis2DInternalForcesExample(), // Reference element StructuralLoadCaseExample and StructuralSurfaceMemberExample.
        };

        /// <summary>
        /// Construct model.
        /// </summary>
        public AnalysisModel Construct(IAnalysisModelService analysisModelService)
        {
            // A fresh model is built on each call, so repeated calls never share objects, and
            // every object gets a new Guid.
            var model = new AnalysisModel();
            foreach (var example in this._data)
            {
                // Examples run in array order against the same model, which is how later entries
                // find the objects added before them.
                example.AddToModel(model, analysisModelService);
            }

            return model;
        }
    }
}
