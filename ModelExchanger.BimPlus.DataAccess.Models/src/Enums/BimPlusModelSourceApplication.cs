/*
 * Names source applications; implicit values run 0 to 10, and Other is pinned at 11.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Enums
{
    public enum BimPlusModelSourceApplication
    {
        Undefined,
        Automatic,
        Allplan,
        ArchiCAD,
        Vectorworks,
        Revit,
        DDSCad,
        SCIAEngineer,
        SDS2,
        Risa3D,
        Sketchup,
        Other = 11,
    }
}
