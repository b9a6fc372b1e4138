/*
 * Groups solid templates, each with its list of transformations, together with the project offset
 * they share. Both are stored as given without checks.
 */
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models.GeometryTemplate
{
    public sealed class BimPlusGeometryTemplates
    {
        public BimPlusGeometryTemplates(BimPlusProjectOffset projectOffset, IReadOnlyList<SolidTemplateAndTransformations> geometry)
        {
            ProjectOffset = projectOffset;
            Geometry = geometry;
        }

        public BimPlusProjectOffset ProjectOffset { get; }
        public IReadOnlyList<SolidTemplateAndTransformations> Geometry { get; }
    }
}
