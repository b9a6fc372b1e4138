/*
 * Registers AutoMapper maps in both directions between the Excel point-action row and the analysis
 * model's point loads carrying a force. Excel rows reach the abstract load base through a custom
 * type converter. The reverse base map includes the on-beam and on-point generic loads, so mapping
 * a base instance uses the concrete map's settings. Each concrete map splits the Excel direction
 * vector into three components on the way in. Its ReverseMap flattens the structural reference
 * into Excel columns and rebuilds the vector.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    using System.Linq;
    using AutoMapper;
    using ModelExchanger.AnalysisDataModel.Loads;
    using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
    using ModelExchanger.Excel.Conversion.Implementation.TypeConverters;
    using SAF.DataAccess.Models.Interfaces;
    using SAF.DataAccess.Models.Loads;
    using SAF.DataAccess.Models.Subtypes;
    using UnitsNet;
    using ExcelModel = SAF.DataAccess.Models;

    /// <inheritdoc cref="Profile" />
    /// <summary>
    /// <see cref="Profile"/> from <see cref="ExcelModel.Loads.ExcelStructuralPointAction"/> to <see cref="StructuralPointAction{T}"/>.
    /// </summary>
    public sealed class StructuralPointActionProfile : Profile
    {
        /// <inheritdoc />
        /// <summary>
        /// Maps <see cref="ExcelModel.Loads.ExcelStructuralPointAction" /> to supported implementations of <see cref="StructuralPointLoadBase{TUnit,TActionDirection}"/>.
        /// </summary>
        public StructuralPointActionProfile()
        {
            // map excel to intermediate implementations.
            this.CreateMap<ExcelStructuralPointAction, StructuralPointLoadBase<Force, ModelExchanger.AnalysisDataModel.Enums.ActionDirection>>()
                .ConvertUsing<StructuralPointActionTypeConverter>();

            // Source validation requires every member of the model load to be mapped or ignored
            // when the configuration is checked.
            this.CreateMap<StructuralPointLoadBase<Force, ModelExchanger.AnalysisDataModel.Enums.ActionDirection>, ExcelStructuralPointAction>()
                .ValidateMemberList(MemberList.Source)
                .Include<StructuralPointAction<PointStructuralReferenceOnBeam>, ExcelStructuralPointAction>()
                .Include<StructuralPointAction<PointStructuralReferenceOnPoint>, ExcelStructuralPointAction>()
                .ForMember(instance => instance.Value, opt =>
                {
                    // Value is written only for non-vector directions and DirectionVector only for
                    // Vector, so a row gets one or the other.
                    opt.Condition(src => src.Direction != ModelExchanger.AnalysisDataModel.Enums.ActionDirection.Vector);
                })
                .ForMember(instance => instance.DirectionVector, opt =>
                {
                    // This condition is the exact inverse of the one on Value.
                    opt.Condition(src => src.Direction == ModelExchanger.AnalysisDataModel.Enums.ActionDirection.Vector);
                });

            // Map Excel To PointStructuralReferenceOnBeam...
            this.CreateMap<ExcelStructuralPointAction, StructuralPointAction<PointStructuralReferenceOnBeam>>()
                .ForMember(dest => dest.StructuralReference, opt =>
                {
                    // The whole Excel row, seen as an IExcelPointStructuralReference, is the
                    // source for the reference; the map registered near the end turns it into a
                    // PointStructuralReferenceOnBeam.
                    opt.MapFrom<IExcelPointStructuralReference>(src => src);
                })
                .ForMember(dest => dest.DirectionVectorX, opt =>
                {
                    // The Excel vector object is split into the model's three separate component
                    // properties.
                    opt.MapFrom(src => src.DirectionVector.X);
                })
                .ForMember(dest => dest.DirectionVectorY, opt =>
                {
                    opt.MapFrom(src => src.DirectionVector.Y);
                })
                .ForMember(dest => dest.DirectionVectorZ, opt =>
                {
                    opt.MapFrom(src => src.DirectionVector.Z);
                })
                .ReverseMap()
                .ForMember(dest => dest.PositionX, opt =>
                {
                    // Both branches are cast to object so the conditional has one type. With
                    // Absolute, AbsolutePositionX is written; with any other definition,
                    // RelativePositionX is written.
                    opt.MapFrom(src =>
                        src.StructuralReference.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? (object)src.StructuralReference.AbsolutePositionX : (object)src.StructuralReference.RelativePositionX);
                })
                .ForMember(dest => dest.DeltaX, opt =>
                {
                    // A delta is only written when the load repeats. With Repeat 3 and a relative
                    // definition, RelativeDeltaX is written; with Repeat 1, DeltaX stays null.
                    opt.MapFrom(src =>
                        src.StructuralReference.Repeat > 1
                            ? (src.StructuralReference.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? (object)src.StructuralReference.AbsoluteDeltaX : (object)src.StructuralReference.RelativeDeltaX)
                            : null);
                })
                .ForMember(dest => dest.CoordinateDefinition, opt =>
                {
                    // The reverse map flattens these reference fields into the row's own columns.
                    opt.MapFrom(src => src.StructuralReference.CoordinateDefinition);
                })
                .ForMember(dest => dest.ReferenceMember, opt =>
                {
                    // Only the member's name goes to the row, not the member object.
                    opt.MapFrom(src => src.StructuralReference.ReferenceMember.Name);
                })
                .ForMember(dest => dest.Origin, opt =>
                {
                    // Copies the reference's origin into the row's Origin column.
                    opt.MapFrom(src => src.StructuralReference.Origin);
                })
                .ForMember(dest => dest.Repeat, opt =>
                {
                    // The same Repeat value also decides above whether DeltaX is written.
                    opt.MapFrom(src => src.StructuralReference.Repeat);
                })
                .ForMember(dest => dest.DirectionVector, opt =>
                {
                    // The three components are gathered back into one Excel vector object,
                    // reversing the split made on import.
                    opt.MapFrom(src => new ExcelLoadDirectionVector<Force>()
                    {
                        X = src.DirectionVectorX, Y = src.DirectionVectorY, Z = src.DirectionVectorZ
                    });
                });

            // Map Excel To PointStructuralReferenceOnPoint...

            this.CreateMap<ExcelStructuralPointAction, StructuralPointAction<PointStructuralReferenceOnPoint>>()
                .ForMember(dest => dest.StructuralReference, opt =>
                {
                    // As for beams, the whole row is the source for the point reference.
                    opt.MapFrom<IExcelPointStructuralReference>(src => src);
                })
                .ForMember(dest => dest.DirectionVectorX, opt =>
                {
                    // The component split here is the same as in the beam map.
                    opt.MapFrom(src => src.DirectionVector.X);
                })
                .ForMember(dest => dest.DirectionVectorY, opt =>
                {
                    // Y comes from the Y part of the Excel vector.
                    opt.MapFrom(src => src.DirectionVector.Y);
                })
                .ForMember(dest => dest.DirectionVectorZ, opt =>
                {
                    // Z comes from the Z part of the Excel vector.
                    opt.MapFrom(src => src.DirectionVector.Z);
                })
                .ReverseMap()
                .ForMember(dest => dest.ReferenceNode, opt =>
                {
                    // A point reference only needs its node's name written back to the row.
                    opt.MapFrom(src => src.StructuralReference.ReferenceNode.Name);
                })
                .ForMember(dest => dest.DirectionVector, opt =>
                {
                    // Rebuilds the Excel vector from the components, as in the beam map.
                    opt.MapFrom(src => new ExcelLoadDirectionVector<Force>()
                    {
                        X = src.DirectionVectorX, Y = src.DirectionVectorY, Z = src.DirectionVectorZ
                    });
                });
            
            // Ignored properties.
            this.CreateMap<ExcelStructuralPointAction, PointStructuralReferenceOnBeam>(MemberList.None);
            // These maps give AutoMapper a route between rows and references; MemberList.None
            // skips unmapped-member checks for them.
            this.CreateMap<PointStructuralReferenceOnBeam, ExcelStructuralPointAction>(MemberList.None);
            // The row-to-point-reference map is the one used by the StructuralReference member of
            // the point map.
            this.CreateMap<ExcelStructuralPointAction, PointStructuralReferenceOnPoint>(MemberList.None);
            // The reverse counterpart is registered even though the point ReverseMap sets
            // ReferenceNode itself.
            this.CreateMap<PointStructuralReferenceOnPoint, ExcelStructuralPointAction>(MemberList.None);
        }
    }
}
