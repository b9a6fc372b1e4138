/*
 * Holds the eight plate internal forces, each per unit length, at one section point on an edge of
 * a surface member, for a load case or a load combination. Both public constructors pass null for
 * the missing load source into one private constructor. That constructor forwards the pair to the
 * base class and validates the member, the edge index and the index. Equality compares the base
 * data, member, edge, index, section and all eight values.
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
    public sealed class ResultAnalysis2DInternalForces : ResultAnalysisBase, IEquatable<ResultAnalysis2DInternalForces>
    {
        /// <summary>
        /// Every component starts at zero, so unset ones compare and hash as zero.
        /// </summary>
        public TorquePerLength Mx { get; set; } = TorquePerLength.Zero;

        public TorquePerLength My { get; set; } = TorquePerLength.Zero;

        public TorquePerLength Mxy { get; set; } = TorquePerLength.Zero;

        public ForcePerLength Vx { get; set; } = ForcePerLength.Zero;

        public ForcePerLength Vy { get; set; } = ForcePerLength.Zero;

        public ForcePerLength Nx { get; set; } = ForcePerLength.Zero;

        public ForcePerLength Ny { get; set; } = ForcePerLength.Zero;

        public ForcePerLength Nxy { get; set; } = ForcePerLength.Zero;

        /// <summary>
        /// Leaves Member2D null and Edge and Index at 0, without the checks made below.
        /// </summary>
        private ResultAnalysis2DInternalForces()
        {}

        public ResultAnalysis2DInternalForces(StructuralSurfaceMember member2d, int edgeIndex, StructuralLoadCase loadCase,
            int index, Length section)
            : this(member2d, edgeIndex, loadCase, null, index, section)
        {}

        public ResultAnalysis2DInternalForces(StructuralSurfaceMember member2d, int edgeIndex,
            StructuralLoadCombination loadCombination, int index, Length section)
            : this(member2d, edgeIndex, null, loadCombination, index, section)
        {}

        private ResultAnalysis2DInternalForces(StructuralSurfaceMember member2d, int edgeIndex,
            StructuralLoadCase loadCase, StructuralLoadCombination loadCombination, int index, Length section)
            : base(loadCase, loadCombination)
        {
            // The member is required here, so NamePart can read Member2D.Name without a null
            // check.
            Member2D = member2d.IsNotNull(nameof(member2d));
            // Edge and index must both be natural numbers, and a failing value stops construction
            // before Section is set.
            Edge = edgeIndex.IsNaturalNumber(nameof(edgeIndex));
            Index = index.IsNaturalNumber(nameof(index));
            Section = section;
        }

        protected override string NamePart
        {
            // For example, surface S1 with Edge 2, Index 4 and Section 0.5 m gives
            // Surface_S1_Edge_2_4_500, with the millimetres rounded to a whole number by the "0"
            // format.
            get { return $"Surface_{Member2D.Name}_Edge_{Edge}_{Index}_{Section.Millimeters.ToFormattedInvariantCultureString("0")}"; }
        }

        public override AnalysisResultType TypeOfResult => AnalysisResultType.InternalForce2D;

        public StructuralSurfaceMember Member2D { get; private set; }

        public int Edge { get; private set; }

        /// <summary>
        /// Left out of both equality and hashing.
        /// </summary>
        public string CombinationKey { get; set; }

        public int Index { get; private set; }

        public Length Section { get; private set; }

        #region Equals

        public bool Equals(ResultAnalysis2DInternalForces other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Quantities are compared with UnitsNetEquals and the member with its own Equals,
            // after the base comparison.
            return base.Equals(other) && Equals(Member2D, other.Member2D) && Edge == other.Edge && Index == other.Index
                   && Section.UnitsNetEquals(other.Section)
                   && Mx.UnitsNetEquals(other.Mx)
                   && My.UnitsNetEquals(other.My)
                   && Mxy.UnitsNetEquals(other.Mxy)
                   && Vx.UnitsNetEquals(other.Vx)
                   && Vy.UnitsNetEquals(other.Vy)
                   && Nx.UnitsNetEquals(other.Nx)
                   && Ny.UnitsNetEquals(other.Ny)
                   && Nxy.UnitsNetEquals(other.Nxy);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // A type that does not match casts to null and so compares unequal.
            return Equals(obj as ResultAnalysis2DInternalForces);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = base.GetHashCode();

                // Member2D can be null only after the parameterless constructor, and it then
                // contributes 0.
                hashCode = (hashCode * 397) ^ (Member2D != null ? Member2D.GetHashCode() : 0);
                // Each field is multiplied by 397 and combined with XOR, and the result wraps on
                // overflow inside unchecked.
                hashCode = (hashCode * 397) ^ Edge;
                hashCode = (hashCode * 397) ^ Index;
                hashCode = (hashCode * 397) ^ Section.GetUnitsNetHashCode();

                hashCode = (hashCode * 397) ^ Mx.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ My.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Mxy.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Vx.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Vy.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Nx.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Ny.GetUnitsNetHashCode();
                hashCode = (hashCode * 397) ^ Nxy.GetUnitsNetHashCode();

                return hashCode;
            }
        }

        #endregion
    }
}
