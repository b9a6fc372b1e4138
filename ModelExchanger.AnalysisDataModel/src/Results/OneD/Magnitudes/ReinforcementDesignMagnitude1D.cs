/*
 * Holds the reinforcement design results of a 1D member at one point as seventeen areas, with its
 * type fixed to ReinforcementDesign by the base constructor. Equality checks null, then reference
 * identity, then the Magnitude1DBase checks, then every area against the other's with an absolute
 * tolerance of 1e-05, in alphabetical order of name. Any single area outside the tolerance makes
 * the whole comparison false.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes
{
	/// <summary>
	/// Reinforcement design result
	/// </summary>
	[Obsolete]
	public sealed class ReinforcementDesignMagnitude1D : Magnitude1DBase, IEquatable<ReinforcementDesignMagnitude1D>
	{
		/// <inheritdoc />
		public ReinforcementDesignMagnitude1D() : base(Magnitude1DType.ReinforcementDesign)
		{
		}

		/// <inheritdoc />
		public ReinforcementDesignMagnitude1D(
			Area aszReqPlus, Area aszReqBarPlus, Area aszReqBarMinus, 
			Area asyReqPlus, Area asyReqBarPlus, Area asyReqMinus, Area asyReqBarMinus, 
			Area aszReq, Area aszReqBar, Area asyReq, Area asyReqBar, Area asReq, Area asReqBar, 
			Area reinfReq, Area aswmReq, Area aswmProv, Area shearReinf) : this()
		{
			// Arguments are positional and follow the constructor's order, which differs from the
			// alphabetical property order; the first argument lands in AszReqPlus, not AsReq, so
			// swapping two Area arguments compiles but stores the wrong values.
			AszReqPlus = aszReqPlus;
			AszReqBarPlus = aszReqBarPlus;
			AszReqBarMinus = aszReqBarMinus;
			AsyReqPlus = asyReqPlus;
			AsyReqBarPlus = asyReqBarPlus;
			AsyReqMinus = asyReqMinus;
			AsyReqBarMinus = asyReqBarMinus;
			AszReq = aszReq;
			AszReqBar = aszReqBar;
			AsyReq = asyReq;
			AsyReqBar = asyReqBar;
			AsReq = asReq;
			AsReqBar = asReqBar;
			ReinfReq = reinfReq;
			AswmReq = aswmReq;
			AswmProv = aswmProv;
			ShearReinf = shearReinf;
		}
		/// <inheritdoc />
		public UnitsNet.Area AsReq { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AsReqBar { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AswmProv { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AswmReq { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AsyReq { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AsyReqBar { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AsyReqBarMinus { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AsyReqBarPlus { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AsyReqMinus { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AsyReqPlus { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AszReq { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AszReqBar { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AszReqBarMinus { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AszReqBarPlus { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area AszReqPlus { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area ReinfReq { get; set; }

		/// <inheritdoc />
		public UnitsNet.Area ShearReinf { get; set; }

		/// <inheritdoc />
		public bool Equals(ReinforcementDesignMagnitude1D other)
		{
			// Routes through the private overload with checkReference true; the object overload
			// passes false since it has already tested the reference.
			return Equals(other, checkReference: true);
		}

		/// <inheritdoc />
		public override bool Equals(object obj) => EquatableHelp.CheckObjectReference(this, obj) || (
													   obj is ReinforcementDesignMagnitude1D other &&
													   Equals(other, checkReference: false));

		private bool Equals(ReinforcementDesignMagnitude1D? other, bool checkReference)
		{
			// A null other returns false here, before any member of it is read.
			if (other is null)
				return false;

			// With checkReference true, a matching reference returns true before the base and area
			// checks run.
			if ((checkReference && EquatableHelp.CheckObjectReference(this, other)))
				return true;

			// The Magnitude1DBase checks, including the magnitude type, run before any area is
			// compared.
			if (!base.Equals(other))
				return false;

			// Each test compares in this value's unit with absolute tolerance 1e-05: with AsReq at
			// 0.00050 and other.AsReq at 0.000505, the gap of 0.000005 passes, while 0.00052 gives
			// a gap of 0.00002 and returns false.
			if (AsReq.Equals(other.AsReq, 1e-05, ComparisonType.Absolute)) {
				if (AsReqBar.Equals(other.AsReqBar, 1e-05, ComparisonType.Absolute)) {
					if (AswmProv.Equals(other.AswmProv, 1e-05, ComparisonType.Absolute)) {
						if (AswmReq.Equals(other.AswmReq, 1e-05, ComparisonType.Absolute)) {
							if (AsyReq.Equals(other.AsyReq, 1e-05, ComparisonType.Absolute)) {
								if (AsyReqBar.Equals(other.AsyReqBar, 1e-05, ComparisonType.Absolute)) {
									if (AsyReqBarMinus.Equals(other.AsyReqBarMinus, 1e-05,
											ComparisonType.Absolute)) {
										if (AsyReqBarPlus.Equals(other.AsyReqBarPlus, 1e-05,
												ComparisonType.Absolute)) {
											if (AsyReqMinus.Equals(other.AsyReqMinus, 1e-05,
													ComparisonType.Absolute)) {
												if (AsyReqPlus.Equals(other.AsyReqPlus, 1e-05,
														ComparisonType.Absolute)) {
													if (AszReq.Equals(other.AszReq, 1e-05,
															ComparisonType.Absolute)) {
														if (AszReqBar.Equals(other.AszReqBar, 1e-05,
																ComparisonType.Absolute)) {
															if (AszReqBarMinus.Equals(other.AszReqBarMinus,
																    1e-05,
																    ComparisonType.Absolute)) {
																if (AszReqBarPlus.Equals(other.AszReqBarPlus,
																	    1e-05,
																	    ComparisonType.Absolute)) {
																	if (AszReqPlus.Equals(other.AszReqPlus,
																		    1e-05,
																		    ComparisonType.Absolute)) {
																		if (ReinfReq.Equals(other.ReinfReq,
																			    1e-05,
																			    ComparisonType.Absolute)) {
																			// Reached only when all sixteen previous areas
																			// matched, so ShearReinf decides the result.
																			return ShearReinf.Equals(other.ShearReinf,
																				1e-05,
																				ComparisonType.Absolute);
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Any failed area test above falls through to here.
			return false;
		}

		/// <inheritdoc />
		public override int GetHashCode()
		{
			// The hash is the base's alone; none of the seventeen areas feed it.
			return base.GetHashCode();
		}
	}
}
