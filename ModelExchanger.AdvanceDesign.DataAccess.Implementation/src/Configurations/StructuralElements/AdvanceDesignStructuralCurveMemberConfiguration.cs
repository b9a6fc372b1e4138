/*
 * Configures AdvanceDesignStructuralCurveMember objects by declaring only their dependencies on
 * coordinates and structural cross-sections; no section or property mappings are set.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class AdvanceDesignStructuralCurveMemberConfiguration :
        AdvanceDesignObjectConfiguration<AdvanceDesignStructuralCurveMember>
    {
        public AdvanceDesignStructuralCurveMemberConfiguration()
        {
            this.DependsOn(typeof(AdvanceDesignCoordinate), typeof(AdvanceDesignStructuralCrossSection));
        }
    }
}
