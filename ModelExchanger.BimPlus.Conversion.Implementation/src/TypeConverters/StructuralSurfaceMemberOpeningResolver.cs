/*
 * Converts an analysis-model surface member opening into its BimPlus counterpart. Each edge curve
 * is mapped through the mapper, and node and shape lists are built from the edges with ';' as
 * separator. When the opening belongs to a 2D member, it is linked to the already converted
 * constant or varying BimPlus member, fetched from the context by name, and added as that member's
 * child. The new opening is then added to the context dictionary.
 */
using System.Linq;
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public sealed class StructuralSurfaceMemberOpeningResolver : ITypeConverter<StructuralSurfaceMemberOpening,
        BimPlusStructuralSurfaceMemberOpening>
    {
        public BimPlusStructuralSurfaceMemberOpening Convert(StructuralSurfaceMemberOpening source,
            BimPlusStructuralSurfaceMemberOpening destination, ResolutionContext context)
        {
            // Area is stored as a plain number in square meters, and TopologyName is the source
            // type's name.
            var bimPlusOpening = new BimPlusStructuralSurfaceMemberOpening
            {
                Name = source.Name,
                Edges = source.Edges.Select(e => context.Mapper.Map<BimPlusCurve<BimPlusStructuralPointConnection>>(e))
                    .ToArray(),
                Nodes = source.Edges.GetNodesListFromCurves(';'),
                Shapes = source.Edges.GetShapesListFromCurves(';'),
                Area = source.Area.SquareMeters,
                Id = source.Id,
                TopologyName = nameof(StructuralSurfaceMemberOpening),
                ParentId = source.ParentId
            };

            // An opening without a parent 2D member gets no member reference but is still added to
            // the dictionary below.
            if (source.Member2D != null)
            {
                // This is the same thickness test the surface member converter uses. That test
                // decides whether the parent became a constant or a varying BimPlus member, so the
                // lookup here must ask for the matching type.
                if (source.Member2D.Thickness.IsConstantThickness())
                {
                    // The parent must already be in the context under the same name; the opening
                    // copies its name and becomes one of its children.
                    bimPlusOpening.Member2D = context.GetReferenceObject<BimPlusStructuralSurfaceMember>(source.Member2D.Name);
                    bimPlusOpening.Member2DName = bimPlusOpening.Member2D.Name;
                    bimPlusOpening.Member2D.AddChild(bimPlusOpening);
                }
                else
                {
                    bimPlusOpening.Member2DVarying = context.GetReferenceObject<BimPlusStructuralSurfaceMemberVarying>(source.Member2D.Name);
                    bimPlusOpening.Member2DVaryingName = bimPlusOpening.Member2DVarying.Name;
                    bimPlusOpening.Member2DVarying.AddChild(bimPlusOpening);
                }
            }

            context.AddItemToDictionary(bimPlusOpening);

            return bimPlusOpening;
        }
    }
}
