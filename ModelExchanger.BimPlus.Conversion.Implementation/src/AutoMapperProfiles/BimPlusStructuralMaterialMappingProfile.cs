/*
 * Maps structural materials in both directions. The E and G moduli are UnitsNet Pressure values on
 * the analysis side and plain numbers in megapascals on the BimPlus side.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.BimPlus.DataAccess.Models.Libraries;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralMaterialMappingProfile : Profile
    {
        public BimPlusStructuralMaterialMappingProfile()
        {
            CreateMap<StructuralMaterial, BimPlusStructuralMaterial>()
                .ForMember(x => x.EModulus, opt => opt.MapFrom(src => src.EModulus.Megapascals))
                .ForMember(x => x.GModulus, opt => opt.MapFrom(src => src.GModulus.Megapascals))
                .ReverseMap()
                .ForMember(x => x.EModulus, opt => opt.MapFrom(src => UnitsNet.Pressure.FromMegapascals(src.EModulus)))
                .ForMember(x => x.GModulus, opt => opt.MapFrom(src => UnitsNet.Pressure.FromMegapascals(src.GModulus)));
        }
    }
}
