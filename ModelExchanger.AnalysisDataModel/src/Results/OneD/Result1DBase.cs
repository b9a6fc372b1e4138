/*
 * Common base for 1D results: it holds a local coordinate system description, a list of sections
 * along the member and a result type fixed by the subclass constructor. Equality compares the
 * ResultBase state, the rotation and the LCS coordinates within 1e-05, the LCS type exactly, the
 * sections element by element in order, and finally the result type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.Shared.Models.Infrastructure;
using ModelExchanger.Shared.Models.Results;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.OneD
{
	/// <summary>
	/// Base class for 1D results
	/// </summary>
	[Obsolete]
	public abstract class Result1DBase : ResultBase, IEquatable<Result1DBase>
	{
		/// <summary>
		/// Starts as an empty list, so Sections is non-null on a new instance and SequenceEqual in
		/// Equals has a list to walk.
		/// </summary>
		private IReadOnlyList<Section> _sections = new List<Section>();
		/// <inheritdoc />
		protected Result1DBase(Result1DTypes resultType)
		{
		    ResultType = resultType;
		}
		/// <inheritdoc />
		public Angle LCSRotation { get; set; }

		/// <inheritdoc />
		public CurveLCSType LCSType { get; set; }

		/// <inheritdoc />
		public Length LcsX { get; set; }

		/// <inheritdoc />
		public Length LcsY { get; set; }

		/// <inheritdoc />
		public Length LcsZ { get; set; }

		/// <inheritdoc />
		public IReadOnlyList<Section> Sections
		{
			get => _sections;
			set => _sections = Guard.IsNotNull(value, nameof(value));
		}

		/// <inheritdoc />
		public Result1DTypes ResultType { get; private set; }

		/// <inheritdoc />
		public bool Equals(Result1DBase other)
		{
			return Equals(other, checkReference: true);
		}

		/// <inheritdoc />
		public override bool Equals(object obj) => EquatableHelp.CheckObjectReference(this, obj) || (obj is Result1DBase other && Equals(other, checkReference: false));

		private bool Equals(Result1DBase? other, bool checkReference)
		{
			if ((checkReference && EquatableHelp.CheckObjectReference(this, other)))
				return true;

			if (base.Equals(other)) {
				if (LCSRotation.Equals(other.LCSRotation, 1e-05, ComparisonType.Absolute)) {
					if (LcsX.Equals(other.LcsX, 1e-05, ComparisonType.Absolute)) {
						if (LcsY.Equals(other.LcsY, 1e-05, ComparisonType.Absolute)) {
							if (LcsZ.Equals(other.LcsZ, 1e-05, ComparisonType.Absolute)) {
								// SequenceEqual calls Section.Equals pairwise, so lists of
								// different lengths, or the same sections in another order, are
								// unequal; each Section matches on X within 1e-05 and on its
								// magnitude.
								if (LCSType.Equals(other.LCSType) && Sections.SequenceEqual(other.Sections)) {
									return Equals(ResultType, other.ResultType);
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
			return base.GetHashCode();
		}
	}
}
