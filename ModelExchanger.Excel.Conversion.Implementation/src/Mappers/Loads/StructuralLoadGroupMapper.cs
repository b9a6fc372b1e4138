/*
 * Converts a load group between the analysis model and its spreadsheet row, one direction per
 * override. LoadGroupType and Relation pass through the enum mapper as text, while Load goes
 * through the flexible enum mapper in both directions. When reading, Id, Name and LoadGroupType go
 * to the constructor and Relation and Load are set afterwards as properties.
 */
using GarveNor.Mappers;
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
        /// <summary>
        /// Used only for the Load property, with MapToAdm&lt;Load&gt; when reading and MapToExcel
        /// when writing.
        /// </summary>
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        /// <summary>
        /// Used for LoadGroupType and Relation; when reading, Relation stays a nullable value, so
        /// unlike LoadGroupType it is not required.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        public StructuralLoadGroupMapper(IFlexibleEnumMapper flexibleEnumMapper, IEnumMapper enumMapper)
        {
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.enumMapper = enumMapper;
        }

        /// <inheritdoc />
        public override ExcelStructuralLoadGroup MapToExcel(StructuralLoadGroup analysisObject)
        {
            var excelObject = new ExcelStructuralLoadGroup
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                LoadGroupType = enumMapper.EnumToString(analysisObject.LoadGroupType),
                Load = this.flexibleEnumMapper.MapToExcel(analysisObject.Load),
                Relation = enumMapper.EnumToString(analysisObject.Relation),
            };

            return excelObject;
        }

        /// <inheritdoc />
        public override StructuralLoadGroup MapToAdm(ExcelStructuralLoadGroup excelObject)
        {
            // LoadGroupType is read through Value without a null check, so an empty cell throws
            // instead of producing a default.
            var admObject = new StructuralLoadGroup(excelObject.Id, excelObject.Name, enumMapper.StringToEnum<LoadGroupType?>(excelObject.LoadGroupType).Value)
            {
                Relation = enumMapper.StringToEnum<Relation?>(excelObject.Relation),
                Load = this.flexibleEnumMapper.MapToAdm<Load>(excelObject.Load)
            };

            return admObject;
        }
    }
}
