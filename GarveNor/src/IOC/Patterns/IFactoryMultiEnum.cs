/*
 * Factory returning a service by enum value, where services declare several supported values.
 */
using System;

namespace GarveNor.IOC.Patterns
{
    public interface IFactoryMultiEnum<in TEnum, out TService> where TEnum : Enum where TService : IServiceForMultiEnum<TEnum>
    {
        TService GetService(TEnum enumValue);
    }
}
