/*
 * Maps a structural point support between the analysis model and its Excel row in both directions.
 * Going to Excel, the single PositionX column takes the relative or the absolute position,
 * depending on the coordinate definition. Coming back, PositionX fills only the field that matches
 * the definition and the other is left null. A missing coordinate system becomes Local.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class StructuralPointSupportProfile : Profile
    {
        /// <summary>
        /// The maps are declared in the constructor, so AutoMapper registers them when it loads
        /// this profile.
        /// </summary>
        public StructuralPointSupportProfile()
        {
            // Both branches are cast to object so that one member can hold either value type. For
            // example, a Relative support with RelativePositionX 0.5 writes 0.5 to PositionX.
            CreateMap<AnalysisDataModel.StructuralElements.StructuralPointSupport, SAF.DataAccess.Models.StructuralElements.ExcelStructuralPointSupport>()
                .ForMember(dest => dest.PositionX, opt => opt.MapFrom(src =>
                    src.CoordinateDefinition == CoordinateDefinition.Relative
                        ? (object)src.RelativePositionX
                        : (object)src.AbsolutePositionX))
                .ReverseMap()
                .ForMember(dest => dest.CoordinateSystem, opt =>
                    opt.MapFrom(src =>  src.CoordinateSystem ?? SAF.DataAccess.Models.Enums.ExcelCoordinateSystem.Local))
                .ForMember(dest => dest.AbsolutePositionX, opt =>
                    opt.MapFrom(src => 
                        src.CoordinateDefinition == SAF.DataAccess.Models.Enums.ExcelCoordinateDefinition.Absolute
                            ? (Length?) src.PositionX
                            : (Length?) null))
                .ForMember(dest => dest.RelativePositionX, opt =>
                    opt.MapFrom(src => 
                        src.CoordinateDefinition == SAF.DataAccess.Models.Enums.ExcelCoordinateDefinition.Relative
                            ? (double?) src.PositionX
                            : (double?) null))
                .AddDestinationItemToDictionary<SAF.DataAccess.Models.StructuralElements.ExcelStructuralPointSupport,
                    AnalysisDataModel.StructuralElements.StructuralPointSupport>(null);
        }
    }
}
