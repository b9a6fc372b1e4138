using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;

using ModelExchanger.Excel.DataAccess.Models.Loads;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// Object to object mapper for <see cref="StructuralLoadGroup"/> and <see cref="ExcelStructuralLoadGroup"/>.
    /// </summary>
    public sealed class StructuralLoadGroupMapper : ObjectMapperForTypeBase<StructuralLoadGroup, ExcelStructuralLoadGroup>
    {
        private readonly IFlexibleEnumMapper flexibleEnumMapper;

        public StructuralLoadGroupMapper(IFlexibleEnumMapper flexibleEnumMapper)
        {
            this.flexibleEnumMapper = flexibleEnumMapper;
        }

        /// <inheritdoc />
        public override ExcelStructuralLoadGroup MapToExcel(StructuralLoadGroup analysisObject)
        {
            var excelObject = new ExcelStructuralLoadGroup
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                LoadGroupType = (SAF.DataAccess.Models.Enums.ExcelLoadGroupType)analysisObject.LoadGroupType,
                Load = this.flexibleEnumMapper.MapToExcel(analysisObject.Load),
                Relation = analysisObject.Relation == null ? (SAF.DataAccess.Models.Enums.ExcelRelation?)null : (SAF.DataAccess.Models.Enums.ExcelRelation)analysisObject.Relation,
            };

            return excelObject;
        }

        /// <inheritdoc />
        public override StructuralLoadGroup MapToAdm(ExcelStructuralLoadGroup excelObject)
        {
            // LoadGroupType is read through Value without a null check, so an empty cell throws
            // instead of producing a default.
            var admObject = new StructuralLoadGroup(excelObject.Id, excelObject.Name, (LoadGroupType)excelObject.LoadGroupType.Value)
            {
                Relation = excelObject.Relation == null ? (Relation?)null : (Relation)excelObject.Relation,
                Load = this.flexibleEnumMapper.MapToAdm<Load>(excelObject.Load)
            };

            return admObject;
        }
    }
}
