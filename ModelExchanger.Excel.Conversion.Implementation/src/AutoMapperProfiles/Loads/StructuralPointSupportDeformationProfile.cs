/*
 * Maps support deformation loads to and from their Excel row type in both directions, relying on
 * AutoMapper's default matching of members by name and its default member validation.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Loads;
using SAF.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    public sealed class StructuralPointSupportDeformationProfile : Profile
    {
        public StructuralPointSupportDeformationProfile()
        {
            CreateMap<StructuralPointSupportDeformation, ExcelStructuralPointSupportDeformation>();
            CreateMap<ExcelStructuralPointSupportDeformation, StructuralPointSupportDeformation>();
        }
    }
}
