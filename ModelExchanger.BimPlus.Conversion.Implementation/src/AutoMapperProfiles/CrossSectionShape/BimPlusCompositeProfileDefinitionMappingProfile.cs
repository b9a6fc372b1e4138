/*
 * Registers a two-way AutoMapper map between the analysis model's composite profile definition and
 * its BimPlus counterpart, with members matched by name and no custom conversions.
 */
using AutoMapper;

using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.CrossSectionShape
{
    public sealed class BimPlusCompositeProfileDefinitionMappingProfile: Profile
    {
        public BimPlusCompositeProfileDefinitionMappingProfile()
        {
            this.CreateMap<CompositeProfileDefinition, BimPlusCompositeProfileDefinition>().ReverseMap();
        }
    }
}
