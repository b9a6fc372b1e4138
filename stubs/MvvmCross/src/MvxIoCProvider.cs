// Stand-in for MvvmCross's IoC provider (package not served here): registrations are handed on to
// Microsoft.Extensions.DependencyInjection; the container is rebuilt after each new registration.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace MvvmCross.IoC
{
    public class MvxIoCProvider
    {
        private readonly IServiceCollection services = new ServiceCollection();
        private IServiceProvider provider;

        private IServiceProvider Provider => this.provider ??= this.services.BuildServiceProvider();

        public void RegisterSingleton(Type serviceType, object instance)
        {
            this.services.AddSingleton(serviceType, instance);
            this.provider = null;
        }

        /// <summary>
        /// Every resolve calls the constructor again.
        /// </summary>
        public void RegisterType<TInterface>(Func<TInterface> constructor) where TInterface : class
        {
            this.services.AddTransient(typeof(TInterface), _ => constructor());
            this.provider = null;
        }

        /// <summary>
        /// One instance of the implementation, created at its first resolve, is shared by all its service types.
        /// </summary>
        public void RegisterLazySingleton(Type serviceType, Type implementationType)
        {
            if (serviceType != implementationType)
                this.services.AddSingleton(serviceType, services => services.GetRequiredService(implementationType));
            else
                this.services.AddSingleton(implementationType);
            this.provider = null;
        }

        public T Resolve<T>() => this.Provider.GetRequiredService<T>();

        /// <summary>
        /// Creates a new instance of the type, its constructor's parameters resolved from the registrations.
        /// </summary>
        public object IoCConstruct(Type type) => ActivatorUtilities.CreateInstance(this.Provider, type);
    }
}
