using SimpleInjector;
using SimpleInjector.Lifestyles;

namespace GarveNor.IOC
{
	/// <summary>
	/// Starts an async-scoped lifestyle scope on the container as it is built; the scope follows the
	/// async flow, so it may be used across awaits.
	/// </summary>
	public sealed class AsyncScope : ScopedServiceProviderBase
	{
		internal AsyncScope(Container container) : base(AsyncScopedLifestyle.BeginScope(container))
		{
		}
	}
}
