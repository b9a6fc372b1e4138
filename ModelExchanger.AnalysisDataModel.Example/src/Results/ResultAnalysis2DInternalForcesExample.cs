using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Results
{
    /// <summary>
    /// Sample internal-force results sampled at four points along the first edge of a surface
    /// member under a load case.
    /// </summary>
    public sealed class ResultAnalysis2DInternalForcesExample : BaseExample<ResultAnalysis2DInternalForces>
    {
        /// <summary>
        /// Only the first surface member and load case found in the model are used; First throws
        /// InvalidOperationException if either type is absent.
        /// </summary>
        protected override IReadOnlyCollection<ResultAnalysis2DInternalForces> CreateAnalysisObjects(AnalysisModel model)
        {
            var member = model.OfType<StructuralSurfaceMember>().First();
            var loadCase = model.OfType<StructuralLoadCase>().First();

            // All points lie on edge 0; the index counts them 0 to 3 and the section steps 20 cm.
            // Every value is freshly randomised, so output differs between runs.
            return Enumerable.Range(0, 4)
                .Select(index => new ResultAnalysis2DInternalForces(member, 0, loadCase, index, Length.FromCentimeters(20 * index))
                {
                    Mx = GetRandomUnitValue<TorquePerLength>(),
                    My = GetRandomUnitValue<TorquePerLength>(),
                    Mxy = GetRandomUnitValue<TorquePerLength>(),
                    Vx = GetRandomUnitValue<ForcePerLength>(),
                    Vy = GetRandomUnitValue<ForcePerLength>(),
                    Nx = GetRandomUnitValue<ForcePerLength>(),
                    Ny = GetRandomUnitValue<ForcePerLength>(),
                    Nxy = GetRandomUnitValue<ForcePerLength>()
                })
                .ToArray();
        }
    }
}
