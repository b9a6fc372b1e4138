using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Extensions;

namespace GarveNor.Mappers
{
    /// <summary>
    /// Writes an enum member as the translation stored under "EnumType_Member", or else as its
    /// name in sentence case ("GableColumn" becomes "Gable column"). Reading accepts, ignoring
    /// case, that text, the plain name, the alternatives stored under "EnumType_Member_..." and
    /// the member's number; anything else reads as null.
    /// </summary>
    public abstract class AbstractEnumMapper : IEnumMapper
    {
        private readonly IEnumMapperTranslationLocator translationLocator;

        /// <summary>
        /// Per enum type, every accepted text and the member it stands for.
        /// </summary>
        private readonly ConcurrentDictionary<Type, IReadOnlyDictionary<string, object>> textsByType = new ConcurrentDictionary<Type, IReadOnlyDictionary<string, object>>();

        protected AbstractEnumMapper(IEnumMapperTranslationLocator translationLocator)
        {
            this.translationLocator = Guard.IsNotNull(translationLocator, nameof(translationLocator));
        }

        public string EnumToString<T>(T value)
        {
            return EnumToString(typeof(T), value);
        }

        /// <summary>
        /// Null gives null; a value that is no member is written as its number.
        /// </summary>
        public string EnumToString(Type enumType, object enumValue)
        {
            if (enumValue == null)
            {
                return null;
            }

            enumType = GetEnumType(enumType);
            var name = Enum.GetName(enumType, enumValue);
            if (name == null)
            {
                return enumValue.ToString();
            }

            return translationLocator.GetString(enumType.Name + "_" + name) ?? name.AddSpacesBetweenCases(true);
        }

        public string EnumToStringNoSpaces(Type enumType, object enumValue)
        {
            return EnumToString(enumType, enumValue)?.Replace(" ", string.Empty);
        }

        /// <summary>
        /// T may be a nullable enum; text that matches no member gives default(T).
        /// </summary>
        public T StringToEnum<T>(string value)
        {
            var result = StringToEnum(typeof(T), value);
            return result == null ? default(T) : (T)result;
        }

        /// <summary>
        /// The member for the text or number, or null when the text is blank or matches no member.
        /// </summary>
        public object StringToEnum(Type enumType, string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            enumType = GetEnumType(enumType);
            var texts = textsByType.GetOrAdd(enumType, CollectTexts);
            return texts.TryGetValue(Normalize(value), out var member) ? member
                : long.TryParse(value.Trim(), out var number) && Enum.IsDefined(enumType, Enum.ToObject(enumType, number)) ? Enum.ToObject(enumType, number) : null;
        }

        /// <summary>
        /// The text for the member read from cssProp, or for defaultEnum when it matches none.
        /// </summary>
        public string GetString4StringEnum<TEnum>(string cssProp, TEnum? defaultEnum) where TEnum : struct
        {
            var value = (TEnum?)StringToEnum(typeof(TEnum), cssProp) ?? defaultEnum;
            return value.HasValue ? EnumToString(typeof(TEnum), value.Value) : null;
        }

        public TEnum GetEnum4String<TEnum>(string cssProp, TEnum defaultEnum) where TEnum : struct
        {
            return (TEnum?)StringToEnum(typeof(TEnum), cssProp) ?? defaultEnum;
        }

        private IReadOnlyDictionary<string, object> CollectTexts(Type enumType)
        {
            var texts = new Dictionary<string, object>();
            foreach (var name in Enum.GetNames(enumType))
            {
                var member = Enum.Parse(enumType, name);
                var key = enumType.Name + "_" + name;
                var accepted = new[] { name, name.AddSpacesBetweenCases(true), translationLocator.GetString(key) }
                    .Concat(translationLocator.GetTranslations(key + "_"));

                foreach (var text in accepted.Where(text => !string.IsNullOrWhiteSpace(text)))
                {
                    // The first member to claim a text keeps it.
                    texts.TryAdd(Normalize(text), member);
                }
            }

            return texts;
        }

        private static string Normalize(string text) => text.Trim().ToUpperInvariant();

        private static Type GetEnumType(Type type) => Guard.IsEnum(Nullable.GetUnderlyingType(type) ?? type, nameof(type));
    }
}
