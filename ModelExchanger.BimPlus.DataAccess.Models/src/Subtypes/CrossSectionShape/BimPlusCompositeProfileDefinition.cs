/*
 * Named cross-section shape built from material polygons.
 */
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape
{
    public sealed class BimPlusCompositeProfileDefinition
    {
        public string Name { get; set; }
        public IReadOnlyList<BimPlusPolygonDefinition> PolygonDefinitions { get; set; }
    }
}
