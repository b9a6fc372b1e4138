/*
 * Declares the two load-case directions as separate maps, so each direction can be configured
 * independently of the other.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using SAF.DataAccess.Models.Enums;
using ModelExchanger.AnalysisDataModel.Loads;

using SAF.DataAccess.Models.Loads;
using AutoMapper.Extensions.EnumMapping;
using GarveNor.Extensions;
using AutoMapper.Configuration;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    public sealed class StructuralLoadCaseProfile:Profile
    {
        public StructuralLoadCaseProfile()
        {
            // Excel-to-StructuralLoadCase direction; this is the only one of the two maps that
            // gets the chained extension.
            CreateMap<ExcelStructuralLoadCase, StructuralLoadCase>()
                      .AddDestinationItemToDictionary();

            // The reverse direction takes Duration straight from the source's Duration member.
            CreateMap<StructuralLoadCase, ExcelStructuralLoadCase>()
                      .ForMember(dest => dest.Duration, opt => opt.MapFrom(src => src.Duration));
        }
    }
}
