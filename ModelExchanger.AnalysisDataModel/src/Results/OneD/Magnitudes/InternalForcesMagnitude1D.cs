/*
 * Holds the internal forces of a 1D member at one point: an axial force, two shear forces and
 * three moments, with its type fixed to InternalForces by the base constructor. Equality first
 * defers to Magnitude1DBase, then tests the six values in turn with an absolute tolerance of 1e-05
 * each, and the first mismatch falls through to false.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes
{
	/// <summary>
	/// Internal forces result
	/// </summary>
	[Obsolete]
	public sealed class InternalForcesMagnitude1D : Magnitude1DBase, IEquatable<InternalForcesMagnitude1D>
	{
		/// <inheritdoc />
		public InternalForcesMagnitude1D() : base(Magnitude1DType.InternalForces)
		{
		}

		/// <inheritdoc />
		public InternalForcesMagnitude1D(
			Force n, Force vy, Force vz,
			Torque mx, Torque my, Torque mz) : this()
		{
			N = n;
			Vy = vy;
			Vz = vz;
			Mx = mx;
			My = my;
			Mz = mz;
		}
		/// <inheritdoc />
		public Force N { get; set; }

		/// <inheritdoc />
		public Force Vy { get; set; }

		/// <inheritdoc />
		public Force Vz { get; set; }

		/// <inheritdoc />
		public Torque Mx { get; set; }

		/// <inheritdoc />
		public Torque My { get; set; }

		/// <inheritdoc />
		public Torque Mz { get; set; }

		/// <inheritdoc />
		public bool Equals(InternalForcesMagnitude1D other)
		{
			// checkReference is true here; the object overload passes false because it has already
			// run the reference check itself.
			return Equals(other, checkReference: true);
		}

		/// <inheritdoc />
		public override bool Equals(object obj) => EquatableHelp.CheckObjectReference(this, obj) || (
													   obj is InternalForcesMagnitude1D other && Equals(other, checkReference: false));

		private bool Equals(InternalForcesMagnitude1D? other, bool checkReference)
		{
			if ((checkReference && EquatableHelp.CheckObjectReference(this, other)))
				return true;

			// base.Equals binds to Magnitude1DBase.Equals(Magnitude1DBase), which also compares
			// the magnitude type.
			if (base.Equals(other)) {
				if (N.Equals(other.N, 1e-05, ComparisonType.Absolute)) {
					if (Vy.Equals(other.Vy, 1e-05, ComparisonType.Absolute)) {
						if (Vz.Equals(other.Vz, 1e-05, ComparisonType.Absolute)) {
							if (Mx.Equals(other.Mx, 1e-05, ComparisonType.Absolute)) {
								if (My.Equals(other.My, 1e-05, ComparisonType.Absolute)) {
									return Mz.Equals(other.Mz, 1e-05, ComparisonType.Absolute);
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
			// The hash is the base's alone, leaving the six force values out of it.
			return base.GetHashCode();
		}
	}
}
