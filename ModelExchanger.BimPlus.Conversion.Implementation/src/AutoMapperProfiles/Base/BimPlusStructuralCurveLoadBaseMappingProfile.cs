/*
 * AutoMapper maps that convert line loads between the flat platform load model and the analysis
 * model, in both directions. The forward map copies load data and keeps only the fields that match
 * the load's coordinate definition and distribution. Five further maps each build one reference
 * shape from the same platform load. The reverse map and the GetReferenceObject helper find
 * platform objects by element name through the ResolutionContext, so those objects must be
 * resolvable in that context when mapping runs.
 */
using System;
using AutoMapper;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Base
{
	/// <summary>
	/// Shared maps for line loads of one direction enum and quantity type. Derived profiles build
	/// on the reference maps defined here.
	/// </summary>
	public abstract class BimPlusStructuralCurveLoadBaseMappingProfile<TDirection, TValue> : Profile
		where TDirection : Enum
		where TValue : struct, UnitsNet.IQuantity
	{
		/// <summary>
		/// The maps are registered once, when the derived profile is constructed, and apply to each
		/// closed TDirection/TValue pair that a derived profile uses.
		/// </summary>
		protected BimPlusStructuralCurveLoadBaseMappingProfile()
		{
			// Only the point pair that matches CoordinateDefinition is copied and the other pair
			// stays null; for example, a Relative load keeps StartPointRelative and
			// EndPointRelative and gets null absolute points. Value2 survives only for trapezoidal
			// distribution. OnInternalEdge is folded into CurveForceAction.Edge before the
			// remaining values go through the context's mapper.
			CreateMap<BimPlusStructuralCurveLoadBase<TDirection>, StructuralCurveActionAbstract<TDirection, TValue>>()
				.ForMember(instance => instance.LoadCase,
				           opt => opt.MapFrom((source, destination, member, context) =>
					           context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName)))
				.ForMember(instance => instance.Type, opt => opt.MapFrom(source => source.Type))
				.ForMember(instance => instance.StartPointRelative,
				           opt => opt.MapFrom(source => source.CoordinateDefinition == CoordinateDefinition.Relative ? source.StartPointRelative : null))
				.ForMember(instance => instance.EndPointRelative,
				           opt => opt.MapFrom(source => source.CoordinateDefinition == CoordinateDefinition.Relative ? source.EndPointRelative : null))
				.ForMember(instance => instance.StartPointAbsolute,
				           opt => opt.MapFrom(source => source.CoordinateDefinition == CoordinateDefinition.Absolute ? source.StartPointAbsolute : null))
				.ForMember(instance => instance.EndPointAbsolute,
				           opt => opt.MapFrom(source => source.CoordinateDefinition == CoordinateDefinition.Absolute ? source.EndPointAbsolute : null))
				.ForMember(instance => instance.Value2, opt => opt.MapFrom(source => source.Distribution == CurveDistribution.Trapezoidal ? source.Value2 : null))
				.ForMember(instance => instance.ForceAction,
				           opt => opt.MapFrom((source, dest, member, ctx) => source.ForceAction == BimPlusCurveForceAction.OnInternalEdge ? CurveForceAction.Edge : ctx.Mapper.Map<CurveForceAction>(source.ForceAction)));

			// Each reference shape reads a different name field from the same flat platform load.
			CreateMap<BimPlusStructuralCurveLoadBase<TDirection>, CurveStructuralReferenceOnBeam>()
				.ForMember(instance => instance.ReferenceMember,
				           opt => opt.MapFrom((source, destination, member, context) => context.GetReferenceObject<StructuralCurveMember>(source.ReferenceMemberName)));

			// Member2D prefers the varying-thickness name whenever it is not blank and otherwise
			// falls back to the constant-thickness name. Edge is shifted down by one only when no
			// internal edge name is set, so an edge of 3 becomes 2; with an internal edge name it
			// is set to -1.
			CreateMap<BimPlusStructuralCurveLoadBase<TDirection>, CurveStructuralReferenceOnEdge>()
				.ForMember(instance => instance.Member2D,
				           opt => opt.MapFrom((source, destination, member, context) =>
					           string.IsNullOrWhiteSpace(source.Member2DVaryingName) ? context.GetReferenceObject<StructuralSurfaceMember>(source.Member2DName) : context.GetReferenceObject<StructuralSurfaceMember>(source.Member2DVaryingName)))
				.ForMember(instance => instance.InternalEdge,
				           opt => opt.MapFrom((source, destination, member, context) => context.SafeGetReferenceObject<StructuralCurveEdge>(source.InternalEdgeName)))
				.ForMember(instance => instance.Edge, opt => opt.MapFrom(source => string.IsNullOrWhiteSpace(source.InternalEdgeName) ? (int?)source.Edge - 1 : -1));

			// Ribs are looked up by ReferenceMemberRibName, not by the ReferenceMemberName that
			// beam references use.
			CreateMap<BimPlusStructuralCurveLoadBase<TDirection>, CurveStructuralReferenceOnRib>()
				.ForMember(instance => instance.ReferenceMember,
				           opt => opt.MapFrom((source, destination, member, context) => context.GetReferenceObject<StructuralCurveMemberRib>(source.ReferenceMemberRibName)));

			// The edge number here is always shifted down by one, with no -1 case, because opening
			// references have no internal edge.
			CreateMap<BimPlusStructuralCurveLoadBase<TDirection>, CurveStructuralReferenceOnOpeningEdge>()
				.ForMember(instance => instance.Opening,
				           opt => opt.MapFrom((source, destination, member, context) => context.GetReferenceObject<StructuralSurfaceMemberOpening>(source.Member2DOpeningName)))
				.ForMember(instance => instance.Edge, opt => opt.MapFrom(source => (int?)source.Edge - 1));

			// The subregion is resolved from Member2DRegionName, and its edge gets the same shift
			// by one as an opening edge.
			CreateMap<BimPlusStructuralCurveLoadBase<TDirection>, CurveStructuralReferenceOnSubregionEdge>()
				.ForMember(instance => instance.Subregion,
				           opt => opt.MapFrom((source, destination, member, context) => context.GetReferenceObject<StructuralSurfaceMemberRegion>(source.Member2DRegionName)))
				.ForMember(instance => instance.Edge, opt => opt.MapFrom(source => (int?)source.Edge - 1));

			// The reverse map validates against source members (MemberList.Source). Reference
			// members are resolved by name from objects already registered in the context.
			CreateMap<StructuralCurveActionAbstract<TDirection, TValue>, BimPlusStructuralCurveLoadBase<TDirection>>(MemberList.Source)
				.ForMember(instance => instance.LoadCase,
				           opt => opt.MapFrom((source, destination, member, context) => context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name)))
				.ForMember(instance => instance.Type, opt => opt.MapFrom(source => source.Type.Value))
				.ForMember(instance => instance.TypeOther, opt => opt.MapFrom(source => (int)source.Type.Value == int.MaxValue ? source.Type.ToString() : null));
		}

		/// <summary>
		/// Resolves the platform object of the requested type that a line load's reference points
		/// at, looked up by the referenced element's name. Unknown reference types throw
		/// ModelExchangerException.
		/// </summary>
		protected TReferenceObject GetReferenceObject<TReferenceObject>(ICurveStructuralReference structuralReference, ResolutionContext context)
			where TReferenceObject : IBimPlusObject
		{
			// Type patterns test the concrete reference class. A null reference matches no case
			// and reaches the exception at the end.
			switch (structuralReference)
			{
				// The caller chooses TReferenceObject, so this branch returns whatever object of
				// that type is registered under the beam's member name.
				case CurveStructuralReferenceOnBeam referenceOnBeam:
					// ReferenceMember is dereferenced directly, so a beam reference needs a
					// member.
					return context.GetReferenceObject<TReferenceObject>(referenceOnBeam.ReferenceMember.Name);

				// Callers can request each surface type and the internal edge separately for the
				// same reference and then fill only the results that are not default.
				case CurveStructuralReferenceOnEdge referenceOnFaceEdge:
					// The analysis model has one surface type, but the platform splits constant
					// and varying thickness. Exactly one of these two lookups returns an object;
					// the other returns default, so only the matching platform reference is
					// filled.
					if (typeof(TReferenceObject) == typeof(BimPlusStructuralSurfaceMember))
						return referenceOnFaceEdge.Member2D.Thickness.Distribution == SurfaceDistributionVarying.Constant ? context.GetReferenceObject<TReferenceObject>(referenceOnFaceEdge.Member2D.Name) : default(TReferenceObject);
					else if (typeof(TReferenceObject) == typeof(BimPlusStructuralSurfaceMemberVarying))
						return referenceOnFaceEdge.Member2D.Thickness.Distribution != SurfaceDistributionVarying.Constant ? context.GetReferenceObject<TReferenceObject>(referenceOnFaceEdge.Member2D.Name) : default(TReferenceObject);
					else if (typeof(TReferenceObject) == typeof(BimPlusStructuralCurveEdge))
						return context.SafeGetReferenceObject<TReferenceObject>(referenceOnFaceEdge.InternalEdge?.Name);

					// Any other requested type for an edge reference falls through to the
					// exception below.
					break;
				// Ribs are resolved the same way as beams, using the rib member's name.
				case CurveStructuralReferenceOnRib referenceOnRib:
					// The lookup uses the rib member's name and the requested platform type.
					return context.GetReferenceObject<TReferenceObject>(referenceOnRib.ReferenceMember.Name);

				// An opening edge reference resolves to the opening itself, not to a surface
				// member.
				case CurveStructuralReferenceOnOpeningEdge referenceOnOpeningEdge:
					// The opening's name is the lookup key, so the opening must be resolvable in
					// the context under that name.
					return context.GetReferenceObject<TReferenceObject>(referenceOnOpeningEdge.Opening.Name);

				// A subregion edge reference resolves to the subregion object named in the
				// analysis model.
				case CurveStructuralReferenceOnSubregionEdge referenceOnMember2DSubregionEdge:
					// The subregion's name is the lookup key.
					return context.GetReferenceObject<TReferenceObject>(referenceOnMember2DSubregionEdge.Subregion.Name);
			}

			// The method gets here for a null reference, for an unmatched reference class, or for
			// an edge reference when the requested type is none of the three it handles.
			throw new ModelExchangerException("Unsupported structural reference type when mapping ADM->BIM for line load", new NotSupportedException());
		}
	}
}
