/*
 * 1D internal forces result. The parameterless constructor sets a fixed Name. The full constructor
 * chains to it through this() and then assigns the member, load type, group, coordinate system,
 * local axis values and sections.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD
{
    public sealed class BimPlusInternalForces1D : BimPlusResult1DBase
    {
        public BimPlusInternalForces1D()
        {
            this.Name = "Internal section forces in 1D  member";
        }

        public BimPlusInternalForces1D(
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
			// Because this() has already run, Name is set before these assignments. The name and
			// sections setters here go through the base classes' Guard calls.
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
