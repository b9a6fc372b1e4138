using ModelExchanger.AnalysisDataModel.Loads;
using GarveNor.Mappers;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.Conversion.Contracts.Mappers.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    public sealed class StructuralLoadCaseMapper : ObjectMapperForTypeBase<StructuralLoadCase, ExcelStructuralLoadCase>
    {
        private readonly IReferenceDictionary referenceDictionary;

        public StructuralLoadCaseMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        public override ExcelStructuralLoadCase MapToExcel(StructuralLoadCase analysisObject)
        {
            return new ExcelStructuralLoadCase
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                ActionType = analysisObject.ActionType,
                Description = analysisObject.Description,
                Duration = analysisObject.Duration,
                LoadGroup = analysisObject.LoadGroup.Name,
                LoadType = analysisObject.LoadType
            };
        }

        public override StructuralLoadCase MapToAdm(ExcelStructuralLoadCase otherObject)
        {
            // ActionType and LoadType are required and throw when empty. The load group is
            // resolved by name, so groups must be registered before load cases.
            return new StructuralLoadCase(otherObject.Id, otherObject.Name, otherObject.ActionType.Value, referenceDictionary.GetReferenceObject<StructuralLoadGroup>(otherObject.LoadGroup), otherObject.LoadType.Value)
            {
                Description = otherObject.Description,
                Duration = otherObject.Duration
            };
        }
    }
}
