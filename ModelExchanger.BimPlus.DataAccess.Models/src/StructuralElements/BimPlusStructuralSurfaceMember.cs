/*
 * Plain surface member that adds nothing to its shared base.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.StructuralElements
{
    using Base;

    public sealed class BimPlusStructuralSurfaceMember : BimPlusStructuralSurfaceMemberAbstract
    {
    }
}
