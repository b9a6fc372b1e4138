/*
 * Binds AdvanceDesignHaunch to the STRUCTURE.LINEAR_ELEMENT.HAUNCH section and maps no properties,
 * so only the section name is configured.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes.StructuralCurveMember;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.Subtypes.StructuralCurveMember
{
    public sealed class AdvanceDesignHaunchConfiguration :
        AdvanceDesignObjectCommonConfiguration<AdvanceDesignHaunch>
    {
        public AdvanceDesignHaunchConfiguration()
        {
            this.HasSection("STRUCTURE.LINEAR_ELEMENT.HAUNCH");
        }
    }
}
