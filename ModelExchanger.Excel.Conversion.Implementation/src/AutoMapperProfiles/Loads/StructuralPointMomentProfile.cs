/*
 * Maps point moment loads between the Excel row type and the analysis model's generic point-load
 * types, in both directions. Excel rows become the base load type through a custom converter.
 * Model loads go back to Excel through maps for the beam-referenced and node-referenced subtypes.
 * Each subtype's nested structural reference is filled from, and flattened back into, the same
 * flat Excel row.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.Excel.Conversion.Implementation.TypeConverters;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Loads;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    public sealed class StructuralPointMomentProfile : Profile
    {
        public StructuralPointMomentProfile()
        {
            // Reading from Excel skips member mapping entirely, so the custom converter alone
            // decides which concrete load and reference type is produced.
            CreateMap<ExcelStructuralPointMoment, StructuralPointLoadBase<Torque, MomentDirection>>()
                .ConvertUsing<StructuralPointMomentTypeConverter>();
            // The Include calls make a map against the base type dispatch to the subtype maps
            // below according to the runtime type; validation is checked against source members
            // rather than Excel columns.
            CreateMap<StructuralPointLoadBase<Torque, MomentDirection>, ExcelStructuralPointMoment>()
                .ValidateMemberList(MemberList.Source)
                .Include<StructuralPointMoment<PointStructuralReferenceOnBeam>, ExcelStructuralPointMoment>()
                .Include<StructuralPointMoment<PointStructuralReferenceOnPoint>, ExcelStructuralPointMoment>();

            // The whole Excel row is passed to the Excel-to-reference map, so the flat columns
            // fill the nested beam reference. On the way back, an Absolute coordinate definition
            // takes the absolute position and delta, and any other value takes the relative ones.
            // The reference member is written as its name.
            CreateMap<ExcelStructuralPointMoment, StructuralPointMoment<PointStructuralReferenceOnBeam>>()
                .ForMember(dest => dest.StructuralReference, opt => opt.MapFrom(src => src))
                .ReverseMap()
                .ForMember(dest => dest.PositionX, opt => opt.MapFrom(src => src.StructuralReference.CoordinateDefinition == CoordinateDefinition.Absolute
                                                                                ? src.StructuralReference.AbsolutePositionX
                                                                                : src.StructuralReference.RelativePositionX))
                .ForMember(dest => dest.DeltaX, opt => opt.MapFrom(src => src.StructuralReference.CoordinateDefinition == CoordinateDefinition.Absolute
                                                                              ? src.StructuralReference.AbsoluteDeltaX
                                                                              : src.StructuralReference.RelativeDeltaX))
                .ForMember(dest => dest.ReferenceMember, opt => opt.MapFrom(src => src.StructuralReference.ReferenceMember.Name))
                .ForMember(dest => dest.CoordinateDefinition, opt => opt.MapFrom(src => src.StructuralReference.CoordinateDefinition))
                .ForMember(dest => dest.Origin, opt => opt.MapFrom(src => src.StructuralReference.Origin))
                .ForMember(dest => dest.Repeat, opt => opt.MapFrom(src => src.StructuralReference.Repeat));

            // Apart from the nested reference, only the reference node needs explicit flattening
            // back to Excel, where it is written as the node's name.
            CreateMap<ExcelStructuralPointMoment, StructuralPointMoment<PointStructuralReferenceOnPoint>>()
                .ForMember(dest => dest.StructuralReference, opt => opt.MapFrom(src => src))
                .ReverseMap()
                .ForMember(dest => dest.ReferenceNode, opt => opt.MapFrom(src => src.StructuralReference.ReferenceNode.Name));
            // Member validation is turned off because the Excel row and the reference each carry
            // members the other lacks.
            CreateMap<ExcelStructuralPointMoment, PointStructuralReferenceOnBeam>(MemberList.None);
            CreateMap<PointStructuralReferenceOnBeam, ExcelStructuralPointMoment>(MemberList.None);

            // Same unvalidated pairing for node references, used by the node-referenced load map
            // above.
            CreateMap<ExcelStructuralPointMoment, PointStructuralReferenceOnPoint>(MemberList.None);
            CreateMap<PointStructuralReferenceOnPoint, ExcelStructuralPointMoment>(MemberList.None);
        }
    }
}
