/*
 * Holds the six internal forces at one section of either a beam or a rib, for a load case or a
 * load combination. Each public constructor passes null for the load source it lacks and goes
 * through a beam- or rib-specific constructor. That constructor first runs a shared one, which
 * hands the load pair to the base class and checks the index. The specific step then sets one of
 * Member or MemberRib and clears the other.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results
{
    public sealed class ResultAnalysis1DInternalForces : ResultAnalysisBase, IEquatable<ResultAnalysis1DInternalForces>
    {
        /// <summary>
        /// Every component starts at zero, so any that are left unset compare and hash as zero.
        /// </summary>
        public Force N { get; set; } = Force.Zero;

        public Force Vy { get; set; } = Force.Zero;

        public Force Vz { get; set; } = Force.Zero;

        public Torque Mx { get; set; } = Torque.Zero;

        public Torque My { get; set; } = Torque.Zero;

        public Torque Mz { get; set; } = Torque.Zero;

        /// <summary>
        /// Leaves Member and MemberRib null and Index at 0, and skips the null and index checks
        /// that the other constructors make.
        /// </summary>
        private ResultAnalysis1DInternalForces()
        {}

        public ResultAnalysis1DInternalForces(StructuralCurveMember member1d, StructuralLoadCase loadCase,
            int index, Length section)
            : this(member1d, loadCase, null, index, section)
        { }

        public ResultAnalysis1DInternalForces(StructuralCurveMember member1d,
            StructuralLoadCombination loadCombination, int index, Length section)
            : this(member1d, null, loadCombination, index, section)
        { }

        private ResultAnalysis1DInternalForces(StructuralCurveMember member1d, StructuralLoadCase loadCase,
            StructuralLoadCombination loadCombination, int index, Length section)
            : this(loadCase, loadCombination, index, section)
        {
            // Runs after the shared constructor, so the base load data, Index and Section are
            // already set when the member is checked.
            Member = member1d.IsNotNull(nameof(member1d));
            // Exactly one of Member and MemberRib is non-null, and NamePart relies on this to
            // choose between the Beam and Rib prefixes.
            MemberRib = null;
        }

        public ResultAnalysis1DInternalForces(StructuralCurveMemberRib member1dRib, StructuralLoadCase loadCase,
            int index, Length section)
            : this(member1dRib, loadCase, null, index, section)
        { }

        public ResultAnalysis1DInternalForces(StructuralCurveMemberRib member1dRib,
            StructuralLoadCombination loadCombination, int index, Length section)
            : this(member1dRib, null, loadCombination, index, section)
        { }

        private ResultAnalysis1DInternalForces(StructuralCurveMemberRib member1dRib, StructuralLoadCase loadCase,
            StructuralLoadCombination loadCombination, int index, Length section)
            : this(loadCase, loadCombination, index, section)
        {
            MemberRib = member1dRib.IsNotNull(nameof(member1dRib));
            Member = null;
        }

        private ResultAnalysis1DInternalForces(StructuralLoadCase loadCase, StructuralLoadCombination loadCombination,
            int index, Length section)
            : base(loadCase, loadCombination)
        {
            // An index that is not a natural number fails here, before Section is stored.
            Index = index.IsNaturalNumber(nameof(index));
            Section = section;
        }

        protected override string NamePart
        {
            // For example, a beam named B1 with Index 3 and Section 1.2496 m gives Beam_B1_3_1250,
            // because the millimetres are formatted with "0" and so rounded to a whole number.
            // When Member is null, the rib's name is used instead.
            get { return $"{(Member == null ? "Rib" : "Beam")}_{(Member == null ? MemberRib?.Name : Member?.Name)}_{Index}_{Section.Millimeters.ToFormattedInvariantCultureString("0")}"; }
        }

        public override AnalysisResultType TypeOfResult => AnalysisResultType.InternalForce1D;

        public StructuralCurveMember Member { get; private set; }

        public StructuralCurveMemberRib MemberRib { get; private set; }

        /// <summary>
        /// Not part of equality or hashing, so two results that differ only here compare equal.
        /// </summary>
        public string CombinationKey { get; set; }

        public int Index { get; private set; }

        public Length Section { get; private set; }

        #region Equals

        public bool Equals(ResultAnalysis1DInternalForces other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The base part is checked first. Quantities are compared with UnitsNetEquals and
            // members by their own Equals.
            return base.Equals(other) && Equals(Member, other.Member) && Equals(MemberRib, other.MemberRib) && Index == other.Index
                   && Section.UnitsNetEquals(other.Section)
                   && N.UnitsNetEquals(other.N)
                   && Vy.UnitsNetEquals(other.Vy)
                   && Vz.UnitsNetEquals(other.Vz)
                   && Mx.UnitsNetEquals(other.Mx)
                   && My.UnitsNetEquals(other.My)
                   && Mz.UnitsNetEquals(other.Mz);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // An obj that is null or of another type becomes null through as, and the typed Equals
            // then returns false.
            return Equals(obj as ResultAnalysis1DInternalForces);
        }

        public override int GetHashCode()
        {
            // Each field is folded in by multiplying by 397 and applying XOR, and unchecked lets
            // this wrap on overflow instead of throwing.
            unchecked
            {
                int hashCode = base.GetHashCode();

                // Whichever of Member and MemberRib is unused contributes 0.
                hashCode = (hashCode * 397) ^ (Member != null ? Member.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MemberRib != null ? MemberRib.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Index;
                hashCode = (hashCode * 397) ^ Section.GetUnitsNetHashCode();

                hashCode = (hashCode * 397) ^ N.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Vy.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Vz.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Mx.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Mz.GetUnitsNetHashCode();

                return hashCode;
            }
        }

        #endregion
    }
}
