/*
 * Disposable container root that creates threaded or async scopes and verifies dependency
 * injection.
 */
using System;

namespace GarveNor.IOC
{
    public interface IBootstrapper : IDisposable
    {
        IScopedServiceProvider CreateThreadedScope();
        IScopedServiceProvider CreateAsyncScope();
        void VerifyDependencyInjection();
    }
}
