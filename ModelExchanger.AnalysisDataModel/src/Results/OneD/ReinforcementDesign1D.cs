/*
 * Describes a reinforcement design result for the sections of a 1D member, with the kind of
 * reinforcement value it carries. The public constructor chains to the protected one for the
 * ReinforcementDesign type and name, then assigns every argument.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.OneD
{
    [Obsolete]
	public sealed class ReinforcementDesign1D : Result1DBase
	{
		/// <summary>
		/// This is the only state beyond the other 1D results, and the public constructor sets it
		/// last.
		/// </summary>
		public ReinforcementValueType ReinforcementType { get; set; }

		protected ReinforcementDesign1D() 
			: base(Result1DTypes.ReinforcementDesign)
		{
			Name = "Reinforcement in 1D member";
		}

		public ReinforcementDesign1D(string memberName, string loadTypeName, LoadGroup loadGroup, CoordinateSystem coordinateSystem, Angle lcsRotation, CurveLCSType lcsType, Length lcsX, Length lcsY, Length lcsZ, IReadOnlyList<Section> sections, ReinforcementValueType reinforcementType)
			: this()
		{
			MemberName = memberName;
			LoadTypeName = loadTypeName;
			LoadGroup = loadGroup;
			CoordinateSystem = coordinateSystem;
			LCSRotation = lcsRotation;
			LCSType = lcsType;
			LcsX = lcsX;
			LcsY = lcsY;
			LcsZ = lcsZ;
			Sections = sections;
			ReinforcementType = reinforcementType;
		}
	}
}
