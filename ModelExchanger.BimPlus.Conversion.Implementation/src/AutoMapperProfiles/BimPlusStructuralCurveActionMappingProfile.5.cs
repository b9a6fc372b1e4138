using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Base;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// Maps a <see cref="BimPlusStructuralCurveAction"/> to and from a <see cref="StructuralCurveAction{T}"/> on opening and subregion edges
    /// </summary>
    public sealed partial class BimPlusStructuralCurveActionMappingProfile : BimPlusStructuralCurveLoadBaseMappingProfile<ActionDirection, ForcePerLength>
    {
        /// <inheritdoc />
        public BimPlusStructuralCurveActionMappingProfile()
        {
            // Opening edge load
            CreateMap<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>>(MemberList.Source)
                .ForMember(x => x.StructuralReference, x => x.MapFrom(src => src))
                .ForMember(x => x.DirectionVector1, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0)))
                .ForMember(x => x.DirectionVector2, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1)))
                .ForMember(x => x.DirectionVector3, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2)))
                .ForMember(x => x.EccentricityFrom1, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0)))
                .ForMember(x => x.EccentricityFrom2, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1)))
                .ForMember(x => x.EccentricityFrom3, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2)))
                .ReverseMap()
                .ForMember(x => x.DirectionVector1, x => x.MapFrom(src => MapDirectionVector(src, 1)))
                .ForMember(x => x.DirectionVector2, x => x.MapFrom(src => MapDirectionVector(src, 2)))
                .ForMember(x => x.EccentricityEx, x => x.MapFrom(source => source.EccentricityEx.Millimeters))
                .ForMember(x => x.EccentricityEy, x => x.MapFrom(source => source.EccentricityEy.Millimeters))
                .ForMember(x => x.EccentricityEz, x => x.MapFrom(source => source.EccentricityEz.Millimeters))
                .ForMember(x => x.OpeningBuildingGeometryName, x => x.MapFrom(src => src.StructuralReference.Opening.GeometricReferenceName))
                .ForMember(x => x.OpeningEdgeNumber, x => x.MapFrom(src => src.StructuralReference.Edge + 1))
                .ForMember(x => x.OpeningName, x => x.MapFrom(src => src.StructuralReference.Opening.Name));

            // Subregion edge load
            CreateMap<BimPlusStructuralCurveAction, StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>>(MemberList.Source)
                .ForMember(x => x.StructuralReference, x => x.MapFrom(src => src))
                .ForMember(x => x.DirectionVector1, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector1, 0)))
                .ForMember(x => x.DirectionVector2, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector1, 1)))
                .ForMember(x => x.DirectionVector3, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector1, 2)))
                .ForMember(x => x.EccentricityFrom1, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector2, 0)))
                .ForMember(x => x.EccentricityFrom2, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector2, 1)))
                .ForMember(x => x.EccentricityFrom3, x => x.MapFrom(src => MapDirectionVector(src.DirectionVector2, 2)))
                .ReverseMap()
                .ForMember(x => x.DirectionVector1, x => x.MapFrom(src => MapDirectionVector(src, 1)))
                .ForMember(x => x.DirectionVector2, x => x.MapFrom(src => MapDirectionVector(src, 2)))
                .ForMember(x => x.EccentricityEx, x => x.MapFrom(source => source.EccentricityEx.Millimeters))
                .ForMember(x => x.EccentricityEy, x => x.MapFrom(source => source.EccentricityEy.Millimeters))
                .ForMember(x => x.EccentricityEz, x => x.MapFrom(source => source.EccentricityEz.Millimeters))
                .ForMember(x => x.SubregionBuildingGeometryName, x => x.MapFrom(src =>  src.StructuralReference.Subregion.GeometricReferenceName))
                .ForMember(x => x.SubregionEdgeNumber, x => x.MapFrom(src => src.StructuralReference.Edge + 1))
                .ForMember(x => x.SubregionName, x => x.MapFrom(src => src.StructuralReference.Subregion.Name));
        }
    }
}
