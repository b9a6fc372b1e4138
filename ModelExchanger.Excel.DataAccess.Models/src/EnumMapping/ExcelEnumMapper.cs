/*
 * Enum mapper that gets its translations from the Excel translation locator defined alongside it.
 */
using GarveNor.Mappers;

namespace ModelExchanger.Excel.DataAccess.Models.EnumMapping
{
    public class ExcelEnumMapper : AbstractEnumMapper
    {
        public ExcelEnumMapper() : base(new ExcelEnumMapperTranslationLocator())
        {
        }
    }
}
