/*
 * Builds eight sample 1D internal-force results from elements already in the model and returns
 * them as a fixed array. The first four belong to the first curve member under the first load
 * case, at positions 0, 20, 40 and 60 cm. The last four belong to the first curve member rib under
 * the first load combination, at 0, -20, -40 and -60 cm. Every result gets its three moments as
 * Torque and its three forces as Force values from GetRandomUnitValue.
 */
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
    /// Example producer for ResultAnalysis1DInternalForces, built on BaseExample.
    /// </summary>
    public sealed class ResultAnalysis1DInternalForcesExample : BaseExample<ResultAnalysis1DInternalForces>
    {
        /// <summary>
        /// Only reads the model and does not add the results to it. Each constructor call pairs an
        /// element with a load source, an integer that runs 0 to 3 within each group, and a Length
        /// position.
        /// </summary>
        protected override IReadOnlyCollection<ResultAnalysis1DInternalForces> CreateAnalysisObjects(AnalysisModel model)
        {
            // First() throws InvalidOperationException if the model holds no
            // StructuralCurveMember. The same holds for the three lookups below, so the model must
            // already contain every one of these element types.
            var member = model.OfType<StructuralCurveMember>().First();
            var loadCase = model.OfType<StructuralLoadCase>().First();

            // The rib series is paired with a load combination, not a load case, so both kinds of
            // load source appear in the output.
            var structuralCurveMemberRib = model.OfType<StructuralCurveMemberRib>().First();
            var loadCombination = model.OfType<StructuralLoadCombination>().First();

            // The rib positions mirror the member positions with a negative sign. For example,
            // index 1 is 20 cm for the member and -20 cm for the rib.
            return new[]
            {
                new ResultAnalysis1DInternalForces(member, loadCase, 0, Length.Zero)
                {
                    // Mx, My and Mz are Torque quantities, while N, Vy and Vz are Force
                    // quantities. Each property calls GetRandomUnitValue separately, so no two
                    // properties share a single call.
                    Mx = GetRandomUnitValue<Torque>(),
                    My = GetRandomUnitValue<Torque>(),
                    Mz = GetRandomUnitValue<Torque>(),
                    N = GetRandomUnitValue<Force>(),
                    Vy = GetRandomUnitValue<Force>(),
                    Vz = GetRandomUnitValue<Force>()
                },
                new ResultAnalysis1DInternalForces(member, loadCase, 1, Length.FromCentimeters(20))
                {
                    Mx = GetRandomUnitValue<Torque>(),
                    My = GetRandomUnitValue<Torque>(),
                    Mz = GetRandomUnitValue<Torque>(),
                    N = GetRandomUnitValue<Force>(),
                    Vy = GetRandomUnitValue<Force>(),
                    Vz = GetRandomUnitValue<Force>()
                },
                new ResultAnalysis1DInternalForces(member, loadCase, 2, Length.FromCentimeters(40))
                {
                    Mx = GetRandomUnitValue<Torque>(),
                    My = GetRandomUnitValue<Torque>(),
                    Mz = GetRandomUnitValue<Torque>(),
                    N = GetRandomUnitValue<Force>(),
                    Vy = GetRandomUnitValue<Force>(),
                    Vz = GetRandomUnitValue<Force>()
                },
                new ResultAnalysis1DInternalForces(member, loadCase, 3, Length.FromCentimeters(60))
                {
                    Mx = GetRandomUnitValue<Torque>(),
                    My = GetRandomUnitValue<Torque>(),
                    Mz = GetRandomUnitValue<Torque>(),
                    N = GetRandomUnitValue<Force>(),
                    Vy = GetRandomUnitValue<Force>(),
                    Vz = GetRandomUnitValue<Force>()
                },

                new ResultAnalysis1DInternalForces(structuralCurveMemberRib, loadCombination, 0, Length.Zero)
                {
                    Mx = GetRandomUnitValue<Torque>(),
                    My = GetRandomUnitValue<Torque>(),
                    Mz = GetRandomUnitValue<Torque>(),
                    N = GetRandomUnitValue<Force>(),
                    Vy = GetRandomUnitValue<Force>(),
                    Vz = GetRandomUnitValue<Force>()
                },
                new ResultAnalysis1DInternalForces(structuralCurveMemberRib, loadCombination, 1, Length.FromCentimeters(-20))
                {
                    Mx = GetRandomUnitValue<Torque>(),
                    My = GetRandomUnitValue<Torque>(),
                    Mz = GetRandomUnitValue<Torque>(),
                    N = GetRandomUnitValue<Force>(),
                    Vy = GetRandomUnitValue<Force>(),
                    Vz = GetRandomUnitValue<Force>()
                },
                new ResultAnalysis1DInternalForces(structuralCurveMemberRib, loadCombination, 2, Length.FromCentimeters(-40))
                {
                    Mx = GetRandomUnitValue<Torque>(),
                    My = GetRandomUnitValue<Torque>(),
                    Mz = GetRandomUnitValue<Torque>(),
                    N = GetRandomUnitValue<Force>(),
                    Vy = GetRandomUnitValue<Force>(),
                    Vz = GetRandomUnitValue<Force>()
                },
                new ResultAnalysis1DInternalForces(structuralCurveMemberRib, loadCombination, 3, Length.FromCentimeters(-60))
                {
                    Mx = GetRandomUnitValue<Torque>(),
                    My = GetRandomUnitValue<Torque>(),
                    Mz = GetRandomUnitValue<Torque>(),
                    N = GetRandomUnitValue<Force>(),
                    Vy = GetRandomUnitValue<Force>(),
                    Vz = GetRandomUnitValue<Force>()
                }
            };
        }
    }

}
