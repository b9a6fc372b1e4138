/*
 * Maps surface member openings to and from Excel. Toward Excel, the opening's Edges feed both the
 * Nodes column and, through ExcelCurveShapesResolver, the EdgeShapes column. ReverseMap builds the
 * opposite map, and the calls after it configure only that Excel-to-model direction:
 * CurvesResolver rebuilds Edges from the Excel data.
 */
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;
using SAF.DataAccess.Models.StructuralElements;
using SAF.DataAccess.Models.Subtypes;
using static GarveNor.Extensions.AutoMapperExtensions;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements;

/// <summary>Represent an AutoMapper profile for the <see cref="StructuralSurfaceMemberOpening"/> conversion between excel and application.</summary>
public sealed class StructuralSurfaceMemberOpeningProfile : AutoMapper.Profile
{
    /// <summary>Initializes a new instance of the <see cref="StructuralSurfaceMemberOpeningProfile"/> class.</summary>
    public StructuralSurfaceMemberOpeningProfile()
    {
        // Nodes is given the Edges list as-is, with no helper in between. The region profile uses
        // GetNodesNamesListFromCurves here instead.
        CreateMap<StructuralSurfaceMemberOpening, ExcelStructuralSurfaceMemberOpening>()
           .ForMember(dest => dest.Nodes, opt => opt.MapFrom(src => src.Edges))
           .ForMember(dest => dest.EdgeShapes, opt => opt.MapFrom<ExcelCurveShapesResolver<StructuralPointConnection>, IReadOnlyList<Curve<StructuralPointConnection>>>(src => src.Edges))
           .ReverseMap()
           .ForMember(dest => dest.Edges, opt => opt.MapFrom<CurvesResolver<StructuralPointConnection>>())
           .AddDestinationItemToDictionary();
    }
}
