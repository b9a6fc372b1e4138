/*
 * Converts load cases between model objects and workbook rows in both directions. Enums travel as
 * text through enumMapper, and the load group is written by name and resolved back through the
 * reference dictionary on import.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using GarveNor.Mappers;
using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    public sealed class StructuralLoadCaseMapper : ObjectMapperForTypeBase<StructuralLoadCase, ExcelStructuralLoadCase>
    {
        /// <summary>
        /// Used only by MapToAdm to find the load group named in a row.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IEnumMapper enumMapper;

        public StructuralLoadCaseMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// The load group is written by name only; MapToAdm turns that name back into the group
        /// object.
        /// </summary>
        public override ExcelStructuralLoadCase MapToExcel(StructuralLoadCase analysisObject)
        {
            return new ExcelStructuralLoadCase
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                ActionType = enumMapper.EnumToString(analysisObject.ActionType),
                Description = analysisObject.Description,
                Duration = enumMapper.EnumToString(analysisObject.Duration),
                LoadGroup = analysisObject.LoadGroup.Name,
                LoadType = enumMapper.EnumToString(analysisObject.LoadType)
            };
        }

        /// <summary>
        /// Duration is assigned as a nullable value, unlike ActionType and LoadType, so an empty
        /// Duration cell leaves it null instead of throwing.
        /// </summary>
        public override StructuralLoadCase MapToAdm(ExcelStructuralLoadCase otherObject)
        {
            // ActionType and LoadType are required and throw when empty. The load group is
            // resolved by name, so groups must be registered before load cases.
            return new StructuralLoadCase(otherObject.Id, otherObject.Name, enumMapper.StringToEnum<ActionType?>(otherObject.ActionType).Value, referenceDictionary.GetReferenceObject<StructuralLoadGroup>(otherObject.LoadGroup), enumMapper.StringToEnum<LoadCaseType?>(otherObject.LoadType).Value)
            {
                Description = otherObject.Description,
                Duration = enumMapper.StringToEnum<Duration?>(otherObject.Duration)
            };
        }
    }
}
