/*
 * Configures AutoMapper conversions in both directions between the analysis-model surface load
 * distribution and its Excel row type. Going to Excel, the single Edges collection feeds two
 * columns. The reverse map rebuilds Edges through a resolver and is then passed to the
 * AddDestinationItemToDictionary extension.
 */
using System.Collections.Generic;
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Load;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Structure;
using SAF.DataAccess.Models.Loads;
using SAF.DataAccess.Models.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes.Load;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Structure.Line;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Structure.Surface;
using ModelExchanger.Shared.Models.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using SAF.DataAccess.Models.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    public sealed class StructuralSurfaceActionDistributionProfile : Profile
    {
        public StructuralSurfaceActionDistributionProfile()
        {
            CreateMap<StructuralSurfaceActionDistribution, ExcelStructuralSurfaceActionDistribution>()
                .ForMember(dest => dest.Nodes, opt => { opt.MapFrom(src => src.Edges); })
                .ForMember(dest => dest.Edges, opt => { opt.MapFrom<ExcelCurveShapesResolver<StructuralPointConnection>,
                    IReadOnlyList<Curve<StructuralPointConnection>>>(src => src.Edges); })
                .ReverseMap()
                .ForMember(dest => dest.Edges, opt =>
                {
                    // No source expression is given, so the resolver receives the whole Excel row
                    // rather than one member.
                    opt.MapFrom<CurvesResolver<StructuralPointConnection>>();
                })
                .AddDestinationItemToDictionary();
        }
    }
}
