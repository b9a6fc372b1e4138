/*
 * Maps a load combination to BimPlus with its element type, type name, dependency on load cases
 * and scalar attributes. Its load combination data entries are stored together as one JSON content
 * attribute, and each entry's load case is linked through a relation.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations.Loads
{
    public class BimPlusStructuralLoadCombinationConfiguration : BimPlusObjectAbstractConfiguration<BimPlusStructuralLoadCombination>
    {
        public BimPlusStructuralLoadCombinationConfiguration()
        {
            ElementType(new Guid("128FAD03-ED90-43E2-8138-4FE2295F3228"));
            Type("StructuralLoadCombination");

            DependsOn(typeof(BimPlusStructuralLoadCase));

            Property(x => x.Description).HasContentAttributeId(MapperConstants.Description);
            Property(x => x.Category).HasContentAttributeId(MapperConstants.LoadCombinationCategory);
            Property(x => x.NationalStandard).HasContentAttributeId(MapperConstants.LoadCombinationNationalStandard);
            Property(x => x.Type).HasContentAttributeId(MapperConstants.LoadCombinationType);

            // The collection selector returns the combination itself, so the combination's own
            // items form the collection stored under LoadCombinationData.
            Collection<BimPlusStructuralLoadCombinationData>(x => x)
                .HasCollectionContentAttributeId(MapperConstants.LoadCombinationData,
                    x =>
                    {
                        // Entries are written as JSON with camelCase names, so a LoadCase property
                        // becomes "loadCase". Reading them back turns the raw value into a string
                        // and relies on Json.NET matching names case-insensitively when it
                        // deserializes the array.
                        var jsonString = JsonConvert.SerializeObject(x,
                            new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
                        return jsonString;
                    },
                    x => JsonConvert.DeserializeObject<BimPlusStructuralLoadCombinationData[]>(x.ToString()))
                .Property(x => x.LoadCase).HasRelation("RelAssignsToGroup");
        }
    }
}
