using System;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    /// <summary>
    /// Temperature load on a curve member, or on a rib of that member. Each object is kept as both
    /// a reference and a name.
    /// </summary>
    public sealed class BimPlusStructuralCurveActionThermal : BimPlusObjectAbstract
    {
        public TemperatureVariation Variation { get; set; }

        public CurveForceAction ForceAction { get; set; }

        public double? DeltaT { get; set; } // temperature difference

        public double? TempL { get; set; } // temperature of left side

        public double? TempR { get; set; } // temperature of right side

        public double? TempB { get; set; } // temperature of bottom side

        public double? TempT { get; set; } // temperature of top side

        public BimPlusStructuralCurveMember Member { get; set; }

        public string MemberName { get; set; }

        public BimPlusStructuralCurveMemberRib MemberRib { get; set; }

        public string MemberRibName { get; set; }

        public BimPlusStructuralLoadCase LoadCase { get; set; }

        public string LoadCaseName { get; set; }

        public CoordinateDefinition CoordinateDefinition { get; set; }

        public Origin Origin { get; set; }

        /// <summary>
        /// The relative and absolute start and end positions are nullable, so a load defines only
        /// the pair that matches its CoordinateDefinition.
        /// </summary>
        public double? StartPointRelative { get; set; }

        public double? EndPointRelative { get; set; }

        public double? StartPointAbsolute { get; set; }

        public double? EndPointAbsolute { get; set; }

        /// <summary>
        /// Member by default. Rib only in the case when the rib is just a part of the member.
        /// </summary>
        public Guid? ParentId { get; set; }
    }
}
