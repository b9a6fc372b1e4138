/*
 * Configures AdvanceDesignStructuralSurfaceMember objects by declaring only their dependencies on
 * coordinates and structural materials; no section or property mappings are set.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class AdvanceDesignStructuralSurfaceMemberConfiguration :
        AdvanceDesignObjectConfiguration<AdvanceDesignStructuralSurfaceMember>
    {
        public AdvanceDesignStructuralSurfaceMemberConfiguration()
        {
            this.DependsOn(typeof(AdvanceDesignCoordinate), typeof(AdvanceDesignStructuralMaterial));
        }
    }
}
