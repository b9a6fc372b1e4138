/*
 * Registers AdvanceDesignCoordinate with the base configuration's defaults: no section, properties
 * or dependencies are declared here.
 */
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;

namespace ModelExchanger.AdvanceDesign.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class AdvanceDesignCoordinateConfiguration :
        AdvanceDesignObjectConfiguration<AdvanceDesignCoordinate>
    {
        public AdvanceDesignCoordinateConfiguration()
        {
        }
    }
}
