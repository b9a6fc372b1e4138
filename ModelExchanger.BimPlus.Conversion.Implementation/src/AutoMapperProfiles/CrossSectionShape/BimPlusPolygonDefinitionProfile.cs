/*
 * Registers a two-way AutoMapper map between the analysis model's polygon definition and the
 * BimPlus polygon definition, with members matched by name and no unit conversions.
 */
using AutoMapper;

using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.CrossSectionShape
{
    public sealed class BimPlusPolygonDefinitionProfile:Profile
    {
        public BimPlusPolygonDefinitionProfile()
        {
            this.CreateMap<PolygonDefinition, BimPlusPolygonDefinition>().ReverseMap();
        }
    }
}
