/*
 * Converts structural edge connections between the analysis model and the Excel row model in both
 * directions with AutoMapper. Exporting merges the relative or absolute start and end points into
 * one column each and shifts the edge index by one. Importing reverses both of these and builds
 * each translation and rotation constraint from its type and stiffness columns.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Extensions;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class StructuralEdgeConnectionProfile : Profile
    {
        public StructuralEdgeConnectionProfile()
        {
            // The point columns compare the model's coordinate definition with the Excel enum by
            // underlying integer value. A match with RelativeFragment picks the relative value,
            // and anything else picks the absolute one. Both are boxed to object because the two
            // source properties have different types.
            CreateMap<StructuralEdgeConnection, ExcelStructuralEdgeConnection>()
                .ForMember(dest => dest.StartPoint, opt => opt.MapFrom(src => (int)src.CoordinateDefinition == (int)ExcelCoordinateDefinition.RelativeFragment ? (object)src.StartPointRelative : (object)src.StartPointAbsolute))
                .ForMember(dest => dest.EndPoint, opt => opt.MapFrom(src => (int)src.CoordinateDefinition == (int)ExcelCoordinateDefinition.RelativeFragment ? (object)src.EndPointRelative : (object)src.EndPointAbsolute))
                .ForMember(dest => dest.Edge, opt =>
                {
                    // A model edge of -1 becomes an empty cell, and any other edge is shifted up
                    // by one, so 2 is written as 3.
                    opt.MapFrom(src => src.Edge == -1 ? (int?)null : src.Edge + 1);
                });

            // Importing maps an empty edge back to -1, and 3 becomes 2. Relative points are filled
            // only for RelativeFragment and absolute lengths only for AbsoluteMetric, so any other
            // definition leaves all four point properties null.
            CreateMap<ExcelStructuralEdgeConnection, StructuralEdgeConnection>()
                .ForMember(dest => dest.Edge, opt => opt.MapFrom(src => src.Edge == null ? -1 : src.Edge - 1))
                .ForMember(dest => dest.StartPointRelative, opt => { opt.MapFrom((Func<ExcelStructuralEdgeConnection, StructuralEdgeConnection, double?>)((src, dest) => src.CoordinateDefinition != ExcelCoordinateDefinition.RelativeFragment ? (double?)null : (double?)src.StartPoint)); })
                .ForMember(dest => dest.EndPointRelative, opt => { opt.MapFrom((Func<ExcelStructuralEdgeConnection, StructuralEdgeConnection, double?>)((src, dest) => src.CoordinateDefinition != ExcelCoordinateDefinition.RelativeFragment ? (double?)null : (double?)src.EndPoint)); })
                .ForMember(dest => dest.StartPointAbsolute, opt => { opt.MapFrom((Func<ExcelStructuralEdgeConnection, StructuralEdgeConnection, UnitsNet.Length?>)((src, dest) => src.CoordinateDefinition != ExcelCoordinateDefinition.AbsoluteMetric ? (UnitsNet.Length?)null : (UnitsNet.Length?)src.StartPoint)); })
                .ForMember(dest => dest.EndPointAbsolute, opt => { opt.MapFrom((Func<ExcelStructuralEdgeConnection, StructuralEdgeConnection, UnitsNet.Length?>)((src, dest) => src.CoordinateDefinition != ExcelCoordinateDefinition.AbsoluteMetric ? (UnitsNet.Length?)null : (UnitsNet.Length?)src.EndPoint)); })

                .ForMember(dest => dest.TranslationX, opt => { opt.MapConstraint(src => src.TranslationXType, src => src.TranslationXStiffness); })
                .ForMember(dest => dest.TranslationY, opt => { opt.MapConstraint(src => src.TranslationYType, src => src.TranslationYStiffness); })
                .ForMember(dest => dest.TranslationZ, opt => { opt.MapConstraint(src => src.TranslationZType, src => src.TranslationZStiffness); })

                .ForMember(dest => dest.RotationX, opt => { opt.MapConstraint(src => src.RotationXType, src => src.RotationXStiffness); })
                .ForMember(dest => dest.RotationY, opt => { opt.MapConstraint(src => src.RotationYType, src => src.RotationYStiffness); })
                .ForMember(dest => dest.RotationZ, opt => { opt.MapConstraint(src => src.RotationZType, src => src.RotationZStiffness); });
        }
    }
}
