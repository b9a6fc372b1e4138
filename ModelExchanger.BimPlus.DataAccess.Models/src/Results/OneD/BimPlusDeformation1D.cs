/*
 * 1D deformation result. The parameterless constructor sets a fixed Name. The full constructor
 * chains to it through this() and then fills the member, load type, group, coordinate system,
 * local axis settings and sections.
 */
using System.Collections.Generic;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD
{
    public sealed class BimPlusDeformation1D : BimPlusResult1DBase
    {
        public BimPlusDeformation1D()
        {
            this.Name = "Deformation in section of 1D member";
        }

        public BimPlusDeformation1D(
			string memberName,
            string loadTypeName,
            LoadGroup loadGroup,
            CoordinateSystem coordinateSystem,
            double lcsRotation,
            CurveLCSType lcsType,
            double lcsX,
            double lcsY,
            double lcsZ,
            IReadOnlyCollection<BimPlusSection> sections) : this()
        {
			// MemberName, LoadTypeName and Sections go through Guard calls in the base setters, so
			// their checks run here during construction.
			this.MemberName = memberName;
            this.LoadTypeName = loadTypeName;
            this.LoadGroup = loadGroup;
            this.CoordinateSystem = coordinateSystem;
            this.LCSRotation = lcsRotation;
            this.LCSType = lcsType;
            this.LcsX = lcsX;
            this.LcsY = lcsY;
            this.LcsZ = lcsZ;
            this.Sections = sections;
        }
    }
}
