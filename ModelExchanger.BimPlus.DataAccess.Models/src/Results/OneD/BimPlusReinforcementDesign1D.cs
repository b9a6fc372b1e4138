/*
 * 1D reinforcement design result. It works like the other 1D results: the parameterless
 * constructor sets the Name and the full constructor chains to it. It adds a ReinforcementType
 * that tells what kind of reinforcement value the sections hold.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.OneD
{
    public sealed class BimPlusReinforcementDesign1D : BimPlusResult1DBase
    {
        /// <summary>
        /// Not set by the parameterless constructor, so it keeps the enum's default until assigned.
        /// </summary>
        public ReinforcementValueType ReinforcementType { get; set; }

        public BimPlusReinforcementDesign1D()
        {
            this.Name = "Reinforcement in 1D member";
        }

        public BimPlusReinforcementDesign1D(
			string memberName,
            string loadTypeName,
            LoadGroup loadGroup,
            CoordinateSystem coordinateSystem,
            double lcsRotation,
            CurveLCSType lcsType,
            double lcsX,
            double lcsY,
            double lcsZ,
            IReadOnlyCollection<BimPlusSection> sections,
            ReinforcementValueType reinforcementType) : this()
        {
			// Same order as the other 1D results, with ReinforcementType assigned last.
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
            this.ReinforcementType = reinforcementType;
        }
    }
}
