/*
 * Describes an internal-force result for the sections of a 1D member. The public constructor runs
 * the protected one first, so the InternalForces type and display name are in place before the
 * member, load and local-axis values are assigned.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.OneD
{
	[Obsolete]
	public sealed class InternalForces1D : Result1DBase
	{
		protected InternalForces1D()
			: base(Result1DTypes.InternalForces)
		{
			Name = "Internal section forces in 1D  member";
		}

		public InternalForces1D(string memberName, string loadTypeName, LoadGroup loadGroup, CoordinateSystem coordinateSystem, Angle lcsRotation, CurveLCSType lcsType, Length lcsX, Length lcsY, Length lcsZ, IReadOnlyList<Section> sections)
			: this()
		{
			// Both name setters in ResultBase reject null or whitespace.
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
		}
	}
}
