/*
 * Builds ResultAnalysis2DInternalForces objects for a default-created surface member. It picks the
 * load-case or load-combination constructor overload depending on whether a load case is held.
 * Only the load side can be changed; the surface, edge index, index and section always keep their
 * initial values.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results
{
    /// <summary>
    /// <see cref="ResultAnalysis2DInternalForces"/> builder implementation
    /// </summary>
    public sealed class ResultAnalysis2DInternalForcesBuilder :
        BuilderBase<ResultAnalysis2DInternalForces, ResultAnalysis2DInternalForcesBuilder>
    {
        /// <summary>
        /// No setter exists, so every build uses this default-created surface.
        /// </summary>
        private StructuralSurfaceMember surface = BuilderBase<StructuralSurfaceMember, StructuralSurfaceMemberBuilder>.Create();
        private StructuralLoadCase loadCase = BuilderBase<StructuralLoadCase, StructuralLoadCaseBuilder>.Create();
        /// <summary>
        /// Edge index and index stay 0, and section stays default(Length), because nothing assigns
        /// them after initialization.
        /// </summary>
        private int edgeIndex;
        private StructuralLoadCombination loadCombination;
        private int index;
        private Length section;

        protected override string NamePrefix => "";

        protected override ResultAnalysis2DInternalForces CreateModel()
        {
            ResultAnalysis2DInternalForces result = null;

            // A default load case exists, so the combination overload is reached only after
            // WithLoadCombination, which nulls the load case.
            if (loadCase != null)
            {
                result = new ResultAnalysis2DInternalForces(surface, edgeIndex, loadCase, index, section);
            }
            else
            {
                result = new ResultAnalysis2DInternalForces(surface, edgeIndex, loadCombination, index, section);
            }

            return result;
        }

        /// <summary>
        /// Sets the load case
        /// </summary>
        public ResultAnalysis2DInternalForcesBuilder WithLoadCase(StructuralLoadCase value)
        {
            loadCase = value;
            loadCombination = null;
            return this;
        }

        /// <summary>
        /// Sets the load combination
        /// </summary>
        public ResultAnalysis2DInternalForcesBuilder WithLoadCombination(StructuralLoadCombination value)
        {
            loadCombination = value;
            loadCase = null;
            return this;
        }
    }
}
