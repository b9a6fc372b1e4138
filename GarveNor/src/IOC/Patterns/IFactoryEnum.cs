/*
 * Factory returning the service for an enum value, where each service declares one supported
 * value.
 */
using System;

// ReSharper disable CheckNamespace

namespace GarveNor.IOC.Patterns
{
    public interface IFactoryEnum<in TEnum, out TService> where TEnum : Enum where TService : IServiceForEnum<TEnum>
    {
        TService GetService(TEnum enumValue);
    }
}
