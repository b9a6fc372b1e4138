/*
 * Registers a base AutoMapper map from IAdvanceDesignObject to IAnalysisObject. It lists each
 * concrete source and destination pair, so a caller working only with the two interfaces still
 * reaches the map for the concrete types at runtime.
 */
using AutoMapper;
using ModelExchanger.AdvanceDesign.DataAccess.Models;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Interfaces;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.StructuralElements;
using ModelExchanger.AnalysisDataModel; using ModelExchanger.AnalysisDataModel.Libraries; using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.AutoMapperProfiles
{
    public sealed class AdvanceDesignMappingProfile : Profile
    {
        public AdvanceDesignMappingProfile()
        {
            // Each Include pair needs its own CreateMap somewhere in the configuration.
            // AdvanceDesignModelInformation is listed twice, once with ProjectInformation and once
            // with ModelInformation. The map that runs depends on which destination type the
            // caller asks for.
            CreateMap<IAdvanceDesignObject, IAnalysisObject>()
                .Include<AdvanceDesignCoordinate, StructuralPointConnection>()
                .Include<AdvanceDesignStructuralCurveMember, StructuralCurveMember>()
                .Include<AdvanceDesignModelInformation, ProjectInformation>()
                .Include<AdvanceDesignModelInformation, ModelInformation>()
                .Include<AdvanceDesignStructuralMaterial, StructuralMaterial>()
                .Include<AdvanceDesignStructuralCrossSection, StructuralCrossSection>()
                .Include<AdvanceDesignStructuralSurfaceMember, StructuralSurfaceMember>();
        }
    }
}
