/*
 * Holds three translations, their total and three rotations at a node, and compares them within a
 * tolerance.
 */
using ModelExchanger.Shared.Models.Infrastructure;
using ModelExchanger.Shared.Models.Results;
using System;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes
{
	[System.Obsolete]
	public sealed class DisplacementMagnitude0D : MagnitudeBase, IMagnitude0D, IEquatable<DisplacementMagnitude0D>
	{
		public Length Ux { get; set; }
		public Length Uy { get; set; }
		public Length Uz { get; set; }
		public Length UTotal { get; set; }
		public Angle Fix { get; set; }
		public Angle Fiy { get; set; }
		public Angle Fiz { get; set; }

		/// <summary>
		/// Leaves every component at its default value.
		/// </summary>
		public DisplacementMagnitude0D()
		{
		}

		public DisplacementMagnitude0D(Length ux, Length uy, Length uz, Length uTotal, Angle fix, Angle fiy, Angle fiz)
		{
			Ux = ux;
			Uy = uy;
			Uz = uz;
			UTotal = uTotal;
			Fix = fix;
			Fiy = fiy;
			Fiz = fiz;
		}

		public bool Equals(DisplacementMagnitude0D other)
		{
			// The typed call keeps the reference shortcut, while Equals(object) performs that
			// check itself and passes false.
			return Equals(other, refCheck: true);
		}

		public override bool Equals(object obj)
		{
			if (EquatableHelp.CheckObjectReference(this, obj))
			{
				return true;
			}

			DisplacementMagnitude0D other = obj as DisplacementMagnitude0D;
			return other != null && Equals(other, refCheck: false);
		}

		/// <summary>
		/// After the base check, each quantity must match within an absolute tolerance of 1E-05 in
		/// this instance's unit. For example, Ux of 0.010000 m against 0.010004 m differs by 4E-06
		/// and counts as equal.
		/// </summary>
		private bool Equals(DisplacementMagnitude0D other, bool refCheck)
		{
			if (refCheck && EquatableHelp.CheckObjectReference(this, other))
			{
				return true;
			}

			if (base.Equals(other) &&
				Ux.Equals(other.Ux, 1E-05, ComparisonType.Absolute) &&
				Uy.Equals(other.Uy, 1E-05, ComparisonType.Absolute) &&
				Uz.Equals(other.Uz, 1E-05, ComparisonType.Absolute) &&
				Fix.Equals(other.Fix, 1E-05, ComparisonType.Absolute) &&
				Fiy.Equals(other.Fiy, 1E-05, ComparisonType.Absolute) &&
				Fiz.Equals(other.Fiz, 1E-05, ComparisonType.Absolute) &&
				UTotal.Equals(other.UTotal, 1E-05, ComparisonType.Absolute))
			{
				return true;
			}

			return false;
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Hashing ignores the components, so values that are equal within the tolerance
				// always get the same hash.
				int hashCode = base.GetHashCode();

				return hashCode;
			}
		}
	}
}
