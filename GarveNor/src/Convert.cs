using System;

namespace GarveNor
{
    /// <summary>
    /// Conversions that fall back to a default instead of throwing.
    /// </summary>
    public static class Convert
    {
        /// <summary>
        /// Reads the value's text (a name, ignoring case, or a number) as a defined member of T;
        /// null or anything else gives defaultValue.
        /// </summary>
        public static T ToEnum<T>(object value, T defaultValue) where T : struct, Enum
        {
            if (value != null && Enum.TryParse(value.ToString(), true, out T result) && Enum.IsDefined(typeof(T), result))
            {
                return result;
            }

            return defaultValue;
        }
    }
}
