/*
 * Node displacement result that holds one 0D displacement magnitude. The parameterless constructor
 * sets a fixed Name. The full constructor chains to it and then fills the member, load type,
 * group, coordinate system and magnitude.
 */
using GarveNor.CodeContracts;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD.Magnitudes;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD
{
    public sealed class BimPlusDisplacementInNodes0D : BimPlusResult0DBase
    {
        /// <summary>
        /// Stays null after the parameterless constructor. Only the full constructor or the setter
        /// fills it.
        /// </summary>
        private BimPlusDisplacementMagnitude0D magnitude;

        public BimPlusDisplacementMagnitude0D Magnitude
        {
            get => this.magnitude;
            set => this.magnitude = Guard.IsNotNull(value, nameof(value));
        }

        public BimPlusDisplacementInNodes0D() : base()
        {
            Name = "Displacement of nodes";
        }

        public BimPlusDisplacementInNodes0D(string memberName, string loadTypeName, LoadGroup loadGroup, CoordinateSystem coordinateSystem, BimPlusDisplacementMagnitude0D magnitude) : this()
        {
            this.MemberName = memberName;
            this.LoadTypeName = loadTypeName;
            this.LoadGroup = loadGroup;
            this.CoordinateSystem = coordinateSystem;
            // Assigned last, through the setter's Guard.IsNotNull call, after the base setters
            // have handled the name arguments.
            this.Magnitude = magnitude;
        }
    }
}
