/*
 * Adds to the object mapper contract a check for whether a given type is a registered enum.
 */
using GarveNor.Mappers;

namespace ModelExchanger.Excel.Conversion.Implementation
{
    public interface IExcelAutoMapperWrapper : IObjectMapper
    {
        bool IsRegisteredEnum(System.Type type);
    }
}
