/*
 * Looks up one string, or all translations, stored under a key.
 */
using System.Collections.Generic;

namespace GarveNor.Mappers
{
    public interface IEnumMapperTranslationLocator
    {
        string GetString(string key);
        IReadOnlyList<string> GetTranslations(string key);
    }
}
