/*
 * Swaps the messages for the NotEmptyValidator and NotNullValidator keys for one fixed
 * required-field text and hands every other key to the base language manager.
 */
using FluentValidation.Resources;
using System.Collections.Generic;
using System.Globalization;

namespace GarveNor.FluentValidation
{
    public class ModelExchangerLanguageManager : LanguageManager
    {
        private readonly Dictionary<string, string> dictionary = new Dictionary<string, string>()
        {
            { "NotEmptyValidator", "The field '{PropertyName}' is required." },
            { "NotNullValidator", "The field '{PropertyName}' is required." }
        };

        public override string GetString(string key, CultureInfo culture = null)
        {
            // These two keys return the same text for every culture; only other keys pass the
            // culture on to the base lookup.
            if (dictionary.ContainsKey(key))
            {
                return dictionary[key];
            }

            return base.GetString(key, culture);
        }
    }
}
