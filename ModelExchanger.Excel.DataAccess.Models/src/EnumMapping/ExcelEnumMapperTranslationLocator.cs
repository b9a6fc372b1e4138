/*
 * Looks up enum translations in the compiled AnalysisModelEnumTranslations resources for the
 * mapper. A single key is resolved through the resource manager. A prefix search returns the
 * values of every invariant-culture entry whose key begins with that prefix.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using GarveNor.Mappers;

namespace ModelExchanger.Excel.DataAccess.Models.EnumMapping {
    public sealed class ExcelEnumMapperTranslationLocator : IEnumMapperTranslationLocator {
        private readonly ResourceManager _resourceManager;

        public ExcelEnumMapperTranslationLocator() {
            this._resourceManager = new ResourceManager(typeof(AnalysisModelEnumTranslations));
        }

        #region IEnumMapperTranslationLocator Members

        public string GetString(string key) {
            return this._resourceManager.GetString(key);
        }

        public IReadOnlyList<string> GetTranslations(string key) {
            var translations = new List<string>();

            // Loads the invariant-culture set, creating it if needed, without trying parent
            // cultures, so entries from other cultures are not searched.
            var resourceSet = this._resourceManager.GetResourceSet(CultureInfo.InvariantCulture, true, false);
            foreach (DictionaryEntry resourceEntry in resourceSet) {
                // The culture-sensitive prefix match means key "Type" would also collect
                // "TypeName"; an empty key collects every entry, in the set's enumeration order.
                if (resourceEntry.Key.ToString().StartsWith(key))
                    translations.Add(resourceEntry.Value.ToString());
            }

            return translations;
        }

        #endregion
    }
}
