/*
 * Sets up AutoMapper conversion in both directions between StructuralMaterial and
 * ExcelStructuralMaterial.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Libraries;
using SAF.DataAccess.Models.Libraries;
using AutoMapper.Extensions.EnumMapping;
using GarveNor.Extensions;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Libraries
{
    public sealed class StructuralMaterialProfile :Profile
    {
        public StructuralMaterialProfile()
        {

            // ReverseMap returns the Excel-to-StructuralMaterial map, so the chained extension
            // configures only that direction.
            CreateMap<StructuralMaterial, ExcelStructuralMaterial>()
                .ReverseMap()
                .AddDestinationItemToDictionary();
        }
    }
}
