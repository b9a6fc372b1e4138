/*
 * Maps structural curve connections to Excel rows and back, with one start and end point pair on
 * the Excel side. Going to Excel, the coordinate definition picks the relative or absolute pair.
 * Coming back, the definition is restored first and then decides which pair is filled and which
 * stays null.
 */
using AutoMapper;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;

using SAF.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    /// <summary>
    /// The <see cref="Profile"/> for the mapping between <see cref="StructuralCurveConnection"/> and <see cref="ExcelStructuralCurveConnection"/>
    /// </summary>
    /// <seealso cref="Profile" />
    public sealed class StructuralCurveConnectionProfile
        : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralCurveConnectionProfile"/> class.
        /// </summary>
        public StructuralCurveConnectionProfile()
        {
            // The casts to object let both branches of each conditional share one type, because
            // relative and absolute points differ in type; for a Relative connection, StartPoint
            // gets StartPointRelative and StartPointAbsolute is ignored.
            this.CreateMap<StructuralCurveConnection, ExcelStructuralCurveConnection>()
                .ForMember(dest => dest.StartPoint, opt => opt.MapFrom(src => src.CoordinateDefinition == CoordinateDefinition.Relative ? (object)src.StartPointRelative : (object)src.StartPointAbsolute))
                .ForMember(dest => dest.EndPoint, opt => opt.MapFrom(src => src.CoordinateDefinition == CoordinateDefinition.Relative ? (object)src.EndPointRelative : (object)src.EndPointAbsolute))
                .ReverseMap()
                .ForMember(
                    dest => dest.CoordinateDefinition,
                    opt =>
                    {
                        // Order 0 copies CoordinateDefinition before the point members at order 1,
                        // because their lambdas read it from the destination; mapped later, they
                        // would see its default instead of the row's value.
                        opt.SetMappingOrder(0);
                    })
                .ForMember(
                    dest => dest.StartPointRelative,
                    opt =>
                    {
                        opt.SetMappingOrder(1);
                        // Only one pair ends up set: for a Relative row, StartPoint is cast to
                        // double? and stored here, while StartPointAbsolute becomes null.
                        opt.MapFrom(
                            (src, dest) =>
                                dest.CoordinateDefinition == CoordinateDefinition.Relative
                                    ? (double?)src.StartPoint
                                    : (double?)null);
                    })
                .ForMember(
                    dest => dest.EndPointRelative,
                    opt =>
                    {
                        opt.SetMappingOrder(1);
                        // As with the start point, this is filled only for Relative rows and is
                        // null otherwise.
                        opt.MapFrom((src, dest) =>
                            dest.CoordinateDefinition == CoordinateDefinition.Relative
                                ? (double?)src.EndPoint
                                : (double?)null);
                    })
                .ForMember(
                    dest => dest.StartPointAbsolute,
                    opt =>
                    {
                        opt.SetMappingOrder(1);
                        // For Absolute rows the Excel start point is cast to a UnitsNet Length;
                        // for Relative rows this is null.
                        opt.MapFrom((src, dest) =>
                            dest.CoordinateDefinition == CoordinateDefinition.Absolute
                                ? (UnitsNet.Length?)src.StartPoint
                                : (UnitsNet.Length?)null);
                    })
                .ForMember(
                    dest => dest.EndPointAbsolute,
                    opt =>
                    {
                        opt.SetMappingOrder(1);
                        // The end point mirrors the start point, so each row fills matching start
                        // and end fields.
                        opt.MapFrom((src, dest) =>
                            dest.CoordinateDefinition == CoordinateDefinition.Absolute
                                ? (UnitsNet.Length?)src.EndPoint
                                : (UnitsNet.Length?)null);
                    });
        }
    }
}
