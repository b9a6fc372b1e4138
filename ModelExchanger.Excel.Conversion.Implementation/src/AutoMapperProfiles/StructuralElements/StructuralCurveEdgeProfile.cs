/*
 * Maps structural curve edges to Excel rows and back. Going to Excel, the Nodes and Segments
 * columns are both built from the edge's segment list, and Segments goes through a resolver.
 * Coming back, CurvesResolver rebuilds the segments, and AddDestinationItemToDictionary applies to
 * that reverse map only.
 */
using System.Collections.Generic;

using AutoMapper;

using GarveNor.Extensions;

using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;

using SAF.DataAccess.Models.StructuralElements;
using SAF.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    /// <summary>
    /// The <see cref="Profile"/> for the mapping between <see cref="ExcelStructuralCurveEdge"/> and <see cref="StructuralCurveEdge"/>
    /// </summary>
    /// <seealso cref="Profile" />
    public sealed class StructuralCurveEdgeProfile
        : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralCurveEdgeProfile"/> class.
        /// </summary>
        public StructuralCurveEdgeProfile()
        {
            this.CreateMap<StructuralCurveEdge, ExcelStructuralCurveEdge>()
                .ForMember(
                    dest => dest.Nodes,
                    opt =>
                    {
                        // Nodes reads the same segment list as Segments, leaving AutoMapper to
                        // convert it to the Nodes member type.
                        opt.MapFrom(src => src.Segments);
                    })
                .ForMember(
                    dest => dest.Segments,
                    opt =>
                    {
                        // The explicit source member type means the resolver receives only the
                        // segment list rather than the whole edge.
                        opt.MapFrom<ExcelCurveShapesResolver<StructuralPointConnection>, IReadOnlyList<Curve<StructuralPointConnection>>>(
                            src => src.Segments);
                    })
                .ReverseMap()
                .ForMember(
                    dest => dest.Segments,
                    dest =>
                    {
                        // Without a source member expression, CurvesResolver receives the whole
                        // Excel row to rebuild the segments.
                        dest.MapFrom<CurvesResolver<StructuralPointConnection>>();
                    })
                .AddDestinationItemToDictionary();
        }
    }
}
