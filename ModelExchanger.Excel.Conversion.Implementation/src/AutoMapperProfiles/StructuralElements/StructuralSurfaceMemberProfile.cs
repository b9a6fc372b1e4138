/*
 * Defines a two-way mapping between a surface member and its Excel row, using the curve-member
 * pattern but over edges. Going to Excel, the edges fill the node list and, through a resolver,
 * the edge shapes. Thickness type is left unmapped and the color becomes hex text. Coming back, a
 * resolver rebuilds the edges.
 */
using AutoMapper;

using GarveNor.Extensions;

using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;

using SAF.DataAccess.Models.StructuralElements;

using System.Collections.Generic;
using System.Globalization;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class StructuralSurfaceMemberProfile : Profile
    {
        public StructuralSurfaceMemberProfile()
        {
            // Color uses the same rule in both directions: '#' plus unpadded uppercase hex, so
            // 0xFF0000 is written "#FF0000". A blank or whitespace-only cell reads back as null.
            CreateMap<StructuralSurfaceMember,ExcelStructuralSurfaceMember>()
                .ForMember( dest => dest.Color, opt => opt.MapFrom( src => src.Color != null ? $"#{src.Color.Value:X}" : null ) )
                .ForMember( dest => dest.Nodes, opt => { opt.MapFrom( src => src.Edges ); } )
                .ForMember( dest => dest.EdgeShapes, opt => { opt.MapFrom<ExcelCurveShapesResolver<StructuralPointConnection>,IReadOnlyList<Curve<StructuralPointConnection>>>( src => src.Edges ); } )
                .ForMember( dest => dest.ThicknessType, opt => { opt.Ignore(); } )
                .ReverseMap()
                .ForMember( dest => dest.Color, opt => opt.MapFrom( src => !string.IsNullOrWhiteSpace( src.Color ) ? (uint?)uint.Parse( src.Color.Substring( 1 ), NumberStyles.HexNumber ) : (uint?)null ) )
                .ForMember( dest => dest.Edges, opt => { opt.MapFrom<CurvesResolver<StructuralPointConnection>>(); } )
                .AddDestinationItemToDictionary<ExcelStructuralSurfaceMember,StructuralSurfaceMember>();
        }
    }
}
