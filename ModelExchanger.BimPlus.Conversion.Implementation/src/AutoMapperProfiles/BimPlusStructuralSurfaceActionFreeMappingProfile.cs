/*
 * Converts free surface loads between the analysis data model and the BimPlus model in both
 * directions through AutoMapper. On the way out, the load case is looked up by name through the
 * mapping context. The curves are flattened into semicolon-separated coordinate lists in meters,
 * one per axis, plus an edge list. The flexible load type is split into a value and an "other"
 * text. On the way back, resolvers rebuild curves and load values, and the load case is found by
 * its stored name.
 */
namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
	using AutoMapper;
	using GarveNor.Extensions;

	using ModelExchanger.AnalysisDataModel.Base;
	using ModelExchanger.AnalysisDataModel.Extensions;
	using ModelExchanger.AnalysisDataModel.Loads;
	using ModelExchanger.AnalysisDataModel.Subtypes.Load;
	using ModelExchanger.AnalysisDataModel.Subtypes;
	using ModelExchanger.BimPlus.Conversion.Implementation.Resolvers.Load;
	using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
	using ModelExchanger.BimPlus.DataAccess.Models.Loads;
	using ModelExchanger.Shared.Implementation.Resolvers.Load;

	/// <summary>
	/// Both directions are declared in the constructor, so adding the profile to an AutoMapper
	/// configuration registers the outgoing and returning maps together.
	/// </summary>
	public class BimPlusStructuralSurfaceActionFreeMappingProfile : Profile
	{
		/// <summary>
		/// The outgoing precondition accepts a global load with either Z direction, but a local
		/// load only when its Z points down, so a local upward load is not mapped. The returning
		/// map always writes Global and Up, so a local downward load comes back marked as global.
		/// </summary>
		public BimPlusStructuralSurfaceActionFreeMappingProfile()
		{
			// Source to destination in BimPlus.
			this.CreateMap<StructuralSurfaceActionFree, BimPlusStructuralSurfaceActionFree>()
				.PreCondition(source => source.CoordinateSystem != AnalysisDataModel.Enums.FreeLoadCoordinateSystem.Local || source.LocalZDirection == AnalysisDataModel.Enums.LocalZDirection.Down)
				.ForMember(
					m => m.LoadCase,
					opt => opt.MapFrom((source, d, m, context) => context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name)))
				.ForMember(m => m.CoordinatesX, options => options.MapFrom(src => src.Curves.GetListCoordinatesFromCurve(x => x.X.Meters, ';')))
				.ForMember(m => m.CoordinatesY, options => options.MapFrom(src => src.Curves.GetListCoordinatesFromCurve(x => x.Y.Meters, ';')))
				.ForMember(m => m.CoordinatesZ, options => options.MapFrom(src => src.Curves.GetListCoordinatesFromCurve(x => x.Z.Meters, ';')))
				.ForMember(m => m.Edges, options => options.MapFrom(src => src.Curves.GetShapesListFromCurves(';')))
				.ForMember(x => x.Type, options => options.MapFrom(x =>x.Type.Value))
				.ForMember(x => x.TypeOther, options => options.MapFrom(x => x.Type.ValueOther))
				.ForMember(destination => destination.Q, options => options.MapFrom<SurfaceActionFreeLoadToStringResolverShared>())
				.ForMember(destination => destination.Distribution, options => options.MapFrom(source => source.LoadDefinition.Distribution));

			// Destination to source - Back in AnalysisDataModel
			this.CreateMap<BimPlusStructuralSurfaceActionFree, StructuralSurfaceActionFree>()
				.ForMember(x => x.Type, options => options.MapFrom(x => new GarveNor.FlexibleEnum<AnalysisDataModel.Enums.ActionLoadType>(x.Type, x.TypeOther)))
				.ForMember(
					m => m.LoadCase,
					opt => opt.MapFrom((source, d, m, context) => context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName)))
				.ForMember(x => x.Curves, options => options.MapFrom<BimPlusStructuralMemberToCurvesResolver<Coordinate>>())
				.ForMember(destination => destination.LoadDefinition, options => options.MapFrom<BimPlusStringToSurfaceActionFreeLoadResolver>())
				.ForMember(x => x.LocalZDirection, options => options.MapFrom(x => AnalysisDataModel.Enums.LocalZDirection.Up))
				.ForMember(x => x.CoordinateSystem, options => options.MapFrom(x => AnalysisDataModel.Enums.FreeLoadCoordinateSystem.Global));
		}
	}
}
