/*
 * Holds the deformation of a 1D member at one point as three displacements, a total displacement
 * and three rotations, with the Deformation magnitude type set by the base constructor. Equality
 * runs in two layers: the shared Magnitude1DBase checks first, then each component compared with
 * an absolute tolerance of 1e-05, so values closer than that count as equal.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes
{
	/// <summary>
	/// Deformation magnitude
	/// </summary>
	[Obsolete]
	public sealed class DeformationMagnitude1D : Magnitude1DBase, IEquatable<DeformationMagnitude1D>
	{
		/// <inheritdoc />
		public DeformationMagnitude1D() : base(Magnitude1DType.Deformation)
		{
		}

		/// <inheritdoc />
		public DeformationMagnitude1D(
			Length ux, Length uy, Length uz, 
			Length uTotal, 
			Angle fix, Angle fiy, Angle fiz) : this()
		{
			Ux = ux;
			Uy = uy;
			Uz = uz;
			UTotal = uTotal;
			Fix = fix;
			Fiy = fiy;
			Fiz = fiz;
		}
		/// <inheritdoc />
		public Length Ux { get; set; }

		/// <inheritdoc />
		public Length Uy { get; set; }

		/// <inheritdoc />
		public Length Uz { get; set; }

		/// <summary>
		/// The UTotal
		/// </summary>
		public Length UTotal { get; set; }

		/// <inheritdoc />
		public Angle Fix { get; set; }

		/// <inheritdoc />
		public Angle Fiy { get; set; }

		/// <inheritdoc />
		public Angle Fiz { get; set; }
		
		/// <inheritdoc />
		public bool Equals(DeformationMagnitude1D other)
		{
			// Passes checkReference true because no reference check has run yet on this path.
			return Equals(other, checkReference: true);
		}

		/// <inheritdoc />
		public override bool Equals(object obj) => EquatableHelp.CheckObjectReference(this, obj) || (
													   obj is DeformationMagnitude1D other && Equals(other, checkReference: false));

		private bool Equals(DeformationMagnitude1D? other, bool checkReference)
		{
			if ((checkReference && EquatableHelp.CheckObjectReference(this, other)))
				return true;

			if (base.Equals(other)) {
				// UnitsNet converts other into this value's unit before the tolerance test, so
				// 0.100000 m and 0.100004 m match, but 0.10002 m does not.
				if (Ux.Equals(other.Ux, 1e-05, ComparisonType.Absolute)) {
					if (Uy.Equals(other.Uy, 1e-05, ComparisonType.Absolute)) {
						if (Uz.Equals(other.Uz, 1e-05, ComparisonType.Absolute)) {
							if (Fix.Equals(other.Fix, 1e-05, ComparisonType.Absolute)) {
								if (Fiy.Equals(other.Fiy, 1e-05, ComparisonType.Absolute)) {
									return Fiz.Equals(other.Fiz, 1e-05, ComparisonType.Absolute);
								}
							}
						}
					}
				}
			}

			return false;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// Only the base contributes to the hash, so the tolerance-compared components play no
			// part in it.
			return base.GetHashCode();
		}
	}
}
