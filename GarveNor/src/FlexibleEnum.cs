using System;

namespace GarveNor
{
    /// <summary>
    /// An enum value that can also carry a text outside the enum. Such a text is held with the
    /// value int.MaxValue, the member the enums used here reserve for "other"; ToString gives the
    /// text or else the member's name, and the string constructor reads either back.
    /// </summary>
    public class FlexibleEnum<T> where T : struct, Enum
    {
        private const int OtherMarker = int.MaxValue;

        /// <summary>
        /// Holds default(T).
        /// </summary>
        public FlexibleEnum()
        {
        }

        public FlexibleEnum(T value)
        {
            Value = value;
        }

        /// <summary>
        /// The exact name of a member gives that member; any other text is kept as it is, with the
        /// value int.MaxValue.
        /// </summary>
        public FlexibleEnum(string value)
        {
            if (value != null && Enum.TryParse(value, false, out T parsed) && Enum.IsDefined(typeof(T), parsed)
                && parsed.ToString() == value)
            {
                Value = parsed;
            }
            else
            {
                Value = (T)Enum.ToObject(typeof(T), OtherMarker);
                ValueOther = value;
            }
        }

        /// <summary>
        /// The text is kept only when value is int.MaxValue.
        /// </summary>
        public FlexibleEnum(T value, string valueOther)
        {
            Value = value;
            ValueOther = System.Convert.ToInt32(value) == OtherMarker ? valueOther : null;
        }

        public T Value { get; }

        /// <summary>
        /// The text of a value outside the enum; null for a member.
        /// </summary>
        public string ValueOther { get; }

        public static implicit operator FlexibleEnum<T>(T value) => new FlexibleEnum<T>(value);

        public static explicit operator T(FlexibleEnum<T> flexibleEnum) => flexibleEnum.Value;

        public static explicit operator int(FlexibleEnum<T> flexibleEnum) => System.Convert.ToInt32(flexibleEnum.Value);

        /// <summary>
        /// Compares the value only, so any text outside the enum equals the int.MaxValue member.
        /// </summary>
        public static bool operator ==(FlexibleEnum<T> flexibleEnum, T value) =>
            !(flexibleEnum is null) && flexibleEnum.Value.Equals(value);

        public static bool operator !=(FlexibleEnum<T> flexibleEnum, T value) => !(flexibleEnum == value);

        public override bool Equals(object obj)
        {
            return obj is FlexibleEnum<T> other && Value.Equals(other.Value) && ValueOther == other.ValueOther;
        }

        public override int GetHashCode() => (Value, ValueOther).GetHashCode();

        public override string ToString() => ValueOther ?? Value.ToString();
    }
}
