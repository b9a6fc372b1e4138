/*
 * Builds DisplacementInNodes0D objects with a fixed characteristic load group and local coordinate
 * system. The member name, load type name and displacement magnitude can be replaced through
 * chained setters, and a missing member name falls back to the builder's Name.
 */
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;
using ModelExchanger.AnalysisDataModel.Results.ZeroD.Magnitudes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.ZeroD
{
    /// <summary>
    /// <see cref="DisplacementInNodes0D"/> builder implementation
    /// </summary>
    public sealed class DisplacementInNodes0DBuilder :
        BuilderBase<DisplacementInNodes0D, DisplacementInNodes0DBuilder>
    {
        /// <summary>
        /// Created per builder instance, so builders do not share a default magnitude object.
        /// </summary>
        private DisplacementMagnitude0D displacementMagnitude = BuilderBase<DisplacementMagnitude0D, Magnitudes.DisplacementMagnitude0DBuilder>.Create();

        private string memberName;
        private string loadTypeName = "Snow Load";

        protected override string NamePrefix => "N";

        protected override DisplacementInNodes0D CreateModel()
        {
            // The fallback is stored in the field, so repeated builds keep the first name even if
            // Name later differs.
            memberName = memberName ?? Name;

            DisplacementInNodes0D result = new DisplacementInNodes0D(
                memberName,
                loadTypeName,
                LoadGroup.Characteristic,
                CoordinateSystem.Local,
                displacementMagnitude);

            return result;
        }

        /// <summary>
        /// Sets the magnitude
        /// </summary>
        public DisplacementInNodes0DBuilder WithMagnitude(DisplacementMagnitude0D magnitude)
        {
            // Stores the reference as given; a null is passed on to the DisplacementInNodes0D
            // constructor unchanged.
            displacementMagnitude = magnitude;
            return this;
        }

        /// <summary>
        /// Sets the member name
        /// </summary>
        public DisplacementInNodes0DBuilder WithMemberName(string memberName)
        {
            this.memberName = memberName;
            return this;
        }

        /// <summary>
        /// Sets the load type name
        /// </summary>
        public DisplacementInNodes0DBuilder WithLoadTypeName(string loadTypeName)
        {
            this.loadTypeName = loadTypeName;
            return this;
        }
    }
}
