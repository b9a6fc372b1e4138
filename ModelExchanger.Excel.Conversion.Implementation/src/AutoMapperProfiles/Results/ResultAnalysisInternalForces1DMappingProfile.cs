/*
 * Converts one-dimensional internal force results between the analysis model and the Excel row
 * type, in both directions. Index is raised by one on the way to Excel and lowered by one on the
 * way back, so a round trip keeps the model value. The Excel ResultFor and ResultOn columns are
 * derived from whether the model's references are null.
 */
using ModelExchanger.AnalysisDataModel.Results;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Results;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Results;

/// <summary>Represents an AutoMapper profile for the conversion between <see cref="ResultAnalysis1DInternalForces"/> and its Excel representation.</summary>
public sealed class ResultAnalysisInternalForces1DMappingProfile : AutoMapper.Profile
{
    /// <summary>Initializes a new instance of the <see cref="ResultAnalysisInternalForces1DMappingProfile"/> class.</summary>
    public ResultAnalysisInternalForces1DMappingProfile()
    {
        // A null LoadCase gives LoadCombination and a null Member gives Storey; otherwise LoadCase
        // and Member. Model Index 0 is written as 1.
        CreateMap<ResultAnalysis1DInternalForces, ExcelResultInternalForce1D>()
           .ForMember(instance => instance.Index, opt => opt.MapFrom(src => src.Index + 1))
           .ForMember(instance => instance.ResultFor, opt => opt.MapFrom(src => src.LoadCase == null ? ExcelResultFor.LoadCombination : ExcelResultFor.LoadCase))
           .ForMember(instance => instance.ResultOn, opt => opt.MapFrom(src => src.Member == null ? ExcelResultOn.Storey : ExcelResultOn.Member));

        // Excel Index 3 becomes 2. AllowNull lets LoadCombination map as null on the model side.
        CreateMap<ExcelResultInternalForce1D, ResultAnalysis1DInternalForces>()
           .ForMember(instance => instance.Index, opt => opt.MapFrom(src => src.Index - 1))
           .ForMember(instance => instance.LoadCombination, opt => opt.AllowNull());
    }
}
