/*
 * Resolves services from a Simple Injector scope passed in by the subclass, and disposes that
 * scope when this object is disposed. Subclasses can extend cleanup by overriding Dispose(bool).
 */
using System;
using SimpleInjector;

namespace GarveNor.IOC
{
	public abstract class ScopedServiceProviderBase : IScopedServiceProvider
	{
		private readonly Scope scope;

		protected ScopedServiceProviderBase(Scope scope)
		{
			this.scope = scope;
		}

		public TService GetService<TService>() where TService : class => scope.GetInstance<TService>();

		public object GetService(Type tService) => scope.GetInstance(tService);

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				scope?.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
