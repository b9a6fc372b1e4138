/*
 * Names a model's source format, with Undefined as the zero default.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Enums
{
    public enum BimPlusModelSourceType
    {
        Undefined,
        Native,
        IFC,
        SketchUp,
    }
}
