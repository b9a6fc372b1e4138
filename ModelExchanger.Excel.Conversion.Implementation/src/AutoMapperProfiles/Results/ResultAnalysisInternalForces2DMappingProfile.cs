/*
 * Converts two-dimensional internal force results between the analysis model and the Excel row
 * type, in both directions. Index and Edge are each raised by one toward Excel and lowered by one
 * back, so a round trip keeps both values. ResultFor depends on whether LoadCase is null. ResultOn
 * is always MemberRegion, whatever the source.
 */
using ModelExchanger.AnalysisDataModel.Results;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Results;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Results;

/// <summary>Represents an AutoMapper profile for the conversion between <see cref="ResultAnalysis2DInternalForces"/> and its Excel representation.</summary>
public sealed class ResultAnalysisInternalForces2DMappingProfile : AutoMapper.Profile
{
    /// <summary>Initializes a new instance of the <see cref="ResultAnalysisInternalForces2DMappingProfile"/> class.</summary>
    public ResultAnalysisInternalForces2DMappingProfile()
    {
        // Model Index 0 and Edge 2 are written as 1 and 3. ResultOn ignores the source and is
        // fixed to MemberRegion.
        CreateMap<ResultAnalysis2DInternalForces, ExcelResultInternalForce2D>()
           .ForMember(instance => instance.Index, opt => opt.MapFrom(src => src.Index + 1))
           .ForMember(instance => instance.Edge, opt => opt.MapFrom(src => src.Edge + 1))
           .ForMember(instance => instance.ResultFor, opt => opt.MapFrom(src => src.LoadCase == null ? ExcelResultFor.LoadCombination : ExcelResultFor.LoadCase))
           .ForMember(instance => instance.ResultOn, opt => opt.MapFrom(_ => ExcelResultOn.MemberRegion));

        // Reverses both shifts: Excel Edge 3 becomes 2. AllowNull lets LoadCombination map as null
        // on the model side.
        CreateMap<ExcelResultInternalForce2D, ResultAnalysis2DInternalForces>()
           .ForMember(instance => instance.Index, opt => opt.MapFrom(src => src.Index - 1))
           .ForMember(instance => instance.Edge, opt => opt.MapFrom(src => src.Edge - 1))
           .ForMember(instance => instance.LoadCombination, opt => opt.AllowNull());
    }
}
