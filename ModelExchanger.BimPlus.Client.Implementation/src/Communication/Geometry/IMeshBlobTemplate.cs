/*
 * Contract for a mesh payload: a string Picture plus an optional Compress byte.
 */
namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    public interface IMeshBlobTemplate
    {
        string Picture { get; set; }
        byte? Compress { get; set; }
    }
}
