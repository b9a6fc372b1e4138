/*
 * Converts curve-shaped free loads between the analysis data model and the BimPlus load model, in
 * both directions, with AutoMapper. The forward map flattens the curves into separate X, Y and Z
 * coordinate lists in meters plus a ';'-separated segment list. The reverse map rebuilds the
 * curves through a value resolver. Forces are carried as kilonewtons per meter on the BimPlus
 * side, and direction vectors go through the helper on BimPlusStructuralCurveActionMappingProfile.
 * Load cases are not built inline but fetched by name from the resolution context.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using UnitsNet;
using UnitsNet.Units;
using GarveNor.Extensions;


namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public class BimPlusStructuralCurveActionFreeProfile : Profile
    {
        public BimPlusStructuralCurveActionFreeProfile()
        {
            // Value1 is read in kN/m, so a load held as 2500 N/m is written as 2.5. A missing
            // Value2 stays null rather than becoming zero. Type is split into its Value and
            // ValueOther parts, which the reverse map puts back together.
            CreateMap<StructuralCurveActionFree, BimPlusStructuralCurveActionFree>()
                        .ForMember(m => m.LoadCase, opt => opt.MapFrom((source, d, m, context) =>
                        {
                            // The destination load case is the BimPlus object the context supplies
                            // under the source load case's name, rather than one built here.
                            return context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name);

                        }))
                        .ForMember(m =>m.CoordinatesX, opt => opt.MapFrom(src => src.Curves.GetListCoordinatesFromCurve(x => x.X.Meters)))
                        .ForMember(m =>m.CoordinatesY, opt => opt.MapFrom(src => src.Curves.GetListCoordinatesFromCurve(x => x.Y.Meters)))
                        .ForMember(m =>m.CoordinatesZ, opt => opt.MapFrom(src => src.Curves.GetListCoordinatesFromCurve(x => x.Z.Meters)))
                        .ForMember(m =>m.Value1, opt => opt.MapFrom(src => src.Value1.KilonewtonsPerMeter))
                        .ForMember(m =>m.Value2, opt => opt.MapFrom(src => src.Value2 != null ? (double?)src.Value2.Value.KilonewtonsPerMeter : null))
                        .ForMember(m =>m.Segments, opt => opt.MapFrom(x => x.Curves.GetShapesListFromCurves(';')))
                        .ForMember(x =>x.Type, opt => opt.MapFrom( x => x.Type.Value))
                        .ForMember(x =>x.TypeOther, opt => opt.MapFrom( x => x.Type.ValueOther))
                        .ForMember(dest =>dest.DirectionVector1, opt => opt.MapFrom(src => BimPlusStructuralCurveActionMappingProfile.MapDirectionVector(src, 1)))
                        .ForMember(dest =>dest.DirectionVector2, opt => opt.MapFrom(src => BimPlusStructuralCurveActionMappingProfile.MapDirectionVector(src, 2)));


            // Direction vector components are read back by index: 0, 1 and 2 give X, Y and Z of
            // DirectionVector1, and of DirectionVector2 for the members ending in 2. Plain numbers
            // are wrapped as kN/m, so 2.5 becomes a ForcePerLength of 2.5 kN/m.
            CreateMap<BimPlusStructuralCurveActionFree, StructuralCurveActionFree>()
                .ForMember(m => m.Type, opt => opt.MapFrom(x => new global::GarveNor.FlexibleEnum<ModelExchanger.AnalysisDataModel.Enums.ActionLoadType>((ModelExchanger.AnalysisDataModel.Enums.ActionLoadType)x.Type,x.TypeOther)))
                .ForMember(m => m.LoadCase, opt => opt.MapFrom((source, d, m, context) =>
                        {
                            // The reverse lookup keys on the DTO's LoadCaseName string instead of
                            // a nested object, and returns the StructuralLoadCase the context
                            // holds under that name.
                            return context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName);

                        }))
                .ForMember(m=>m.Value1, opt => opt.MapFrom(src => new ForcePerLength( (double)src.Value1,ForcePerLengthUnit.KilonewtonPerMeter)))
                .ForMember(m=>m.Value2, opt => opt.MapFrom(src => src.Value2 != null ? (ForcePerLength?)new ForcePerLength((double)src.Value2,ForcePerLengthUnit.KilonewtonPerMeter) : null))
                .ForMember(m=>m.Curves, opt => opt.MapFrom<BimPlusStructuralMemberToCurvesResolver<Coordinate>>())
                .ForMember(dest => dest.DirectionVectorX, opt => opt.MapFrom(src => BimPlusStructuralCurveActionMappingProfile.MapDirectionVector(src.DirectionVector1, 0)))
                .ForMember(dest => dest.DirectionVectorY, opt => opt.MapFrom(src => BimPlusStructuralCurveActionMappingProfile.MapDirectionVector(src.DirectionVector1, 1)))
                .ForMember(dest => dest.DirectionVectorZ, opt => opt.MapFrom(src => BimPlusStructuralCurveActionMappingProfile.MapDirectionVector(src.DirectionVector1, 2)))
                .ForMember(dest => dest.DirectionVectorX2, opt => opt.MapFrom(src => BimPlusStructuralCurveActionMappingProfile.MapDirectionVector(src.DirectionVector2, 0)))
                .ForMember(dest => dest.DirectionVectorY2, opt => opt.MapFrom(src => BimPlusStructuralCurveActionMappingProfile.MapDirectionVector(src.DirectionVector2, 1)))
                .ForMember(dest => dest.DirectionVectorZ2, opt => opt.MapFrom(src => BimPlusStructuralCurveActionMappingProfile.MapDirectionVector(src.DirectionVector2, 2)))
                ;
        }
    }
}
