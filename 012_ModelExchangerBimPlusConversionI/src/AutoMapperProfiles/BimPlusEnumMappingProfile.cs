using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public sealed class BimPlusEnumMappingProfile : Profile
    {
		public BimPlusEnumMappingProfile()
		{
			// Maps are declared in both directions, so import and export both use the same enum
			// pairing; AutoMapper matches enum members by name unless configured otherwise.
			CreateMap<BimPlusCurveForceAction, CurveForceAction>();
			CreateMap<CurveForceAction, BimPlusCurveForceAction>();
		}
	}
}
