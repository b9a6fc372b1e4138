/*
 * Defines AutoMapper maps in both directions between the analysis model's surface-edge connection
 * and its BimPlus data-access form. Outgoing, the 2D member is split by thickness distribution
 * into either a constant or a varying reference with its name, translation stiffnesses become
 * plain doubles, and the edge index rises by one. Incoming, the index drops back, one member is
 * resolved from whichever name is set, and the nested rotation and translation types and
 * stiffnesses are rebuilt as UnitsNet quantities. Member objects are fetched by name through the
 * mapping context's GetReferenceObject.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;
namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusRelConnectsSurfaceEdgeMappingProfile : Profile
    {
        public BimPlusRelConnectsSurfaceEdgeMappingProfile()
        {
            // Translation stiffness is written in meganewtons per square meter, so a 5,000,000 Pa
            // stiffness becomes 5.0 and a null stiffness stays null. The edge index shifts up by
            // one, so source edge 0 is stored as 1.
            this.CreateMap<RelConnectsSurfaceEdge, ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.BimPlusRelConnectsSurfaceEdge>()
                .ForMember(m => m.Member2D,
                    opt => opt.MapFrom((source, d, m, context) =>
                    {
                        // A constant thickness fills only the plain reference and name. These two
                        // members and the varying pair below use opposite tests on the same
                        // distribution, so exactly one pair gets a value and the other is null.
                        if (source.Member2D.Thickness.Distribution == AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant)
                        {
                            return context.GetReferenceObject<DataAccess.Models.StructuralElements.BimPlusStructuralSurfaceMember>(source.Member2D.Name);
                        }
                        else return null;
                    }))
                .ForMember(m => m.Member2DName, opt => opt.MapFrom(x =>
                     x.Member2D.Thickness.Distribution == AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant ? x.Member2D.Name : null
                ))
                .ForMember(m => m.Member2DVarying,
                    opt => opt.MapFrom((source, d, m, ctx) =>
                    {
                        // Any distribution other than Constant is looked up as the varying surface
                        // type under the same member name.
                        if (source.Member2D.Thickness.Distribution != AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant)
                        {
                            return ctx.GetReferenceObject<DataAccess.Models.StructuralElements.BimPlusStructuralSurfaceMemberVarying>(source.Member2D.Name);
                        }
                        else return null;
                    }))
                .ForMember(m => m.Member2DVaryingName, opt => opt.MapFrom(x =>
                x.Member2D.Thickness.Distribution != AnalysisDataModel.Enums.SurfaceDistributionVarying.Constant ? x.Member2D.Name : null
           ))
               .ForMember(m => m.TranslationXStiffness, opt => opt.MapFrom(src => src.TranslationX.Stiffness != null ? (double?)src.TranslationX.Stiffness.Value.MeganewtonsPerSquareMeter : null))
               .ForMember(m => m.TranslationYStiffness, opt => opt.MapFrom(src => src.TranslationY.Stiffness != null ? (double?)src.TranslationY.Stiffness.Value.MeganewtonsPerSquareMeter : null))
               .ForMember(m => m.TranslationZStiffness, opt => opt.MapFrom(src => src.TranslationZ.Stiffness != null ? (double?)src.TranslationZ.Stiffness.Value.MeganewtonsPerSquareMeter : null))
               .ForMember(x => x.Edge, opt => opt.MapFrom(src => src.Edge + 1));
            // The reverse map subtracts one from the edge, so BimPlus edge 3 becomes 2 and a round
            // trip keeps the original index. Rotation stiffness doubles are read as newton meters
            // per radian per meter, and translation doubles as meganewtons per square meter,
            // matching the outgoing unit.
            this.CreateMap<ModelExchanger.BimPlus.DataAccess.Models.StructuralElements.BimPlusRelConnectsSurfaceEdge, RelConnectsSurfaceEdge>()
                .ForMember(x => x.Edge, opt => opt.MapFrom(src => src.Edge - 1))
                .ForMember(m => m.Member2D,
                   opt => opt.MapFrom((source, d, m, context) =>
                   {
                       // A non-blank varying name takes priority. If it is null, empty or
                       // whitespace, the constant member name is used instead, and either way the
                       // result is fetched as a StructuralSurfaceMember.
                       var memberName = string.IsNullOrWhiteSpace(source.Member2DVaryingName)
                        ? source.Member2DName : source.Member2DVaryingName;
                       return context.GetReferenceObject<StructuralSurfaceMember>(memberName);
                   }))
                .ForPath(m => m.RotationX.Type, opt => opt.MapFrom(x => x.RotationXType))
                .ForPath(m => m.RotationY.Type, opt => opt.MapFrom(x => x.RotationYType))
                .ForPath(m => m.RotationZ.Type, opt => opt.MapFrom(x => x.RotationZType))
                .ForPath(m => m.TranslationX.Type, opt => opt.MapFrom(x => x.TranslationXType))
                .ForPath(m => m.TranslationY.Type, opt => opt.MapFrom(x => x.TranslationYType))
                .ForPath(m => m.TranslationZ.Type, opt => opt.MapFrom(x => x.TranslationZType))
                .ForPath(m => m.RotationX.Stiffness, opt => opt.MapFrom(src => src.RotationXStiffness != null ? (RotationalStiffnessPerLength?)RotationalStiffnessPerLength.FromNewtonMetersPerRadianPerMeter(src.RotationXStiffness.Value) : null))
                .ForPath(m => m.RotationY.Stiffness, opt => opt.MapFrom(src => src.RotationYStiffness != null ? (RotationalStiffnessPerLength?)RotationalStiffnessPerLength.FromNewtonMetersPerRadianPerMeter(src.RotationYStiffness.Value) : null))
                .ForPath(m => m.RotationZ.Stiffness, opt => opt.MapFrom(src => src.RotationZStiffness != null ? (RotationalStiffnessPerLength?)RotationalStiffnessPerLength.FromNewtonMetersPerRadianPerMeter(src.RotationZStiffness.Value) : null))
                .ForPath(m => m.TranslationX.Stiffness, opt => opt.MapFrom(src => src.TranslationXStiffness != null ? (Pressure?)Pressure.FromMeganewtonsPerSquareMeter(src.TranslationXStiffness.Value) : null))
                .ForPath(m => m.TranslationY.Stiffness, opt => opt.MapFrom(src => src.TranslationYStiffness != null ? (Pressure?)Pressure.FromMeganewtonsPerSquareMeter(src.TranslationYStiffness.Value) : null))
                .ForPath(m => m.TranslationZ.Stiffness, opt => opt.MapFrom(src => src.TranslationZStiffness != null ? (Pressure?)Pressure.FromMeganewtonsPerSquareMeter(src.TranslationZStiffness.Value) : null));
        }
    }
}
