/*
 * Builds ResultAnalysis1DInternalForces objects for a member that is either a curve member or a
 * rib, under either a load case or a load combination. Each setter in a pair clears the other
 * half. CreateModel picks one of four constructor overloads based on which fields are non-null,
 * then copies the six force and torque components and the combination key onto the result through
 * its properties. A curve member and a load case are created by default, so a build with no setter
 * calls uses the beam and load-case overload.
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
    /// <see cref="ResultAnalysis1DInternalForces"/> builder implementation
    /// </summary>
    public sealed class ResultAnalysis1DInternalForcesBuilder :
        BuilderBase<ResultAnalysis1DInternalForces, ResultAnalysis1DInternalForcesBuilder>
    {
        private StructuralCurveMember beam = BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>.Create();
        private StructuralLoadCase loadCase = BuilderBase<StructuralLoadCase, StructuralLoadCaseBuilder>.Create();
        /// <summary>
        /// Stays null until WithMember1DRib sets it, which also clears the beam.
        /// </summary>
        private StructuralCurveMemberRib rib;
        private StructuralLoadCombination loadCombination;
        /// <summary>
        /// With no setter calls, the constructor receives index 0 and a section of 1 mm.
        /// </summary>
        private int index;

        private Length section = Length.FromMillimeters(1);

        /// <summary>
        /// All six components start at zero, so only the ones set through their With methods are
        /// non-zero on the result.
        /// </summary>
        private Force n = Force.Zero;
        private Force vy = Force.Zero;
        private Force vz = Force.Zero;
        private Torque mx = Torque.Zero;
        private Torque my = Torque.Zero;
        private Torque mz = Torque.Zero;

        /// <summary>
        /// Null unless WithCombinationKey is called, and copied onto the result as is.
        /// </summary>
        private string combinationKey;

        protected override string NamePrefix => "";

        protected override ResultAnalysis1DInternalForces CreateModel()
        {
            ResultAnalysis1DInternalForces result = null;

            // The beam takes precedence. Because WithMember1D and WithMember1DRib each null the
            // other field, only one of the two is normally set. Passing null to WithMember1D
            // leaves both null, so the rib overload is then called with a null rib.
            if (this.beam != null)
            {
                // The same rule holds for loads: a non-null load case wins, otherwise the
                // combination is used even if it is null, as after WithLoadCase(null). For
                // example, WithMember1DRib(r).WithLoadCombination(c) leaves beam and loadCase
                // null, so the rib/combination overload gets (r, c, 0, 1 mm).
                if (this.loadCase != null)
                {
                    result = new ResultAnalysis1DInternalForces(this.beam, this.loadCase, index, section);
                }
                else
                {
                    result = new ResultAnalysis1DInternalForces(this.beam, this.loadCombination, index, section);
                }
            }
            else
            {
                if (this.loadCase != null)
                {
                    result = new ResultAnalysis1DInternalForces(this.rib, this.loadCase, index, section);
                }
                else
                {
                    result = new ResultAnalysis1DInternalForces(this.rib, this.loadCombination, index, section);
                }
            }

            // Force and torque values are set after construction because none of the four
            // constructors takes them.
            result.N = n;
            result.Vy = vy;
            result.Vz = vz;
            result.Mx = mx;
            result.My = my;
            result.Mz = mz;
            result.CombinationKey = combinationKey;

            return result;
        }

        /// <summary>
        /// Sets the index
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithIndex(int index)
        {
            this.index = index;
            return this;
        }

        /// <summary>
        /// Sets the section
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithSection(Length value)
        {
            section = value;
            return this;
        }

        /// <summary>
        /// Sets the member 1D
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithMember1D(StructuralCurveMember member1D)
        {
            this.beam = member1D;
            this.rib = null;
            return this;
        }

        /// <summary>
        /// Sets the member 1D rib
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithMember1DRib(StructuralCurveMemberRib member1DRib)
        {
            this.beam = null;
            this.rib = member1DRib;
            return this;
        }

        /// <summary>
        /// Sets the load case
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithLoadCase(StructuralLoadCase loadCase)
        {
            this.loadCase = loadCase;
            // Clearing the combination keeps the case/combination choice in CreateModel
            // unambiguous; WithLoadCombination does the reverse.
            this.loadCombination = null;
            return this;
        }

        /// <summary>
        /// Sets the load combination
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithLoadCombination(StructuralLoadCombination combination)
        {
            this.loadCombination = combination;
            this.loadCase = null;
            return this;
        }

        /// <summary>
        /// Sets the N force
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithN(Force value)
        {
            n = value;
            return this;
        }

        /// <summary>
        /// Sets the Vy force
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithVy(Force value)
        {
            vy = value;
            return this;
        }

        /// <summary>
        /// Sets the Vz force
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithVz(Force value)
        {
            vz = value;
            return this;
        }

        /// <summary>
        /// Sets the Mx torque
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithMx(Torque value)
        {
            mx = value;
            return this;
        }

        /// <summary>
        /// Sets the My torque
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithMy(Torque value)
        {
            my = value;
            return this;
        }

        /// <summary>
        /// Sets the Mz torque
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithMz(Torque value)
        {
            mz = value;
            return this;
        }

        /// <summary>
        /// Sets the combination key
        /// </summary>
        public ResultAnalysis1DInternalForcesBuilder WithCombinationKey(string value)
        {
            combinationKey = value;
            return this;
        }
    }
}
