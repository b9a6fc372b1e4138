/*
 * Describes a nodal displacement result that holds one displacement magnitude. The public
 * constructor chains to the protected one, which fixes the result type and name. It then sets the
 * names, load data and coordinate system, and the magnitude last.
 */
using GarveNor.CodeContracts;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes;
using System;

namespace ModelExchanger.AnalysisDataModel.Results.ZeroD
{
	[Obsolete]
	public sealed class DisplacementInNodes0D : Result0DBase
	{
		private DisplacementMagnitude0D magnitude;

		public DisplacementMagnitude0D Magnitude
		{
			get { return magnitude; }
			// The guard rejects a null magnitude.
			set { magnitude = Guard.IsNotNull(value, nameof(value)); }
		}

		protected DisplacementInNodes0D() 
			: base(Result0DTypes.DisplacementInNodes)
		{
			Name = "Displacement of nodes";
		}

		public DisplacementInNodes0D(string memberName, string loadTypeName, LoadGroup loadGroup, CoordinateSystem coordinateSystem, DisplacementMagnitude0D magnitude) 
			: this()
		{
			MemberName = memberName;
			LoadTypeName = loadTypeName;
			LoadGroup = loadGroup;
			CoordinateSystem = coordinateSystem;
			Magnitude = magnitude;
		}
	}
}
