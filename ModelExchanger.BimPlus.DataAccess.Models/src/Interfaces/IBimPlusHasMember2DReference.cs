/*
 * Lets an object refer to a 2D surface member, plain or varying, holding each as an object and as
 * a separate name string.
 */
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.DataAccess.Models.Interfaces
{
    public interface IBimPlusHasMember2DReference
    {
        BimPlusStructuralSurfaceMember Member2D { get; set; }
        string Member2DName { get; set; }

        BimPlusStructuralSurfaceMemberVarying Member2DVarying { get; set; }
        string Member2DVaryingName { get; set; }
    }
}
