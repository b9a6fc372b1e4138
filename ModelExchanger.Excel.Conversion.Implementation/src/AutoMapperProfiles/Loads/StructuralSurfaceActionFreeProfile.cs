/*
 * Defines the two-way AutoMapper mapping between a free surface load in the analysis model and its
 * Excel row. Reading from Excel, the curve geometry is resolved first and the load definition
 * second, each by its own resolver. Writing to Excel, one Curves collection is spread into edge
 * shapes and three per-axis coordinate lists, while the distribution and Q value are drawn from
 * the load definition.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Load;
using SAF.DataAccess.Models.Loads;
using SAF.DataAccess.Models.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using System.Collections.Generic;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Structure.Surface;
using ModelExchanger.Shared.Models.Enums;
using SAF.DataAccess.Models.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    public sealed class StructuralSurfaceActionFreeProfile : Profile
    {
        public StructuralSurfaceActionFreeProfile()
        {
            CreateMap<ExcelStructuralSurfaceActionFree, StructuralSurfaceActionFree>()
                .ForMember(core => core.Curves, options =>
                {
                    // The lower order makes Curves get assigned on the destination before
                    // LoadDefinition, whose resolver runs at order 2; swapping the numbers
                    // reverses that sequence.
                    options.SetMappingOrder(1);
                    options.MapFrom<CurvesResolver<Coordinate>>();
                })
                .ForMember(core => core.LoadDefinition, options =>
                {
                    options.SetMappingOrder(2);
                    options.MapFrom<StructuralSurfaceActionFreeLoadDefinitionResolver>();
                })
                .ReverseMap()
                .ForMember(destination => destination.Distribution, options => { options.MapFrom(source => source.LoadDefinition.Distribution); })
                .ForMember(destination => destination.Q,  options => { options.MapFrom<ExcelStructuralSurfaceActionFreeLoadDefinitionResolver>(); })
                .ForMember(destination => destination.EdgeShapes, opt => { opt.MapFrom<ExcelCurveShapesResolver<Coordinate>,
                    IReadOnlyList<Curve<Coordinate>>>(src => src.Curves); })
                .ForMember(destination => destination.CoordinatesX, options => { options.MapFrom(analysisObj => analysisObj.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.X)); })
                .ForMember(destination => destination.CoordinatesY, options => { options.MapFrom(analysisObj => analysisObj.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Y)); })
                .ForMember(destination => destination.CoordinatesZ, options => { options.MapFrom(analysisObj => analysisObj.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Z)); });
        }
    }
}
