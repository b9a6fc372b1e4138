/*
 * Finds the position of a polyhedron colour within a palette array.
 */
using System.Linq;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public class ColorIndexService : IColorIndexService
    {
        public int GetIndex(uint polyederColor, uint[] colors)
        {
            Guard.HasAtLeastNElements(colors, 1, nameof(colors));
            // Single throws when the colour is missing or appears more than once. For example,
            // colour 9 in palette {5, 9} gives 1.
            return colors
                .Select((color, index) => (color, index))
                .Where(colorIndex => colorIndex.color == polyederColor)
                .Select(colorIndex => colorIndex.index)
                .Single();
        }
    }
}
