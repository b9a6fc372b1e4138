/*
 * Maps load combinations in both directions between the analysis and BimPlus models. Each
 * combination is built through its constructor from an array of data rows, one per load case and
 * factor. That array comes from mapping the combination itself through ctx.Mapper, which hands the
 * work to the row-level maps defined here. The rows refer to load cases through GetReferenceObject
 * with the case name, so a row shares a load case object instead of copying it.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralLoadCombinationMappingProfile : Profile
    {
        public BimPlusStructuralLoadCombinationMappingProfile()
        {
            CreateMap<StructuralLoadCombination, BimPlusStructuralLoadCombination>()
                .ConstructUsing((x, ctx) =>
                {
                    // The whole combination is passed as the source, so the rows are produced by
                    // mapping it as a collection into the data type.
                    BimPlusStructuralLoadCombinationData[] d = ctx.Mapper.Map<BimPlusStructuralLoadCombinationData[]>(x);
                    return new BimPlusStructuralLoadCombination(d);
                });

            CreateMap<StructuralLoadCombinationData, BimPlusStructuralLoadCombinationData>()
                .ForMember(x => x.LoadCase, opt =>
                {
                    opt.MapFrom((src, dest, member, ctx) =>
                    {
                        // The load case is found by name through the context and is not mapped
                        // again, so every row naming the same case gets the same object.
                        return ctx.GetReferenceObject<BimPlusStructuralLoadCase>(src.LoadCase.Name);
                    });
                })
                .ForMember(x => x.LoadCaseName, opt =>
                {
                    // The name and id are copied flat beside the reference so the BimPlus row
                    // still carries them.
                    opt.MapFrom(x => x.LoadCase.Name);
                })
                .ForMember(x => x.LoadCaseId, opt =>
                {
                    opt.MapFrom(x => x.LoadCase.Id);
                });

            CreateMap<BimPlusStructuralLoadCombination, StructuralLoadCombination>()
                .ConstructUsing((x, ctx) =>
                {
                    StructuralLoadCombinationData[] d = ctx.Mapper.Map<StructuralLoadCombinationData[]>(x);
                    // Id, name and category are copied straight from the source, and the rows
                    // supply the rest.
                    var result = new StructuralLoadCombination(x.Id, x.Name, x.Category, d);
                    return result;
                });

            CreateMap<BimPlusStructuralLoadCombinationData, StructuralLoadCombinationData>()
                .ForMember(x => x.LoadCase, opt =>
                {
                    opt.MapFrom((source, dest, member, ctx) =>
                    {
                        // Only the flat name is used here to find the load case, so the name must
                        // match the one the case was registered under.
                        return ctx.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName);
                    });
                });
        }
    }
}
