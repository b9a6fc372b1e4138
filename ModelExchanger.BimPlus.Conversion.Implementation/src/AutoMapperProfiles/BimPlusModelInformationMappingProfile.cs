/*
 * Converts model information between the analysis data model and the BimPlus model in both
 * directions, as an AutoMapper profile. Going to BimPlus, enum sets are joined into
 * semicolon-separated strings and string fields are matched to BimPlus enums, falling back to
 * Undefined; Discipline and RevisionNumber are left unset. Coming back, enums become strings,
 * Discipline gets a fixed text, and the joined strings are parsed back into sets. After that
 * mapping, the system of units comes from a ReferenceDictionary that the caller must put in the
 * mapping context under "ReferenceDictionary".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using GarveNor.Extensions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Others;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public sealed class BimPlusModelInformationMappingProfile:Profile
    {
        public BimPlusModelInformationMappingProfile()
        {
            CreateMap<ModelInformation, BimPlusModelInformation>()
                .ForMember(x=>x.Discipline, opt=>opt.Ignore())
                .ForMember(x=>x.RevisionNumber, opt=>opt.Ignore())
                .ForMember(x=>x.IgnoredGroups, opt=>opt.MapFrom(src=>string.Join(";", src.IgnoredGroups)))
                .ForMember(x=>x.IgnoredObjects, opt=>opt.MapFrom(src=>string.Join(";", src.IgnoredObjects)))
                .ForMember(x=>x.Modified, opt=>opt.MapFrom(src=>src.LastUpdate))
                .ForMember(x=>x.LevelOfDetail, ConfigureLevelOfDetail)
                .ForMember(x=>x.SourceApplication, opt=>opt.MapFrom(src=>this.StringToEnum<BimPlusModelSourceApplication>(src.SourceApplication, BimPlusModelSourceApplication.Undefined)))
                .ForMember(x=>x.SourceType, opt=>opt.MapFrom(src=>this.StringToEnum<BimPlusModelSourceType>(src.SourceType, BimPlusModelSourceType.Undefined)))
                .ForMember(x=>x.Status, opt=>opt.MapFrom(src=>this.StringToEnum<BimPlusModelStatus>(src.Status, BimPlusModelStatus.Undefined)));
            CreateMap<BimPlusModelInformation, ModelInformation>()
                .ForMember(x=>x.Discipline, opt=>opt.MapFrom(src=>"Structural analysis"))
                .ForMember(x=>x.IgnoredGroups, opt=>opt.MapFrom(src=>this.StringToEnums<IgnoredGroups>(src.IgnoredGroups)))
                .ForMember(x=>x.IgnoredObjects, opt=>opt.MapFrom(src=>this.StringToEnums<IgnoredObject>(src.IgnoredObjects)))
                .ForMember(x=>x.LastUpdate, opt=>opt.MapFrom(src=>src.Modified))
                .ForMember(x=>x.LevelOfDetail, opt=>opt.MapFrom(MapLevelOfDetail))
                .ForMember(x=>x.SourceApplication, opt=>opt.MapFrom(src=>src.SourceApplication.ToString().AddSpacesBetweenCases()))
                .ForMember(x=>x.SourceType, opt=>opt.MapFrom(src=>src.SourceType.ToString()))
                .ForMember(x=>x.Status, opt=>opt.MapFrom(src=>src.Status.ToString()))
                .ForMember(x=>x.Owner, opt=>opt.Ignore())
                .AfterMap((source, dest, ctx)=>
                    {
                        // The Items indexer throws if the caller did not add this key before
                        // mapping.
                        var rdh=ctx.Items["ReferenceDictionary"] as ReferenceDictionary;
                        // SingleOrDefault throws if the dictionary holds more than one project
                        // information entry, and yields null if it holds none.
                        var x=rdh.SafeGetItemsOfType<BimPlusProjectInformation>().SingleOrDefault();
                        // Only the imperial constant selects Imperial, so a missing project or any
                        // other unit value gives Metric.
                        if(x != null && x.SystemOfUnits == BimPlusConstants.ProjectUnitsImperial)
                            dest.SystemOfUnits = SystemOfUnits.Imperial;
                        else
                            dest.SystemOfUnits = SystemOfUnits.Metric;
                    });
        }
        private string MapLevelOfDetail(BimPlusModelInformation src, ModelInformation destination, string member, ResolutionContext context)
        {
            // The null-conditional keeps an unset level of detail as null.
            return src.LevelOfDetail?.ToString().AddSpacesBetweenCases();
        }
        private TEnum? StringToEnum<TEnum>(string src, TEnum? defaultValue) where TEnum:struct,Enum
        {
            // When no enum value matches, the caller's default is returned, which is Undefined for
            // most fields and null for level of detail.
            if(src.TryMatchEnumValue(out TEnum result))
                return result;
            return defaultValue;
        }
        private ISet<TEnum> StringToEnums<TEnum>(string src)
        {
            // Null, empty or blank input yields an empty set.
            if(string.IsNullOrWhiteSpace(src)) return new HashSet<TEnum>();
            // Blank entries are dropped before trimming, so "A; ;B " gives "A" and "B".
            var values=src.Split(';').Where(x=>!string.IsNullOrWhiteSpace(x)).Select(x=>x.Trim());
            // Parsing ignores case, and repeated names collapse into one set entry; a name that is
            // not in the enum makes Enum.Parse throw.
            return new HashSet<TEnum>(values.Select(x=>(TEnum)Enum.Parse(typeof(TEnum), x, true)));
        }

        private void ConfigureLevelOfDetail(IMemberConfigurationExpression<ModelInformation, BimPlusModelInformation, BimPlusModelLevelOfDetail?> opt)
        {
            // Passing null as the default leaves an unmatched level of detail empty instead of
            // setting an Undefined member.
            opt.MapFrom(src=>StringToEnum(src.LevelOfDetail, default(BimPlusModelLevelOfDetail?)));
        }
    }
}
