/*
 * Defines AutoMapper mappings in both directions between Excel line-load rows and analysis-model
 * curve actions for five kinds of structural reference: beam, rib, edge, opening edge and
 * subregion edge. Excel rows bound for the abstract action type go through a type converter.
 * Analysis-model actions going back to Excel share one base map that picks the point columns and
 * the scalar value, and Include ties that base map to each concrete generic action type.
 * Per-reference pairs come from two helper methods, and each call site then fills in only the
 * reference-name and edge columns that its reference kind uses.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.Excel.Conversion.Implementation.TypeConverters;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Loads;
using SAF.DataAccess.Models.Subtypes;
using System.Linq.Expressions;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
	/// <summary>
	/// Builds the mappings between Excel line loads and the ADM equivalent.
	/// </summary>
	public sealed class StructuralCurveActionProfile : Profile
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="StructuralCurveActionProfile"/> class.
		/// </summary>
		public StructuralCurveActionProfile()
		{
			//convert basic attributes of structural curve action
			//Note: We force a type converter as the mapping otherwise would change the class to a basic load action
			this.CreateMap<ExcelStructuralCurveAction, StructuralCurveActionAbstract<ActionDirection, UnitsNet.ForcePerLength>>()
				.ConvertUsing<StructuralCurveActionTypeConverter>();
			// MemberList.None turns off AutoMapper's check that every Excel member is mapped,
			// because the member list differs by reference kind. Both point branches are cast to
			// object so the conditional operator has one type; when CoordinateDefinition equals
			// zero the relative points are written, and any other value writes the absolute ones.
			this.CreateMap<StructuralCurveActionAbstract<ActionDirection, UnitsNet.ForcePerLength>, ExcelStructuralCurveAction>()
				.ValidateMemberList(MemberList.None)
				.ForMember(dest => dest.EndPoint, opt => opt.MapFrom(src => src.CoordinateDefinition == 0 ? (object)src.EndPointRelative : (object)src.EndPointAbsolute))
				.ForMember(dest => dest.StartPoint, opt => opt.MapFrom(src => src.CoordinateDefinition == 0 ? (object)src.StartPointRelative : (object)src.StartPointAbsolute))
				.ForMember(dest => dest.Value, opt =>
				{
					// A vector-direction load keeps its magnitude in the direction-vector
					// components, so the single Value column is left null for it; for every other
					// direction Value1 is copied.
					opt.MapFrom(src => src.Direction != ActionDirection.Vector
						? src.Value1
						: null as UnitsNet.ForcePerLength?);
				})
				.Include<global::ModelExchanger.AnalysisDataModel.Loads.StructuralCurveAction<global::ModelExchanger.AnalysisDataModel.StructuralReferences.Curves.CurveStructuralReferenceOnRib>, global::SAF.DataAccess.Models.Loads.ExcelStructuralCurveAction>()
				.Include<global::ModelExchanger.AnalysisDataModel.Loads.StructuralCurveAction<global::ModelExchanger.AnalysisDataModel.StructuralReferences.Curves.CurveStructuralReferenceOnBeam>, global::SAF.DataAccess.Models.Loads.ExcelStructuralCurveAction>()
				.Include<global::ModelExchanger.AnalysisDataModel.Loads.StructuralCurveAction<global::ModelExchanger.AnalysisDataModel.StructuralReferences.Curves.CurveStructuralReferenceOnEdge>, global::SAF.DataAccess.Models.Loads.ExcelStructuralCurveAction>()
				.Include<global::ModelExchanger.AnalysisDataModel.Loads.StructuralCurveAction<global::ModelExchanger.AnalysisDataModel.StructuralReferences.Curves.CurveStructuralReferenceOnOpeningEdge>, global::SAF.DataAccess.Models.Loads.ExcelStructuralCurveAction>()
				.Include<global::ModelExchanger.AnalysisDataModel.Loads.StructuralCurveAction<global::ModelExchanger.AnalysisDataModel.StructuralReferences.Curves.CurveStructuralReferenceOnSubregionEdge>, global::SAF.DataAccess.Models.Loads.ExcelStructuralCurveAction>();

			//beam
			this.CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnBeam>();
			// A ForMember call on the returned expression replaces the helper's Ignore for that
			// member, so only the beam map fills the Member column.
			this.CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnBeam>()
				.ForMember(dest => dest.Member, opt => opt.MapFrom(source => source.StructuralReference.ReferenceMember.Name));

			//rib
			this.CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnRib>();
			// Only the rib map sets MemberRib, again overriding the helper's Ignore.
			this.CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnRib>()
				.ForMember(dest => dest.MemberRib, opt => opt.MapFrom(source => source.StructuralReference.ReferenceMember.Name));

			//edge
			this.CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnEdge>()
				.ForMember(dest => dest.ForceAction, opt => opt.MapFrom(src => CurveForceAction.Edge))
				;
			// The model's edge index is shifted to the one-based Excel column; for example, 0
			// becomes 1 and 3 becomes 4. An index of -1 is written as an empty cell instead of 0.
			// ForceAction becomes InternalEdge whenever an internal edge is referenced, and Edge
			// otherwise.
			this.CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnEdge>()
				.ForMember(dest => dest.Member2D, opt => opt.MapFrom(source => source.StructuralReference.Member2D.Name))
				.ForMember(dest => dest.Edge, opt => opt.MapFrom(source => source.StructuralReference.Edge == -1 ? (int?)null : source.StructuralReference.Edge + 1))
				.ForMember(dest => dest.InternalEdge, opt => opt.MapFrom(source => source.StructuralReference.InternalEdge))
				.ForMember(dest => dest.ForceAction, opt => opt.MapFrom(src => src.StructuralReference.InternalEdge != null ? ExcelCurveForceAction.InternalEdge : ExcelCurveForceAction.Edge));

			//opening edge
			this.CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnOpeningEdge>();
			// Only the opening name and the shifted edge index are written here; for example, a
			// model edge of 2 appears as 3 in Excel.
			this.CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnOpeningEdge>()
				.ForMember(dest => dest.Member2DOpening, opt => opt.MapFrom(src => src.StructuralReference.Opening.Name))
				.ForMember(dest => dest.Edge, opt => opt.MapFrom(src => src.StructuralReference.Edge + 1));

			//subregion edge
			this.CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnSubregionEdge>();
			// Subregion edges use the same one-based shift as opening edges, with the subregion
			// name going to Member2DRegion.
			this.CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnSubregionEdge>()
				.ForMember(dest => dest.Member2DRegion, opt => opt.MapFrom(src => src.StructuralReference.Subregion.Name))
				.ForMember(dest => dest.Edge, opt => opt.MapFrom(src => src.StructuralReference.Edge + 1));
		}

		/// <summary>
		/// The structural reference and all four point members are ignored, so this map leaves them
		/// unset. The flat DirectionVectorX/Y/Z and X2/Y2/Z2 members are read from the Excel row's
		/// two vector objects. The expression is returned so callers can chain extra member rules.
		/// </summary>
		private IMappingExpression<ExcelStructuralCurveAction, StructuralCurveAction<TReference>> CreateMappingFromExcelToAdmFor<TReference>() where TReference : class, ICurveStructuralReference
		{
			return this.CreateMap<ExcelStructuralCurveAction, StructuralCurveAction<TReference>>()
.ForMember(dest => dest.StructuralReference, opt => opt.Ignore())
				.ForMember(dest => dest.StartPointRelative, opt => opt.Ignore())
				.ForMember(dest => dest.EndPointRelative, opt => opt.Ignore())
				.ForMember(dest => dest.StartPointAbsolute, opt => opt.Ignore())
				.ForMember(dest => dest.EndPointAbsolute, opt => opt.Ignore())
				.ForMember(dest => dest.DirectionVectorX, opt => opt.MapFrom(src => src.DirectionVector.X))
				.ForMember(dest => dest.DirectionVectorY, opt => opt.MapFrom(src => src.DirectionVector.Y))
				.ForMember(dest => dest.DirectionVectorZ, opt => opt.MapFrom(src => src.DirectionVector.Z))
				.ForMember(dest => dest.DirectionVectorX2, opt => opt.MapFrom(src => src.DirectionVector2.X))
				.ForMember(dest => dest.DirectionVectorY2, opt => opt.MapFrom(src => src.DirectionVector2.Y))
				.ForMember(dest => dest.DirectionVectorZ2, opt => opt.MapFrom(src => src.DirectionVector2.Z))
				;
		}

		/// <summary>
		/// Every reference-name column, InternalEdge and Edge are ignored by default, so each
		/// reference kind's call site only has to turn on its own columns. The six flat model
		/// components are regrouped into two new ExcelLoadDirectionVector objects.
		/// </summary>
		private IMappingExpression<StructuralCurveAction<TReference>, ExcelStructuralCurveAction> CreateMappingFromAdmToExcelFor<TReference>() where TReference : class, ICurveStructuralReference
		{
			return this.CreateMap<StructuralCurveAction<TReference>, ExcelStructuralCurveAction>()
				.ForMember(dest => dest.Member, opt => opt.Ignore())
				.ForMember(dest => dest.MemberRib, opt => opt.Ignore())
				.ForMember(dest => dest.Member2D, opt => opt.Ignore())
				.ForMember(dest => dest.Member2DOpening, opt => opt.Ignore())
				.ForMember(dest => dest.Member2DRegion, opt => opt.Ignore())
				.ForMember(dest => dest.InternalEdge, opt => opt.Ignore())
				.ForMember(dest => dest.Edge, opt => opt.Ignore())
				.ForMember(dest => dest.DirectionVector, opt => opt.MapFrom(src => new ExcelLoadDirectionVector<UnitsNet.ForcePerLength>()
				{
					X = src.DirectionVectorX,
					Y = src.DirectionVectorY,
					Z = src.DirectionVectorZ,
				}))
				.ForMember(dest => dest.DirectionVector2, opt => opt.MapFrom(src => new ExcelLoadDirectionVector<UnitsNet.ForcePerLength>()
				{
					X = src.DirectionVectorX2,
					Y = src.DirectionVectorY2,
					Z = src.DirectionVectorZ2,
				}));
		}
	}
}
