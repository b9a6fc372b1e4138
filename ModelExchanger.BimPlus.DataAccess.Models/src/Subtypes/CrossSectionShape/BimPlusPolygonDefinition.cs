/*
 * Cross-section polygon: a material name and its outline points.
 */
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape
{
    public sealed class BimPlusPolygonDefinition
    {
        public string Material { get; set; }
        public IReadOnlyList<BimPlusPoint2D> Points { get; set; }
    }
}
