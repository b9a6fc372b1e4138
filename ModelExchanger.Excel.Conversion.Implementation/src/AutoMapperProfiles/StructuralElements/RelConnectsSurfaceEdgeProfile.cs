/*
 * Maps surface-edge connections between the analysis model and the Excel row model in both
 * directions with AutoMapper. Outward, one StartPoint and EndPoint column is filled from either
 * the relative or the absolute fields, chosen by CoordinateDefinition. Inward,
 * CoordinateDefinition is mapped first so the four point members can read it from the destination
 * and fill only the matching pair, leaving the other pair null. The inward edge index depends on a
 * flag the caller passes in the mapping context.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Contracts.ValueConverters;
using SAF.DataAccess.Models.MechanicalLoadModel;
using SAF.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class RelConnectsSurfaceEdgeProfile : Profile
    {
        public RelConnectsSurfaceEdgeProfile() : base()
        {
            CreateMap<RelConnectsSurfaceEdge, ExcelRelConnectsSurfaceEdge>()
                .ForMember(dest => dest.StartPoint,
                    opt =>
                    {
                        // Casting to object gives both branches one type, since the relative value
                        // and the absolute length differ; Relative picks StartPointRelative, any
                        // other definition picks StartPointAbsolute.
                        opt.MapFrom(src => src.CoordinateDefinition == CoordinateDefinition.Relative ? (object)src.StartPointRelative : src.StartPointAbsolute);
                    })
                .ForMember(dest => dest.EndPoint,
                    opt =>
                    {
                        opt.MapFrom(src => src.CoordinateDefinition == CoordinateDefinition.Relative ? (object)src.EndPointRelative : src.EndPointAbsolute);
                    })
            .ReverseMap()
                .ForMember(dest => dest.Edge, opt =>
                {
                    opt.MapFrom((source, destination, member, context) =>
                    {
                        // The caller must put this key, holding a bool, in the mapping options'
                        // Items, or this lookup and cast fail.
                        var areEdgeIndexesZeroBasedBaseZero = (bool)(context.Items["AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased"]);
                        // With one-based input, an Excel edge 3 becomes 2; zero-based input passes
                        // through unchanged.
                        return areEdgeIndexesZeroBasedBaseZero ? source.Edge : source.Edge - 1;
                    });
                })
                .ForMember(dest => dest.CoordinateDefinition, 
                    opt =>
                    {
                        // Order 0 sets CoordinateDefinition before the order-1 point members below
                        // read it from the destination.
                        opt.SetMappingOrder(0);
                    })
                .ForMember(dest => dest.StartPointRelative,
                    opt =>
                    {
                        opt.SetMappingOrder(1);
                        // For Relative rows the StartPoint column becomes the relative value;
                        // otherwise it is null.
                        opt.MapFrom((src, dest) => dest.CoordinateDefinition != CoordinateDefinition.Relative ? (double?)null : (double?)src.StartPoint);
                    })
                .ForMember(dest => dest.EndPointRelative,
                    opt =>
                    {
                        opt.SetMappingOrder(1);
                        opt.MapFrom((src, dest) => dest.CoordinateDefinition != CoordinateDefinition.Relative ? (double?)null : (double?)src.EndPoint);
                    })
                .ForMember(dest => dest.StartPointAbsolute,
                    opt =>
                    {
                        opt.SetMappingOrder(1);
                        // For Absolute rows the StartPoint column becomes a length; a Relative row
                        // leaves this null.
                        opt.MapFrom((src, dest) => dest.CoordinateDefinition != CoordinateDefinition.Absolute ? (UnitsNet.Length?)null : (UnitsNet.Length?)src.StartPoint);
                    })
                .ForMember(dest => dest.EndPointAbsolute,
                    opt =>
                    {
                        opt.SetMappingOrder(1);
                        opt.MapFrom((src, dest) => dest.CoordinateDefinition != CoordinateDefinition.Absolute ? (UnitsNet.Length?)null : (UnitsNet.Length?)src.EndPoint);
                    });
        }
    }
}
