/*
 * Registers AutoMapper maps that convert BimPlus point moment loads to and from analysis-model
 * point moments. On the analysis side, a moment is referenced either on a beam or on a point
 * connection. BimPlus-to-analysis mapping of the generic base goes through a custom type
 * converter. Analysis-to-BimPlus mapping of the base is passed on through Include to the reverse
 * maps of the two concrete moment types. Load cases, members and nodes are not mapped anew but
 * resolved by name through GetReferenceObject on the mapping context. The load type travels as an
 * enum value plus a free-text other value.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using System;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using UnitsNet;
using GarveNor;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralPointMomentMappingProfile : Profile
    {

        public BimPlusStructuralPointMomentMappingProfile()
        {
            // The generic base has no single concrete target type, so
            // StructuralPointMomentTypeConverter decides what object the BimPlus moment becomes.
            CreateMap<BimPlusStructuralPointMoment, StructuralPointLoadBase<Torque, MomentDirection>>()
                .ConvertUsing<StructuralPointMomentTypeConverter>();


            // Destination validation requires every BimPlus moment member to be configured. The
            // Include calls make a base-typed source whose runtime type is one of the two concrete
            // moments use that type's reverse map below.
            CreateMap<StructuralPointLoadBase<Torque, MomentDirection>, BimPlusStructuralPointMoment>()
             .ValidateMemberList(MemberList.Destination)
             .Include<StructuralPointMoment<PointStructuralReferenceOnBeam>, BimPlusStructuralPointMoment>()
             .Include<StructuralPointMoment<PointStructuralReferenceOnPoint>, BimPlusStructuralPointMoment>();

            CreateMap<BimPlusStructuralPointMoment, StructuralPointMoment<PointStructuralReferenceOnBeam>>()
             .ForMember(m => m.StructuralReference, opt =>
             {
                 // The BimPlus moment itself implements the on-beam reference interface, so the
                 // same object is handed on as the source for StructuralReference.
                 opt.MapFrom(m => (IBimPlusPointStructuralReferenceOnBeam)m);
             })
             .ForMember(x => x.LoadCase, opt => opt.MapFrom((source, d, m, context) =>
             {
                 return context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName);
             }))
             .ForMember(x => x.Type, opt => opt.MapFrom((source, d, i, ctx) =>
             {
                 // A non-blank TypeOther takes precedence. A blank or whitespace TypeOther falls
                 // back to the Type enum value.
                 return !string.IsNullOrWhiteSpace(source.TypeOther) ? new FlexibleEnum<ActionLoadType>(source.TypeOther) : new FlexibleEnum<ActionLoadType>(source.Type);
             }))
             .ReverseMap()
             .ForMember(dest => dest.AbsoluteDeltaX, o => o.MapFrom(src => src.StructuralReference.AbsoluteDeltaX))
             .ForMember(dest => dest.RelativeDeltaX, o => o.MapFrom(src => src.StructuralReference.RelativeDeltaX))
             .ForMember(dest => dest.AbsolutePositionX, o => o.MapFrom(src => src.StructuralReference.AbsolutePositionX))
             .ForMember(dest => dest.RelativePositionX, o => o.MapFrom(src => src.StructuralReference.RelativePositionX))
             .ForMember(dest => dest.Extent, o => o.MapFrom(src => src.StructuralReference.Extent))
             .ForMember(dest => dest.CoordinateDefinition, o => o.MapFrom(src => src.StructuralReference.CoordinateDefinition))
             .ForMember(dest => dest.Origin, o => o.MapFrom(src => src.StructuralReference.Origin))
             .ForMember(dest => dest.Repeat, o => o.MapFrom(src => src.StructuralReference.Repeat))
             .ForMember(x => x.LoadCase, opt => opt.MapFrom((source, d, m, context) =>
             {
                 // Resolves the BimPlus load case by the analysis load case's Name, so LoadCase
                 // must be non-null on every moment mapped this way.
                 return context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name);
             }))
              .ForMember(x => x.ReferenceMember, opt => opt.MapFrom((source, d, m, context) =>
              {
                  // The BimPlus member is looked up by the name of the beam reference's member.
                  // ReferenceMemberName below is filled from the same name, keeping the object and
                  // its name in step.
                  var b = context.GetReferenceObject<BimPlusStructuralCurveMember>(source.StructuralReference.ReferenceMember.Name);
                  return b;
              }))
                 .ForMember(dest => dest.ReferenceMemberName, o => o.MapFrom(src => src.StructuralReference.ReferenceMember.Name))
             .ForMember(x => x.Type, opt => opt.MapFrom(x => x.Type.Value))
             .ForMember(x => x.TypeOther, opt=>opt.MapFrom(x => x.Type.ValueOther));


            // Point variant: the reference is rebuilt around a point connection resolved by
            // ReferenceNodeName, not mapped member by member.
            CreateMap<BimPlusStructuralPointMoment, StructuralPointMoment<PointStructuralReferenceOnPoint>>()
          .ForMember(m => m.StructuralReference, opt =>
          {
              opt.MapFrom((source, destination, item, context) =>
              {
                  var structuralPointConnection = context.GetReferenceObject<StructuralPointConnection>(source.ReferenceNodeName);
                  // A new reference wrapper is created on every mapping, even when the same
                  // connection is returned for several moments.
                  return new PointStructuralReferenceOnPoint(structuralPointConnection);
              });
          })
             .ForMember(x => x.LoadCase, opt => opt.MapFrom((source, d, m, context) =>
             {
                 return context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName);
             }))
             .ForMember(x => x.Type, opt => opt.MapFrom((source, d, i, ctx) =>
             {
                 // Same precedence as the on-beam map: a non-blank TypeOther overrides Type.
                 return !string.IsNullOrWhiteSpace(source.TypeOther) ? new FlexibleEnum<ActionLoadType>(source.TypeOther) : new FlexibleEnum<ActionLoadType>(source.Type);
             }))
          .ReverseMap()
          .ForMember(x => x.ReferenceNode, opt => opt.MapFrom((source, destination, item, context) =>
          {
              // The reverse direction resolves the BimPlus connection by the referenced node's
              // name. ReferenceNodeName is set from the same name.
              var bimPlusStructuralPointConnection = context.GetReferenceObject<BimPlusStructuralPointConnection>(source.StructuralReference.ReferenceNode.Name);
              return bimPlusStructuralPointConnection;
          }))
          .ForMember(x => x.ReferenceNodeName, opt => opt.MapFrom(source => source.StructuralReference.ReferenceNode.Name))
             .ForMember(x => x.LoadCase, opt => opt.MapFrom((source, d, m, context) =>
             {
                 // As on the beam side, LoadCase must be non-null for the name lookup.
                 return context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name);
             }))
              .ForMember(x => x.Type, opt => opt.MapFrom(x => x.Type.Value))
              .ForMember(x => x.TypeOther, opt => opt.MapFrom(x => x.Type.ValueOther));

            // Lets a PointStructuralReferenceOnBeam be mapped directly onto a BimPlus moment.
            CreateMap<PointStructuralReferenceOnBeam, BimPlusStructuralPointMoment>().IgnoreAllUnmapped();
        }
    }
}
