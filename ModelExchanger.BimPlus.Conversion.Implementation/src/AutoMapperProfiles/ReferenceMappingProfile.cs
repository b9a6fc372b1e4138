/*
 * Registers AutoMapper conversions between the analysis model and the BimPlus model for curves,
 * coordinates, materials and cross-sections. Point-connection curves and library objects do not
 * carry nested copies: they are linked by the Name of each object, resolved through the mapping
 * context's reference lookups. Coordinate curves, in contrast, map each node by value through the
 * coordinate map.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using System.Linq;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class ReferenceMappingProfile : Profile
    {

        public ReferenceMappingProfile()
        {

            //FIRST register Mapping of StructuralPointConnection

            CreateMap<Curve<StructuralPointConnection>, BimPlusCurve<BimPlusStructuralPointConnection>>().ConvertUsing((x,dest, context) =>
            {
                // Each node, plus the start and end nodes, is swapped for the BimPlus object
                // resolved from the context under the same Name, so a curve holds references
                // rather than new point objects.
                var curveTarget = new BimPlusCurve<BimPlusStructuralPointConnection>()
                {
                    GeometricalShape = x.GeometricalShape,
                    Nodes = x.Nodes.Select(src =>
                    (context.GetReferenceObject<BimPlusStructuralPointConnection>(src.Name))).ToArray(),
                    NodeStart = context.GetReferenceObject<BimPlusStructuralPointConnection>(x.NodeStart.Name),
                    NodeEnd = context.GetReferenceObject<BimPlusStructuralPointConnection>(x.NodeEnd.Name)
                };
                return curveTarget;
            });

            CreateMap<BimPlusCurve<BimPlusStructuralPointConnection>, Curve<StructuralPointConnection>>().ConstructUsing((x, context) =>
            {
                // Only the shape and the resolved node array go to the constructor; NodeStart and
                // NodeEnd are not passed here.
                var targetCurve = new Curve<StructuralPointConnection>(x.GeometricalShape,
                        x.Nodes.Select(src =>
                        context.GetReferenceObject<StructuralPointConnection>(src.Name)).ToArray()
                 );
                return targetCurve;
            });

            CreateMap<Coordinate, BimPlusCoordinate>().ReverseMap();

            // The ConstructUsing after ReverseMap applies to the BimPlus-to-analysis direction,
            // building each Coordinate through the Coordinate map above.
            CreateMap<Curve<Coordinate>, BimPlusCurve<BimPlusCoordinate>>()
              .ReverseMap()
             .ConstructUsing((x, context) =>
             {
                 var curveTarget = new Curve<Coordinate>(x.GeometricalShape, x.Nodes.Select(src =>
                         context.Mapper.Map<Coordinate>(src)).ToArray()
                          );
                 return curveTarget;
             });


#region Structural Analysis Model Library References

            // A material is written as its Name, and on the way back that string is resolved to a
            // StructuralMaterial from the context.
            CreateMap<StructuralMaterial, string>()
              .ConstructUsing(source => source.Name)
              .ReverseMap()
              .ConstructUsing((string source, ResolutionContext context) =>
            context.GetReferenceObject<StructuralMaterial>(source));

            // A name resolves to a cross-section through the derived-reference lookup, and the
            // reverse map writes the cross-section back as its Name.
            CreateMap<string, StructuralCrossSection>()
                .ConstructUsing((string cssName, ResolutionContext ctx) =>
           ctx.GetDerivedReferenceObject<StructuralCrossSection>(cssName)).IgnoreAllUnmapped()
            .ReverseMap()
            .ConstructUsing(css => css.Name);
        }
#endregion
    }
}
