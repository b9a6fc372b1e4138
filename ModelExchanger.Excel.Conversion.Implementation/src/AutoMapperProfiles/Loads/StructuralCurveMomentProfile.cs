/*
 * Sets up AutoMapper maps in both directions between Excel curve-moment rows and analysis-model
 * curve moments on beams, ribs, edges, opening edges and subregion edges. Excel rows requested as
 * the abstract action type go through a type converter. The reverse base map picks relative or
 * absolute points and passes those rules to five concrete maps through Include. Each per-reference
 * pair is built from two generic helpers that ignore all reference-specific members. Each pair
 * then re-enables only the Excel column that names its own reference.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.Excel.Conversion.Implementation.TypeConverters;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    /// <summary>
    ///     Mapping for the <see cref="ExcelStructuralCurveMoment" />
    /// </summary>
    public sealed class StructuralCurveMomentProfile : Profile
    {
        /// <summary>
        ///     Creates a new instance of the <see cref="StructuralCurveMomentProfile" />
        /// </summary>
        public StructuralCurveMomentProfile()
        {
            // A request for the abstract action type from an Excel row is handed wholly to
            // StructuralCurveMomentTypeConverter, so the member rules in this profile play no part
            // in that conversion.
            CreateMap<
                    ExcelStructuralCurveMoment,
                    StructuralCurveActionAbstract<MomentDirection,
                        UnitsNet.TorquePerLength>>()
                .ConvertUsing<StructuralCurveMomentTypeConverter>();
            // A CoordinateDefinition of 0 selects the relative start and end points, and any other
            // value selects the absolute ones. Both branches are cast to object so the conditional
            // has one type. The Include calls let each concrete moment map inherit these point
            // rules, and MemberList.None turns off the unmapped-member check for this map.
            CreateMap<
                    StructuralCurveActionAbstract<MomentDirection,
                        UnitsNet.TorquePerLength>,
                    ExcelStructuralCurveMoment>()
                .ValidateMemberList(MemberList.None)
                .ForMember(dest => dest.EndPoint,
                    opt => opt.MapFrom(src => src.CoordinateDefinition == 0 ? (object) src.EndPointRelative : (object) src.EndPointAbsolute))
                .ForMember(dest => dest.StartPoint,
                    opt => opt.MapFrom(src => src.CoordinateDefinition == 0 ? (object) src.StartPointRelative : (object) src.StartPointAbsolute))
                .Include<StructuralCurveMoment<CurveStructuralReferenceOnRib>, ExcelStructuralCurveMoment>()
                .Include<StructuralCurveMoment<CurveStructuralReferenceOnBeam>, ExcelStructuralCurveMoment>()
                .Include<StructuralCurveMoment<CurveStructuralReferenceOnEdge>, ExcelStructuralCurveMoment>()
                .Include<StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge>, ExcelStructuralCurveMoment>()
                .Include<StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge>, ExcelStructuralCurveMoment>();


            // For beams, the Member column receives the name of the referenced member.
            CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnBeam>();
            CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnBeam>()
                .ForMember(dest => dest.Member,
                    opt => opt.MapFrom(source => source.StructuralReference.ReferenceMember.Name));

            CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnRib>();
            // Ribs use the same rule as beams, but the name goes into MemberRib.
            CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnRib>()
                .ForMember(dest => dest.MemberRib,
                    opt => opt.MapFrom(source => source.StructuralReference.ReferenceMember.Name));

            // Every edge row imported from Excel gets CurveForceAction.Edge, whatever the row
            // holds. On export, an Edge of -1 becomes an empty cell and any other value is shifted
            // up by one, so 0 becomes 1. ForceAction becomes OnInternalEdge when InternalEdge is
            // set, and OnEdge otherwise.
            CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnEdge>()
                .ForMember(dest => dest.ForceAction, opt => opt.MapFrom(src => CurveForceAction.Edge));
            CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnEdge>()
                .ForMember(dest => dest.Member2D, opt => opt.MapFrom(source => source.StructuralReference.Member2D.Name))
                .ForMember(dest => dest.Edge,
                    opt => opt.MapFrom(source => source.StructuralReference.Edge == -1
                        ? (int?) null
                        : (source.StructuralReference.Edge + 1)))
                .ForMember(dest => dest.InternalEdge,
                    opt => opt.MapFrom(source => source.StructuralReference.InternalEdge))
                .ForMember(dest => dest.ForceAction, opt => opt.MapFrom(src => src.StructuralReference.InternalEdge != null
                    ? ExcelCurveForceAction.OnInternalEdge
                    : ExcelCurveForceAction.OnEdge));

            CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnOpeningEdge>();
            // Opening edges use the same -1 to null rule and the same plus-one shift as surface
            // edges, and the opening's name fills Member2DOpening.
            CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnOpeningEdge>()
                .ForMember(dest => dest.Member2DOpening,
                    opt => opt.MapFrom(src => src.StructuralReference.Opening.Name))
                .ForMember(dest => dest.Edge,
                    opt => opt.MapFrom(source => source.StructuralReference.Edge == -1
                        ? (int?) null
                        : source.StructuralReference.Edge + 1));

            CreateMappingFromExcelToAdmFor<CurveStructuralReferenceOnSubregionEdge>();
            // Subregion edges repeat that Edge rule and write the subregion's name to
            // Member2DRegion.
            CreateMappingFromAdmToExcelFor<CurveStructuralReferenceOnSubregionEdge>()
                .ForMember(dest => dest.Member2DRegion,
                    opt => opt.MapFrom(src => src.StructuralReference.Subregion.Name))
                .ForMember(dest => dest.Edge,
                    opt => opt.MapFrom(source => source.StructuralReference.Edge == -1
                        ? (int?) null
                        : source.StructuralReference.Edge + 1));
        }

        /// <summary>
        /// The Excel-to-model map ignores the reference and all four point members, so AutoMapper
        /// neither fills nor validates them here. Callers may chain extra ForMember rules onto the
        /// expression it returns.
        /// </summary>
        private IMappingExpression<ExcelStructuralCurveMoment, StructuralCurveMoment<TReference>>
            CreateMappingFromExcelToAdmFor<TReference>()
            where TReference : class, ICurveStructuralReference
        {
            return CreateMap<ExcelStructuralCurveMoment, StructuralCurveMoment<TReference>>()
                .ForMember(dest => dest.StructuralReference, opt => opt.Ignore())
                .ForMember(dest => dest.StartPointRelative, opt => opt.Ignore())
                .ForMember(dest => dest.EndPointRelative, opt => opt.Ignore())
                .ForMember(dest => dest.StartPointAbsolute, opt => opt.Ignore())
                .ForMember(dest => dest.EndPointAbsolute, opt => opt.Ignore());
        }


        /// <summary>
        /// The model-to-Excel map ignores every reference-specific column and Edge. Each caller
        /// then adds ForMember only for the columns that fit its reference type, and that later
        /// rule replaces the Ignore for the same member.
        /// </summary>
        private IMappingExpression<StructuralCurveMoment<TReference>, ExcelStructuralCurveMoment>
            CreateMappingFromAdmToExcelFor<TReference>()
            where TReference : class, ICurveStructuralReference
        {
            return CreateMap<StructuralCurveMoment<TReference>, ExcelStructuralCurveMoment>()
                .ForMember(dest => dest.Member, opt => opt.Ignore())
                .ForMember(dest => dest.MemberRib, opt => opt.Ignore())
                .ForMember(dest => dest.Member2D, opt => opt.Ignore())
                .ForMember(dest => dest.Member2DOpening, opt => opt.Ignore())
                .ForMember(dest => dest.Member2DRegion, opt => opt.Ignore())
                .ForMember(dest => dest.InternalEdge, opt => opt.Ignore())
                .ForMember(dest => dest.Edge, opt => opt.Ignore());
        }
    }
}
