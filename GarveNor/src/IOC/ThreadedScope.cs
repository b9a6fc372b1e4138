/*
 * Opens a new thread-scoped Simple Injector scope on the container and disposes it with this
 * object.
 */
using SimpleInjector;
using SimpleInjector.Lifestyles;

namespace GarveNor.IOC
{
	public sealed class ThreadedScope : ScopedServiceProviderBase
	{
		internal ThreadedScope(Container container) : base(ThreadScopedLifestyle.BeginScope(container))
		{
		}
	}
}
