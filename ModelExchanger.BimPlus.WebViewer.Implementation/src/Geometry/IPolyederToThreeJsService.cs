/*
 * Contract for transforming one object with its polyeder into per-object geometry data.
 */
using ModelExchanger.BimPlus.WebViewer.Models.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public interface IPolyederToThreeJsService
    {
        GeometryDataPerObject Transform(BimPlusObjectWithPolyeder bimPlusObjectWithPolyeder, uint[] colors);
    }
}
