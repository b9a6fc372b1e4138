/*
 * Defines a two-way AutoMapper mapping between a curve member and its Excel row. Going to Excel,
 * the member's curves supply the node list, the segment shapes, the overall shape and the start
 * and end node names, and the color becomes hex text. Coming back, a resolver rebuilds the curves,
 * the hex text is parsed again and buckling length is always set to "Default".
 */
using AutoMapper;

using GarveNor.Extensions;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;

using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.StructuralElements;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class StructuralCurveMemberProfile : Profile
    {
        public StructuralCurveMemberProfile()
        {
            // The forward map needs at least one curve, since First and Last take the first
            // curve's start node and the last curve's end node. Two or more curves always report
            // Polyline, whatever their own shapes. Color is written as '#' plus uppercase hex with
            // no padding, so 255 becomes "#FF". Reading drops the first character and parses the
            // rest, so "#FF" returns 255. Every call chained after ReverseMap sets up only the
            // Excel-to-model direction.
            CreateMap<StructuralCurveMember, ExcelStructuralCurveMember>()
                .ForMember( instance => instance.Color, opt => opt.MapFrom( src => src.Color != null ? $"#{src.Color.Value:X}" : null ) )
                .ForMember( instance => instance.Nodes, opt => { opt.MapFrom( src => src.Curves ); } )
                .ForMember( instance => instance.Segments, opt => { opt.MapFrom<ExcelCurveShapesResolver<StructuralPointConnection>,IReadOnlyList<Curve<StructuralPointConnection>>>( src => src.Curves ); } )
                .ForMember( instance => instance.GeometricalShape, opt => { opt.MapFrom( src => src.Curves.Count() > 1 ? CurveGeometricalShape.Polyline : src.Curves.First().GeometricalShape ); } )
                .ForMember( instance => instance.NodeStartName, opt => { opt.MapFrom( src => src.Curves.First().NodeStart.Name ); } )
                .ForMember( instance => instance.NodeEndName, opt => { opt.MapFrom( src => src.Curves.Last().NodeEnd.Name ); } )
                .ForMember( instance => instance.EccentricityEy, opt => { opt.Ignore(); } )
                .ForMember( instance => instance.EccentricityEz, opt => { opt.Ignore(); } )
                .ReverseMap()
                .ForMember( instance => instance.Color, opt => opt.MapFrom( src => !string.IsNullOrWhiteSpace( src.Color ) ? (uint?)uint.Parse( src.Color.Substring( 1 ), NumberStyles.HexNumber ) : (uint?)null ) )
                .ForMember( instance => instance.Curves, opt => opt.MapFrom<CurvesResolver<StructuralPointConnection>>() )
                .ForMember( instance => instance.BucklingLength, opt => { opt.MapFrom( src => "Default" ); } )
                .AddDestinationItemToDictionary<ExcelStructuralCurveMember,StructuralCurveMember>();
        }
    }
}
