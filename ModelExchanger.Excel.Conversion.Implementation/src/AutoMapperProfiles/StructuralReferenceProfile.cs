/*
 * Configures AutoMapper maps that turn spreadsheet point and curve structural references into the
 * analysis model's reference types, with Include chains on the interface maps choosing the
 * concrete destination. For point references on beams, one position and one delta are split into
 * relative or absolute fields by the private helpers below, keyed on the coordinate definition,
 * and point maps also map back. Curve references shift edge numbers down by one and resolve their
 * host members, going through an internal edge when no surface member is given. Curve maps are
 * one-way.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Interfaces;
using SAF.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles
{
    public sealed class StructuralReferenceProfile : Profile
    {
        #region Methods  Constructor

        public StructuralReferenceProfile()
        {
            // Include lets a map requested against the interface build one of the two listed
            // concrete types, and ReverseMap also registers the opposite direction.
            CreateMap<IExcelPointStructuralReference, IPointStructuralReference>()
                .Include<IExcelPointStructuralReference, PointStructuralReferenceOnBeam>()
                .Include<IExcelPointStructuralReference, PointStructuralReferenceOnPoint>()
                .ReverseMap();

            // Point action and point moment rows both reuse this map. Only one field of each
            // relative/absolute pair is filled: a relative row with PositionX 0.5 sets
            // RelativePositionX to 0.5 and leaves AbsolutePositionX null. Extent is always Full,
            // whatever the source holds.
            CreateMap<IExcelPointStructuralReference, PointStructuralReferenceOnBeam>()
                .Include<ExcelStructuralPointAction, PointStructuralReferenceOnBeam>()
                .Include<ExcelStructuralPointMoment, PointStructuralReferenceOnBeam>()
                .ForMember(dest => dest.RelativePositionX, opt => opt.MapFrom(src => MapRelativePositionX(src)))
                .ForMember(dest => dest.AbsolutePositionX, opt => opt.MapFrom(src => MapAbsolutePositionX(src)))
                .ForMember(dest => dest.RelativeDeltaX, opt => opt.MapFrom(src => MapRelativeDeltaX(src)))
                .ForMember(dest => dest.AbsoluteDeltaX, opt => opt.MapFrom(src => MapAbsoluteDeltaX(src)))
                .ForMember(dest => dest.Extent, opt => opt.MapFrom(src => ExtentOfForceOnBeam.Full))
                .ReverseMap();

            CreateMap<IExcelPointStructuralReference, PointStructuralReferenceOnPoint>()
                .ReverseMap();


            // Unlike the point maps, these curve maps have no ReverseMap, so only the
            // spreadsheet-to-model direction is configured.
            CreateMap<IExcelCurveStructuralReference, ICurveStructuralReference>()
                .Include<IExcelCurveStructuralReference, CurveStructuralReferenceOnEdge>()
                .Include<IExcelCurveStructuralReference, CurveStructuralReferenceOnRib>()
                .Include<IExcelCurveStructuralReference, CurveStructuralReferenceOnBeam>()
                .Include<IExcelCurveStructuralReference, CurveStructuralReferenceOnOpeningEdge>()
                .Include<IExcelCurveStructuralReference, CurveStructuralReferenceOnSubregionEdge>();

            // Edge is shifted down by one, so a sheet value of 3 becomes 2. The subregion map
            // below applies the same shift.
            CreateMap<IExcelCurveStructuralReference, CurveStructuralReferenceOnOpeningEdge>()
                .ForMember(destination => destination.Edge, opt => opt.MapFrom(src => src.Edge - 1))
                .ForMember(destination => destination.Opening, opt => opt.MapFrom(src => src.Member2DOpening));

            CreateMap<IExcelCurveStructuralReference, CurveStructuralReferenceOnSubregionEdge>()
                .ForMember(destination => destination.Edge, opt => opt.MapFrom(src => src.Edge - 1))
                .ForMember(destination => destination.Subregion, opt => opt.MapFrom(src => src.Member2DRegion));

            // Edge becomes -1 whenever an internal edge is set; otherwise it is the sheet value
            // minus one, so edge 1 maps to 0.
            CreateMap<IExcelCurveStructuralReference, CurveStructuralReferenceOnEdge>()
                .ForMember(dest => dest.Member2D, opt => opt.MapFrom((src, dest, member, context) =>
                                                                     {
                                                                         // When only an internal edge is given, the context
                                                                         // lookup returns its StructuralCurveEdge, and that
                                                                         // edge's Member2D is used. In every other case
                                                                         // Member2D is looked up directly as a
                                                                         // StructuralSurfaceMember.
                                                                         if (src.InternalEdge != null &&
                                                                             src.Member2D == null)
                                                                         {
                                                                             var edge =
                                                                                 context.GetReferenceObject<
                                                                                     StructuralCurveEdge>(src
                                                                                         .InternalEdge);
                                                                             return edge.Member2D;
                                                                         }
                                                                         return context.GetReferenceObject<
                                                                             StructuralSurfaceMember>(
                                                                             src.Member2D);
                                                                     }))
                .ForMember(dest => dest.InternalEdge, opt => opt.MapFrom(src => src.InternalEdge))
                .ForMember(dest => dest.Edge, opt => opt.MapFrom(src => src.InternalEdge != null ? -1 : src.Edge - 1));

            // Beam and rib references differ only in which source member fills ReferenceMember:
            // Member here, MemberRib below.
            CreateMap<IExcelCurveStructuralReference, CurveStructuralReferenceOnBeam>()
                .ForMember(dest => dest.ReferenceMember, opt => opt.MapFrom(src => src.Member));

            CreateMap<IExcelCurveStructuralReference, CurveStructuralReferenceOnRib>()
                .ForMember(dest => dest.ReferenceMember, opt => opt.MapFrom(src => src.MemberRib));
        }

        /// <summary>
        /// Each of these four helpers returns the source value only when the coordinate definition
        /// matches its kind, and null otherwise. A definition that is neither Relative nor Absolute
        /// leaves all four fields null.
        /// </summary>
        private static double? MapRelativePositionX(IExcelPointStructuralReference reference)
        {
            return reference.CoordinateDefinition == ExcelCoordinateDefinition.Relative ? reference.PositionX : (double?) null;
        }

        private static Length? MapAbsolutePositionX(IExcelPointStructuralReference reference)
        {
            return reference.CoordinateDefinition == ExcelCoordinateDefinition.Absolute ? reference.PositionX : (Length?) null;
        }

        private static double? MapRelativeDeltaX(IExcelPointStructuralReference reference)
        {
            return reference.CoordinateDefinition == ExcelCoordinateDefinition.Relative ? reference.DeltaX : (double?) null;
        }

        private static Length? MapAbsoluteDeltaX(IExcelPointStructuralReference reference)
        {
            return reference.CoordinateDefinition == ExcelCoordinateDefinition.Absolute ? reference.DeltaX : (Length?)null;
        }

        #endregion
    }
}
