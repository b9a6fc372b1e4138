/*
 * Registers AutoMapper maps that turn analysis-model curve actions (force per length, referenced
 * to opening edges, ribs, 2D member edges or beams) into BimPlus curve actions and force-span
 * point actions. CreateMaps first runs the base profile's registrations, then declares an
 * abstract-source map that ignores the reference-specific members. Each concrete curve-action map
 * pulls that map in with IncludeBase and fills those members from its own structural reference.
 * Every concrete map sends both load-direction slots through MapDirectionVector, which turns the
 * source's load direction value into the BimPlus coordinate-system enum.
 */
namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
	using System;
	using System.Linq.Expressions;

	using AutoMapper;

	using ModelExchanger.AnalysisDataModel.Enums;
	using ModelExchanger.AnalysisDataModel.Interfaces;
	using ModelExchanger.AnalysisDataModel.Loads;
	using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
	using ModelExchanger.BimPlus.Conversion.Contracts;
	using ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Base;
	using ModelExchanger.BimPlus.DataAccess.Models.Enums;
	using ModelExchanger.BimPlus.DataAccess.Models.Loads;
	using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;

	using UnitsNet;

	using BimPlusEngineeringCoordinateSystem = DataAccess.Models.Loads.BimPlusEngineeringCoordinateSystem;

	public sealed partial class
		BimPlusStructuralCurveActionMappingProfile : BimPlusStructuralCurveLoadBaseMappingProfile<ActionDirection,
			ForcePerLength>
	{
		#region Public methods

		/// <summary>
		///     The map direction vector.
		/// </summary>
		/// <param name="source">
		///     The source.
		/// </param>
		/// <param name="index">
		///     The index.
		/// </param>
		/// <returns>
		///     The <see cref="BimPlusEngineeringCoordinateSystem" />.
		/// </returns>
		public static BimPlusEngineeringCoordinateSystem MapDirectionVector(
			IHasTwoLoadDirectionVectors<ForcePerLength> source,
			int index)
		{
			// Each case assigns result and the default throws, so result is definitely assigned at
			// the return without an initial value.
			BimPlusEngineeringCoordinateSystem result;
			// The index selects the load direction: 2 uses LoadDirection2, any other value uses
			// LoadDirection1.
			switch ((LoadDirection)(index == 2 ? source.LoadDirection2 : source.LoadDirection1))
			{
				// The selected direction value is cast to LoadDirection, and each case maps it to
				// the BimPlus member of the same name; for example, index 2 with LoadDirection2
				// set to GlobalZ returns GlobalZ, while index 1 or any other index reads
				// LoadDirection1.
				case LoadDirection.LocalYz:
					result = BimPlusEngineeringCoordinateSystem.LocalYz;
					break;
				case LoadDirection.LocalXz:
					result = BimPlusEngineeringCoordinateSystem.LocalXz;
					break;
				case LoadDirection.LocalXy:
					result = BimPlusEngineeringCoordinateSystem.LocalXy;
					break;
				case LoadDirection.GlobalXz:
					result = BimPlusEngineeringCoordinateSystem.GlobalXz;
					break;
				case LoadDirection.GlobalXy:
					result = BimPlusEngineeringCoordinateSystem.GlobalXy;
					break;
				case LoadDirection.GlobalYz:
					result = BimPlusEngineeringCoordinateSystem.GlobalYz;
					break;
				case LoadDirection.GlobalZ:
					result = BimPlusEngineeringCoordinateSystem.GlobalZ;
					break;
				case LoadDirection.GlobalX:
					result = BimPlusEngineeringCoordinateSystem.GlobalX;
					break;
				case LoadDirection.GlobalY:
					result = BimPlusEngineeringCoordinateSystem.GlobalY;
					break;
				case LoadDirection.LocalX:
					result = BimPlusEngineeringCoordinateSystem.LocalX;
					break;
				case LoadDirection.LocalY:
					result = BimPlusEngineeringCoordinateSystem.LocalY;
					break;
				case LoadDirection.LocalZ:
					result = BimPlusEngineeringCoordinateSystem.LocalZ;
					break;
				// Any value without a case, including an integer outside the enum's defined
				// members after the cast, throws; the reported parameter name is LoadDirection1
				// even when index 2 selected LoadDirection2.
				default:
					throw new ArgumentOutOfRangeException(nameof(source.LoadDirection1));
			}

			return result;
		}
		#endregion

		#region Methods

		/// <summary>
		/// The create maps.
		/// </summary>
		protected override void CreateMaps()
		{
			// The base curve-load maps are registered first, and this profile's maps are added to
			// the same configuration afterwards.
			base.CreateMaps();

			// Shared map for every curve action: the members ignored here belong to particular
			// reference types, so a derived map that uses IncludeBase must map each one it can
			// supply. For example, the rib map below supplies the name and both eccentricities but
			// leaves BimPlusOpening, BimPlusRegion and BimPlusMemberName ignored.
			this.CreateMap<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
					BimPlusStructuralCurveAction>()
				.ForMember(destination => destination.NameForAddingDataOnSite, opt => opt.Ignore())
				.ForMember(destination => destination.EccentricityY, opt => opt.Ignore())
				.ForMember(destination => destination.EccentricityZ, opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusOpening, opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusSurfaceMemberName,
					opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusRegion, opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusMemberName, opt => opt.Ignore());

			// Member-1D curve actions map to force spans with position, opening and region left
			// unset; the remaining members are matched by AutoMapper's name convention or by maps
			// from the base profile.
			this.CreateMap<StructuralCurveActionOnMember1D,
					BimPlusStructuralPointActionForceSpan>()
				.ForMember(destination => destination.XPosition, opt => opt.Ignore())
				.ForMember(destination => destination.YPosition, opt => opt.Ignore())
				.ForMember(destination => destination.ZPosition, opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusOpening,
					opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusRegion, opt => opt.Ignore());

			// Load values are converted to kilonewtons per meter, so a LoadValue1 of 5000 N/m
			// becomes ActionValue1 = 5. Both distribution fields get the same LoadDistribution.
			// Eccentricity Ey becomes millimeters and Ex is left unset. Direction slot 1 feeds
			// DirectionVectorX and slot 2 feeds DirectionVectorY, and both magnitudes are ignored.
			this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>,
					BimPlusStructuralPointActionForceSpan>()
				.ForMember(destination => destination.EccentricityX, opt => opt.Ignore())
				.ForMember(destination => destination.EccentricityY,
					opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
				.ForMember(destination => destination.ActionMainDirection,
					opt => opt.MapFrom(source => source.ActionDirection))
				.ForMember(destination => destination.ActionValue1,
					opt => opt.MapFrom(source => source.LoadValue1.KilonewtonsPerMeter))
				.ForMember(destination => destination.ActionValue1Distribution,
					opt => opt.MapFrom(src => src.LoadDistribution))
				.ForMember(destination => destination.ActionValue2,
					opt => opt.MapFrom(source => source.LoadValue2.KilonewtonsPerMeter))
				.ForMember(destination => destination.ActionValue2Distribution,
					opt => opt.MapFrom(src => src.LoadDistribution))
				.ForMember(
					destination => destination.DirectionVectorX.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 1)))
				.ForMember(
					destination => destination.DirectionVectorY.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 2)))
				.ForMember(
					destination =>
						destination.DirectionVectorX.LocalCoordinateMagnitude,
					opt => opt.Ignore())
				.ForMember(
					destination =>
						destination.DirectionVectorY.LocalCoordinateMagnitude,
					opt => opt.Ignore())
				.ForMember(destination => destination.XPosition, opt => opt.Ignore())
				.ForMember(destination => destination.YPosition, opt => opt.Ignore())
				.ForMember(destination => destination.ZPosition, opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusOpening,
					opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusRegion, opt => opt.Ignore());

			// An opening-edge action takes its name from the referenced opening, and its hole edge
			// index is Edge plus one, so edge 0 becomes 1. EccentricityZ is not remapped here, so
			// it stays ignored from the included base map.
			this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>,
					BimPlusStructuralCurveAction>()
				.IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
					BimPlusStructuralCurveAction>()
				.ForMember(destination => destination.NameForAddingDataOnSite,
					opt => opt.MapFrom(src => src.StructuralReference.Opening.Name))
				.ForMember(destination => destination.BimPlusHoleEdgeIndex,
					opt => opt.MapFrom(
						src => src.StructuralReference.Edge + 1))
				.ForMember(
					destination => destination.DirectionVectorX.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 1)))
				.ForMember(
					destination => destination.DirectionVectorY.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 2)))
				.ForMember(destination => destination.EccentricityY,
					opt => opt.MapFrom(source => source.EccentricityEy.Millimeters));

			// Rib actions map to force spans with the same positional, opening and region members
			// ignored; everything else relies on convention or other registered maps.
			this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnRib>, BimPlusStructuralPointActionForceSpan>()
				.ForMember(destination => destination.XPosition, opt => opt.Ignore())
				.ForMember(destination => destination.YPosition, opt => opt.Ignore())
				.ForMember(destination => destination.ZPosition, opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusOpening,
					opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusRegion, opt => opt.Ignore());

			// A rib action takes its name from the rib's reference member and converts both
			// eccentricities, Ey and Ez, to millimeters; the opening, surface member and region
			// stay ignored from the base map.
			this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnRib>, BimPlusStructuralCurveAction>()
				.IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
					BimPlusStructuralCurveAction>()
				.ForMember(destination => destination.NameForAddingDataOnSite,
					opt => opt.MapFrom(src => src.StructuralReference.ReferenceMember.Name))
				.ForMember(
					destination => destination.DirectionVectorX.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 1)))
				.ForMember(
					destination => destination.DirectionVectorY.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 2)))
				.ForMember(destination => destination.EccentricityY,
					opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
				.ForMember(destination => destination.EccentricityZ,
					opt => opt.MapFrom(source => source.EccentricityEz.Millimeters));

			// Edge actions map to force spans with positions, opening and region ignored, like the
			// other reference types.
			this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnEdge>,
					BimPlusStructuralPointActionForceSpan>()
				.ForMember(destination => destination.XPosition, opt => opt.Ignore())
				.ForMember(destination => destination.YPosition, opt => opt.Ignore())
				.ForMember(destination => destination.ZPosition, opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusOpening,
					opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusRegion, opt => opt.Ignore());

			// The 2D member's thickness distribution decides where its name goes. Unknown puts it
			// in BimPlusSurfaceMemberName, and any other distribution puts it in BimPlusRegion, so
			// exactly one of the two gets the name and the other is null. Whether InternalEdge is
			// null selects between two shapes: with no internal edge, an Edge of 2 gives hole edge
			// index 3, no name and LoadsOnRuns. With an internal edge, the index is null, the name
			// is the internal edge's name and the type is LoadsOnHolesOnRuns.
			this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnEdge>,
					BimPlusStructuralCurveAction>()
				.IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
					BimPlusStructuralCurveAction>()
				.ForMember(destination => destination.BimPlusSurfaceMemberName,
					opt => opt.MapFrom(source =>
						source.StructuralReference.Member2D.Thickness.Distribution
						!= BimPlusThicknessDistribution.Unknown
							? null
							: source.StructuralReference.Member2D.Name))
				.ForMember(destination => destination.BimPlusRegion,
					opt => opt.MapFrom(source =>
						source.StructuralReference.Member2D.Thickness.Distribution
						== BimPlusThicknessDistribution.Unknown
							? null
							: source.StructuralReference.Member2D.Name))
				.ForMember(destination => destination.BimPlusHoleEdgeIndex,
					opt => opt.MapFrom(
						source => source.StructuralReference.InternalEdge == null
							? (int?)(source.StructuralReference.Edge + 1)
							: null))
				.ForMember(destination => destination.NameForAddingDataOnSite,
					opt => opt.MapFrom(src => src.StructuralReference.InternalEdge == null
						? null
						: src.StructuralReference.InternalEdge.Name))
				.ForMember(destination => destination.ActionType,
					opt => opt.MapFrom(src => src.StructuralReference.InternalEdge != null
						? BimPlusCurveForceAction.LoadsOnHolesOnRuns
						: BimPlusCurveForceAction.LoadsOnRuns))
				.ForMember(
					destination => destination.DirectionVectorX.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 1)))
				.ForMember(
					destination => destination.DirectionVectorY.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 2)))
				.ForMember(destination => destination.EccentricityY,
					opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
				.ForMember(destination => destination.EccentricityZ,
					opt => opt.MapFrom(source => source.EccentricityEz.Millimeters));

			// Beam actions map to force spans with positions, opening and region ignored.
			this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnBeam>,
					BimPlusStructuralPointActionForceSpan>()
				.ForMember(destination => destination.XPosition, opt => opt.Ignore())
				.ForMember(destination => destination.YPosition, opt => opt.Ignore())
				.ForMember(destination => destination.ZPosition, opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusOpening,
					opt => opt.Ignore())
				.ForMember(destination => destination.BimPlusRegion, opt => opt.Ignore());

			// A beam action follows the rib pattern: the name comes from the reference member,
			// both direction slots go through MapDirectionVector, and Ey and Ez are converted to
			// millimeters.
			this.CreateMap<StructuralCurveAction<CurveStructuralReferenceOnBeam>,
					BimPlusStructuralCurveAction>()
				.IncludeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>,
					BimPlusStructuralCurveAction>()
				.ForMember(destination => destination.NameForAddingDataOnSite,
					opt => opt.MapFrom(src => src.StructuralReference.ReferenceMember.Name))
				.ForMember(
					destination => destination.DirectionVectorX.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 1)))
				.ForMember(
					destination => destination.DirectionVectorY.LocalCoordinateOrientation,
					opt => opt.MapFrom(
						source => MapDirectionVector(source, 2)))
				.ForMember(destination => destination.EccentricityY,
					opt => opt.MapFrom(source => source.EccentricityEy.Millimeters))
				.ForMember(destination => destination.EccentricityZ,
					opt => opt.MapFrom(source => source.EccentricityEz.Millimeters));
		}

		#endregion
	}
}
