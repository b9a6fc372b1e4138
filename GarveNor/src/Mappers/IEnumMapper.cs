/*
 * Converts enum values to and from strings, by generic type or by runtime Type. It also offers a
 * variant without spaces and two string-enum lookups that take a default enum value.
 */
using System;

namespace GarveNor.Mappers
{
    public interface IEnumMapper
    {
        string EnumToString<T>(T value);
        string EnumToString(Type enumType, object enumValue);
        string EnumToStringNoSpaces(Type enumType, object enumValue);
        T StringToEnum<T>(string value);
        object StringToEnum(Type enumType, string value);
        string GetString4StringEnum<TEnum>(string cssProp, TEnum? defaultEnum) where TEnum : struct;
        TEnum GetEnum4String<TEnum>(string cssProp, TEnum defaultEnum) where TEnum : struct;
    }
}
