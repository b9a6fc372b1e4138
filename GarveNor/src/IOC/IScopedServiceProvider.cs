/*
 * Disposable service provider scope that adds a generic GetService restricted to reference types.
 */
using System;

namespace GarveNor.IOC
{
    public interface IScopedServiceProvider : IServiceProvider, IDisposable
    {
        TService GetService<TService>() where TService : class;
    }
}
