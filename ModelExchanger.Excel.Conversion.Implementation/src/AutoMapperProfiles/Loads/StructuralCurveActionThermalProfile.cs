/*
 * Maps thermal curve loads between the model type and the Excel row type in both directions. Going
 * out, the Excel row holds one start point and one end point, taken from the relative or the
 * absolute fields as CoordinateDefinition says. Coming back, the mapping sets CoordinateDefinition
 * first and then uses it to fill one pair of point fields and null the other pair.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using SAF.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads;

public sealed class StructuralCurveActionThermalProfile : Profile
{
	public StructuralCurveActionThermalProfile()
	{
		// The cast to object? gives both branches one type, since relative points are numbers and
		// absolute points are Length values.
		CreateMap<StructuralCurveActionThermal, ExcelStructuralCurveActionThermal>()
			.ForMember(dest => dest.StartPoint, opt => opt.MapFrom(src => src.CoordinateDefinition == CoordinateDefinition.Relative ? src.StartPointRelative : (object?)src.StartPointAbsolute))
			.ForMember(dest => dest.EndPoint, opt => opt.MapFrom(src => src.CoordinateDefinition == CoordinateDefinition.Relative ? src.EndPointRelative : (object?)src.EndPointAbsolute))
			.ReverseMap()
			.ForMember(dest => dest.CoordinateDefinition, opt => opt.SetMappingOrder(0))
			.ForMember(dest => dest.StartPointRelative, opt =>
			{
				// Order 1 runs after CoordinateDefinition (order 0), so the resolver reads the
				// value that has already been mapped rather than a default.
				opt.SetMappingOrder(1);
				// With Relative and StartPoint 0.25, StartPointRelative becomes 0.25, and the
				// absolute resolvers below yield null.
				opt.MapFrom((src, dest) => dest.CoordinateDefinition == CoordinateDefinition.Relative ? (double?)src.StartPoint : null);
			})
			.ForMember(dest => dest.EndPointRelative, opt =>
			{
				opt.SetMappingOrder(1);
				opt.MapFrom((src, dest) => dest.CoordinateDefinition == CoordinateDefinition.Relative ? (double?)src.EndPoint : null);
			})
			.ForMember(dest => dest.StartPointAbsolute, opt =>
			{
				opt.SetMappingOrder(1);
				// The point is unboxed as Length? here, so absolute rows need a Length value in
				// StartPoint.
				opt.MapFrom((src, dest) => dest.CoordinateDefinition == CoordinateDefinition.Absolute ? (Length?)src.StartPoint : null);
			})
			.ForMember(dest => dest.EndPointAbsolute, opt =>
			{
				opt.SetMappingOrder(1);
				opt.MapFrom((src, dest) => dest.CoordinateDefinition == CoordinateDefinition.Absolute ? (Length?)src.EndPoint : null);
			});
	}
}
