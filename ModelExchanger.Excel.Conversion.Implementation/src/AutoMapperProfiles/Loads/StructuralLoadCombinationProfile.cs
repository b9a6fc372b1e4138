/*
 * Registers both directions of the mapping between the data-model load combination and its Excel
 * type, handing each direction to a converter instead of member-by-member mapping.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    using AutoMapper;
    using ModelExchanger.AnalysisDataModel.Loads;
    using ModelExchanger.Excel.Conversion.Implementation.TypeConverters;
    using SAF.DataAccess.Models.Loads;

    public sealed class StructuralLoadCombinationProfile : Profile
    {
        /// <inheritdoc />
        public StructuralLoadCombinationProfile()
        {
            // ConvertUsing replaces AutoMapper's property matching for this pair entirely, so
            // per-member options added here would not take effect; the converter's type arguments
            // follow source, then destination.
            this.CreateMap<StructuralLoadCombination, ExcelStructuralLoadCombination>()
                .ConvertUsing<LoadCombinationTypesConverter<StructuralLoadCombination, ExcelStructuralLoadCombination>>();

            this.CreateMap<ExcelStructuralLoadCombination, StructuralLoadCombination>()
                .ConvertUsing<LoadCombinationTypesConverter<ExcelStructuralLoadCombination, StructuralLoadCombination>>();
        }
    }
}
