/*
 * Maps surface member regions to and from Excel, in the same shape as the opening profile. Toward
 * Excel, the node names are extracted from Edges with GetNodesNamesListFromCurves. EdgeShapes
 * comes from ExcelCurveShapesResolver. ReverseMap creates the Excel-to-model map, where
 * CurvesResolver rebuilds Edges. AddDestinationItemToDictionary is applied only to that reverse
 * map.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;
using SAF.DataAccess.Models.StructuralElements;
using SAF.DataAccess.Models.Subtypes;
using static GarveNor.Extensions.AutoMapperExtensions;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements;

/// <summary>Represents an AutoMapper profile for the <see cref="StructuralSurfaceMemberRegion"/> conversion between excel and application.</summary>
public sealed class StructuralSurfaceMemberRegionProfile : AutoMapper.Profile
{
    /// <summary>Initializes a new instance of the <see cref="StructuralSurfaceMemberRegionProfile"/> class.</summary>
    public StructuralSurfaceMemberRegionProfile()
    {
        // Both Excel columns come from the same Edges list. On the return trip, Edges are rebuilt
        // by a resolver rather than read straight from Nodes.
        CreateMap<StructuralSurfaceMemberRegion, ExcelStructuralSurfaceMemberRegion>()
           .ForMember(dest => dest.Nodes, opt => opt.MapFrom(src => src.Edges.GetNodesNamesListFromCurves()))
           .ForMember(dest => dest.EdgeShapes, opt => opt.MapFrom<ExcelCurveShapesResolver<StructuralPointConnection>, IReadOnlyList<Curve<StructuralPointConnection>>>(src => src.Edges))
           .ReverseMap()
           .ForMember(dest => dest.Edges, opt => opt.MapFrom<CurvesResolver<StructuralPointConnection>>())
           .AddDestinationItemToDictionary();
    }
}
