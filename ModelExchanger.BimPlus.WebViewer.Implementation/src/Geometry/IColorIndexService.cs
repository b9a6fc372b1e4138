/*
 * Contract taking a polyeder color and a color array and returning an int index.
 */
namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public interface IColorIndexService
    {
        int GetIndex(uint polyederColor, uint[] colors);
    }
}
