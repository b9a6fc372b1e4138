/*
 * Registers AutoMapper maps that convert a point support between the analysis model and its
 * BimPlus form, in both directions. The outgoing map resolves the support's node to a BimPlus
 * connection looked up by name. The incoming map rebuilds all six degrees of freedom from paired
 * type and stiffness fields and fixes the remaining settings.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.BimPlus.Conversion.Implementation.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using AnalysisDataModel = ModelExchanger.AnalysisDataModel;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralPointSupportMappingProfile : Profile
    {
        public BimPlusStructuralPointSupportMappingProfile()
        {
            // The precondition lets this map apply only to analysis supports whose boundary
            // condition is InNode.
            CreateMap<AnalysisDataModel.StructuralElements.StructuralPointSupport, BimPlusStructuralPointSupport>()
                .PreCondition(src => src.BoundaryCondition == StructuralPointSupportType.InNode)
                .ForMember(destination => destination.Node, opt =>
                               {
                                   opt.MapFrom((source, d, m, context) =>
                                   {
                                       // Fetches the connection by the source node's name from the
                                       // mapping context instead of mapping the node again.
                                       return context.GetReferenceObject<BimPlusStructuralPointConnection>(source.Node.Name);
                                   });
                               });

            // Translations use the linear stiffness helper and rotations use the rotational one,
            // so each axis pairs a constraint type with its stiffness.
            CreateMap<BimPlusStructuralPointSupport, AnalysisDataModel.StructuralElements.StructuralPointSupport>()
                .ForMember(x => x.TranslationX, opt => opt.SetLinearStiffnessConstraint(x => x.TranslationXType, x => x.TranslationXStiffness))
                .ForMember(x => x.TranslationY, opt => opt.SetLinearStiffnessConstraint(x => x.TranslationYType, x => x.TranslationYStiffness))
                .ForMember(x => x.TranslationZ, opt => opt.SetLinearStiffnessConstraint(x => x.TranslationZType, x => x.TranslationZStiffness))
                .ForMember(x => x.RotationX, opt => opt.SetRotationalStiffnessConstraint(x => x.RotationXType, x => x.RotationXStiffness))
                .ForMember(x => x.RotationY, opt => opt.SetRotationalStiffnessConstraint(x => x.RotationYType, x => x.RotationYStiffness))
                .ForMember(x => x.RotationZ, opt => opt.SetRotationalStiffnessConstraint(x => x.RotationZType, x => x.RotationZStiffness))
                .ForMember(destination => destination.Node, opt =>
                               {
                                   opt.MapFrom((source, d, m, context) =>
                                   {
                                       // The node is found by the BimPlus support's node name as a
                                       // reference object in the mapping context.
                                       return context.GetReferenceObject<AnalysisDataModel.StructuralElements.StructuralPointConnection>(source.NodeName);
                                   });
                               })
                .ForMember(x => x.BoundaryCondition, opt => opt.MapFrom(x => StructuralPointSupportType.InNode))
                .ForMember(x => x.CoordinateSystem, opt => opt.MapFrom(x => CoordinateSystem.Global))
                .ForMember(x => x.AbsolutePositionX, opt => opt.Ignore())
                .ForMember(x => x.RelativePositionX, opt => opt.Ignore())
                .ForMember(x => x.CoordinateDefinition, opt => opt.Ignore())
                .ForMember(x => x.Member, opt => opt.Ignore())
                .ForMember(opt => opt.Origin, opt => opt.Ignore());
        }
    }
}
