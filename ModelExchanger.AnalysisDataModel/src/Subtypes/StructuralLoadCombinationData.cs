/*
 * Pairs a load case reference with a factor and a multiplier, both defaulting to 1.0, as one entry
 * of a load combination. The generic base holds the data and the equality logic, while the sealed
 * class fixes the reference type to StructuralLoadCase.
 */
using System;
using GarveNor;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Loads;
using JetBrains.Annotations;


namespace ModelExchanger.AnalysisDataModel.Subtypes
{
    public sealed class StructuralLoadCombinationData : StructuralLoadCombinationDataBase<StructuralLoadCase>
    {
        [UsedImplicitly]
        private StructuralLoadCombinationData()
        {
        }

        public StructuralLoadCombinationData(StructuralLoadCase loadCase, double factor = 1.0, double multiplier = 1.0)
            : base(loadCase, factor, multiplier)
        {
        }
    }

    public class StructuralLoadCombinationDataBase<TReference> : IEquatable<StructuralLoadCombinationDataBase<TReference>>
        where TReference : class, IHasName, IHasId
    {
        [UsedImplicitly]
        protected StructuralLoadCombinationDataBase()
        {
        }

        public StructuralLoadCombinationDataBase(TReference loadCase, double factor = 1.0, double multiplier = 1.0)
        {
            // The load case must be present here; the parameterless constructors leave it null,
            // and GetHashCode handles that by using 0.
            LoadCase = Guard.IsNotNull(loadCase, nameof(loadCase));
            Factor = factor;
            Multiplier = multiplier;
        }

        public TReference LoadCase { get; internal set; }

        public double Factor { get; set; }

        public double Multiplier { get; set; }

        public bool Equals(StructuralLoadCombinationDataBase<TReference> other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Factor and Multiplier compare exactly, with no tolerance, so 1.0 and 1.0000001
            // differ; the load case is compared through static object.Equals.
            return Equals(LoadCase, other.LoadCase) && Factor.Equals(other.Factor) && Multiplier.Equals(other.Multiplier);
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            return obj is StructuralLoadCombinationDataBase<TReference> other && Equals(other);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = LoadCase != null ? LoadCase.GetHashCode() : 0;
                // Each part is multiplied by 397 and XORed in after the load case hash, so entries
                // that differ only in factor usually hash differently.
                hashCode = (hashCode * 397) ^ Factor.GetHashCode();
                hashCode = (hashCode * 397) ^ Multiplier.GetHashCode();
                return hashCode;
            }
        }
    }
}
