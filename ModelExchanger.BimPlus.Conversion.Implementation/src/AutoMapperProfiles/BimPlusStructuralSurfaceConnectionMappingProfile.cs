/*
 * Converts structural surface connections between the analysis model and the BimPlus model in both
 * directions with two AutoMapper maps. Going out, the 2D member is routed by its thickness
 * distribution into either a constant or a varying field pair, each holding the looked-up object
 * and its name. Subsoil stiffnesses are written as meganewtons per meter. Coming back, the member,
 * region and subsoil are rebuilt from the stored names and values. Members and regions are fetched
 * by name through the resolution context rather than created here.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
	public sealed class BimPlusStructuralSurfaceConnectionMappingProfile : Profile
	{
		public BimPlusStructuralSurfaceConnectionMappingProfile()
		{
			CreateMap<StructuralSurfaceConnection, BimPlusStructuralSurfaceConnection>()
				.ForMember(
					destination => destination.Member2D,
					opt => opt.MapFrom(
						(source, d, m, context) =>
						{
							// Member2D ist nur für "Konstante Dicke" - Ansonsten Feld "Member2DVarying" verwenden
							if (source.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant)
								return null;

							// Constant thickness fills Member2D and Member2DName and leaves both
							// varying fields null. Any other distribution does the reverse, so
							// exactly one of the two pairs is set for a given source.
							return context.GetReferenceObject<BimPlusStructuralSurfaceMember>(source.Member2D.Name);
						}))
				.ForMember(
					destination => destination.Member2DName,
					opt => opt.MapFrom(
						(x) => x.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant ? x.Member2D.Name : null))
				// Varying 2D Thickness
				.ForMember(
					destination => destination.Member2DVarying,
					opt => opt.MapFrom(
						(s, d, m, ctx) =>
						{
							// Member2D ist nur für "Konstante Dicke" - Ansonsten Feld "Member2DVarying" verwenden
							if (s.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant)
								return null;

							// This uses the same member name as the constant branch, but looks it
							// up as the varying member type.
							return ctx.GetReferenceObject<BimPlusStructuralSurfaceMemberVarying>(s.Member2D.Name);
						}))
				.ForMember(
					destination => destination.Member2DVaryingName,
					opt => opt.MapFrom(
						(x) => x.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant ? x.Member2D.Name : null))
				// Region
				.ForMember(
					destination => destination.Member2DRegion,
					opt => opt.MapFrom(
						(source, d, m, context) =>
						{
							// The region is optional. When no region is set, the null-conditional
							// passes a null name, and this lookup uses the Safe variant, unlike
							// the member lookups.
							return context.SafeGetReferenceObject<BimPlusStructuralSurfaceMemberRegion>(source.Member2DRegion?.Name);
						}))
				.ForMember(
					destination => destination.Member2DRegionName,
					opt => opt.MapFrom(
						(x) => x.Member2DRegion != null ? x.Member2DRegion.Name : null))
				// Subsoil
				// SubsoilC2X
				.ForMember(x => x.SubsoilC2X,
					opt => opt.MapFrom(x => x.Subsoil.C2X.MeganewtonsPerMeter))
				// SubsoilC2Y
				.ForMember(x => x.SubsoilC2Y,
					opt => opt.MapFrom(x => x.Subsoil.C2Y.MeganewtonsPerMeter));

			CreateMap<BimPlusStructuralSurfaceConnection, StructuralSurfaceConnection>()
				.ForMember(
					destination => destination.Member2D,
					opt => opt.MapFrom(
						(source, d, m, context) =>
						{
							// The varying name wins when it holds non-whitespace text. Otherwise
							// the constant name is used, so "" or "  " in Member2DVaryingName
							// falls back to Member2DName.
							var memberName = string.IsNullOrWhiteSpace(source.Member2DVaryingName) ? source.Member2DName : source.Member2DVaryingName;
							return context.GetReferenceObject<StructuralSurfaceMember>(memberName);
						}))
				// Region
				.ForMember(
					destination => destination.Member2DRegion,
					opt => opt.MapFrom(
						(source, d, m, context) =>
						{
							// This uses the same Safe lookup as the outgoing map, since
							// Member2DRegionName is written as null when the connection has no
							// region.
							return context.SafeGetReferenceObject<StructuralSurfaceMemberRegion>(source.Member2DRegionName);
						}))
				.ForMember(x => x.Subsoil,
					opt => opt.MapFrom<BimPlusToSubsoilResolver>());
		}
	}
}
