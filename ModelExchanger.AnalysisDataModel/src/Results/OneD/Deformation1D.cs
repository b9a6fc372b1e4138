/*
 * Describes a deformation result for the sections of a 1D member. The public constructor first
 * chains to the protected one, which fixes the result type to Deformation and sets the display
 * name, then copies in the member, load and local-axis data.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using System;
using System.Collections.Generic;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Results.OneD
{
	[Obsolete]
    public sealed class Deformation1D : Result1DBase
	{
		protected Deformation1D() 
			: base(Result1DTypes.Deformation)
		{
			Name = "Deformation in section of 1D member";
		}

		public Deformation1D(string memberName, string loadTypeName, LoadGroup loadGroup, CoordinateSystem coordinateSystem, Angle lcsRotation, CurveLCSType lcsType, Length lcsX, Length lcsY, Length lcsZ, IReadOnlyList<Section> sections)
			: this()
		{
			// The ResultBase setter checks this value against null or whitespace.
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
