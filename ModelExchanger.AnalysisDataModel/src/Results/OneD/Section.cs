using System;
using GarveNor.CodeContracts;
using ModelExchanger.Shared.Models.Results;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.OneD
{
	/// <summary>
	/// Magnitude data
	/// </summary>
	[Obsolete]
	public sealed class Section : IEquatable<Section>
	{
		private IMagnitude magnitude;
		/// <summary>
		/// Position of the section
		/// </summary>
		public Length X { get; set; }

		/// <summary>
		/// Vector object
		/// </summary>
		public IMagnitude Magnitude
		{
			get => magnitude;
			// A null magnitude is rejected here, and the public constructor routes through this
			// setter.
			set => magnitude = Guard.IsNotNull(value, nameof(value));
		}

        protected Section()
        {
        }

        /// <inheritdoc />
		public Section(Length x, IMagnitude magnitude)
		{
			X = x;
			Magnitude = magnitude;
		}

		/// <inheritdoc />
		public bool Equals(Section other)
		{
			return Equals(other, checkReference: true);
		}

		/// <inheritdoc />
		public override bool Equals(object obj) => EquatableHelp.CheckObjectReference(this, obj) || (obj is Section other && Equals(other, checkReference: false));

		private bool Equals(Section? other, bool checkReference)
		{
			if ((checkReference && EquatableHelp.CheckObjectReference(this, other)))
				return true;

			if (other is null)
				return false;

			// The position must match within an absolute 1e-05. The magnitude is then compared
			// through its own Equals, which applies its own per-component tolerance.
			return X.Equals(other.X, 1e-05, ComparisonType.Absolute) &&
				   Equals(Magnitude, other.Magnitude);
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// X is compared within a tolerance, so only the magnitude feeds the hash.
			return Magnitude.GetHashCode();
		}
	}
}
