/*
 * Shared base for the 1D magnitudes: it stores the magnitude type that each subclass fixes through
 * its constructor and adds that type to equality on top of MagnitudeBase.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using ModelExchanger.Shared.Models.Infrastructure;
using ModelExchanger.Shared.Models.Results;

namespace ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes
{
	/// <summary>
	/// Base class for 1d vectors
	/// </summary>
	[Obsolete]
	public abstract class Magnitude1DBase : MagnitudeBase, IMagnitude1D, IEquatable<Magnitude1DBase>
	{
		/// <inheritdoc />
		protected Magnitude1DBase(Magnitude1DType magnitude1DType)
		{
			Magnitude1DType = magnitude1DType;
		}

		/// <inheritdoc />
		public Magnitude1DType Magnitude1DType { get; private set; }

		/// <inheritdoc />
		public bool Equals(Magnitude1DBase other)
		{
		    return Equals(other, checkReference: true);
		}

		private bool Equals(Magnitude1DBase? other, bool checkReference)
		{
			if ((checkReference && EquatableHelp.CheckObjectReference(this, other)))
				return true;

		    // Two magnitudes match only if MagnitudeBase considers them equal and their types
		    // agree, compared through static object.Equals.
		    return base.Equals(other) && Equals(Magnitude1DType, other.Magnitude1DType);
		}

		/// <summary>
		/// Explicit implementation, reachable only through an IMagnitude reference; it forwards
		/// reads and writes to the inherited Extreme.
		/// </summary>
		string ModelExchanger.Shared.Models.Results.IMagnitude.Extreme
		{
			get => base.Extreme;
			set => base.Extreme = value;
		}
	}
}
