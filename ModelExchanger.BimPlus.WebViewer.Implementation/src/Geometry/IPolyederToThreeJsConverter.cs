/*
 * Contract for converting a polyeder and a color array into GeometryThreeJs.
 */
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.WebViewer.Models.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public interface IPolyederToThreeJsConverter
    {
        GeometryThreeJs Convert(Polyeder polyeder, uint[] colors);
    }
}
