using System;

// ReSharper disable once CheckNamespace
namespace GarveNor.IOC.Patterns
{
    /// <summary>
    /// Service bound to one enum value.
    /// </summary>
    public interface IServiceForEnum<out TEnum> where TEnum : Enum
    {
        TEnum Supports { get; }
    }
}
