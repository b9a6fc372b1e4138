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
			// The two curve force action enums name and order their members differently, so they
			// are paired by meaning; an internal edge is an edge in the model.
			CreateMap<BimPlusCurveForceAction, CurveForceAction>().ConvertUsing((source, destination) => source switch
			{
				BimPlusCurveForceAction.OnBeam => CurveForceAction.Beam,
				BimPlusCurveForceAction.OnRib => CurveForceAction.Rib,
				BimPlusCurveForceAction.OnSubregionEdge => CurveForceAction.SubregionEdge,
				BimPlusCurveForceAction.OnOpeningEdge => CurveForceAction.OpeningEdge,
				_ => CurveForceAction.Edge
			});
			CreateMap<CurveForceAction, BimPlusCurveForceAction>().ConvertUsing((source, destination) => source switch
			{
				CurveForceAction.Beam => BimPlusCurveForceAction.OnBeam,
				CurveForceAction.Rib => BimPlusCurveForceAction.OnRib,
				CurveForceAction.SubregionEdge => BimPlusCurveForceAction.OnSubregionEdge,
				CurveForceAction.OpeningEdge => BimPlusCurveForceAction.OnOpeningEdge,
				_ => BimPlusCurveForceAction.OnEdge
			});
		}
	}
}
