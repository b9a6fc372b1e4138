/*
 * Registers a convention-only two-way AutoMapper mapping between the analysis-model thermal
 * surface load and its Excel row.
 */
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Loads.Actions;
using ModelExchanger.AnalysisDataModel.Loads.Local;
using ModelExchanger.AnalysisDataModel.Loads.Local.Temperature;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers.Structure.Surface;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Loads;
using SAF.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    public sealed class StructuralSurfaceActionThermalProfile : Profile
    {
        public StructuralSurfaceActionThermalProfile()
        {
            // No member has a custom rule, so every value travels only through AutoMapper's name
            // matching and flattening in both directions.
            CreateMap<StructuralSurfaceActionThermal, ExcelStructuralSurfaceActionThermal>().ReverseMap();
        }
    }
}
