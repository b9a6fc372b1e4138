/*
 * Declares getters for two serializer settings objects, one for export and one for import.
 */
using Newtonsoft.Json;

namespace ModelExchanger.Json.Conversion.Implementation.Interfaces
{
    public interface IJsonSerializerSettingsFactory
    {
        JsonSerializerSettings GetExportSettings();

        JsonSerializerSettings GetImportSettings();
    }
}
