/*
 * Links one SolidTemplate to a list of SolidTransformation entries, each carrying an id, a type
 * and a matrix for one solid.
 */
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models.GeometryTemplate
{
    public sealed class SolidTemplateAndTransformations
    {
        public SolidTemplateAndTransformations(SolidTemplate template, IReadOnlyList<SolidTransformation> solids)
        {
            Template = template;
            Solids = solids;
        }

        public SolidTemplate Template { get; }
        public IReadOnlyList<SolidTransformation> Solids { get; }
    }
}
