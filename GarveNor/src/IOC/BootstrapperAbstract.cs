using System;
using System.Collections.Generic;
using GarveNor.Events;
using GarveNor.FluentValidation.Validators;
using GarveNor.Mappers;
using SimpleInjector;
using SimpleInjector.Lifestyles;

namespace GarveNor.IOC
{
	/// <summary>
	/// Base of the module bootstrappers: owns one container, registers the shared GarveNor services,
	/// then the module's own registrations, and hands out thread or async scopes on it.
	/// </summary>
	public abstract class BootstrapperAbstract : IBootstrapper
	{
		protected readonly Container container;
		protected readonly RegistrationByConvention registrationByConvention;

		/// <param name="delayInitialization">
		/// False: the registrations run at once. True: the subclass sets its own fields first and then
		/// calls <see cref="Initialize"/> itself.
		/// </param>
		protected BootstrapperAbstract(bool delayInitialization)
		{
			container = new Container();
			// Scoped registrations live in whichever scope is active: an async scope if one is, else
			// a thread scope.
			container.Options.DefaultScopedLifestyle = Lifestyle.CreateHybrid(new AsyncScopedLifestyle(), new ThreadScopedLifestyle());
			registrationByConvention = new RegistrationByConvention();

			if (!delayInitialization)
				Initialize();
		}

		/// <summary>
		/// Registers the shared services, then the module's convention, manual and non-module
		/// registrations, and finally runs the post-injection setup.
		/// </summary>
		protected void Initialize()
		{
			container.Register<IEventService, EventService>(Lifestyle.Scoped);
			container.Register<IReferenceDictionary, ReferenceDictionary>(Lifestyle.Scoped);
			container.Register<IPolygonValidator, PolygonValidator>(Lifestyle.Singleton);

			ModuleRegistrationsByConvention();
			ModuleManualRegistrations();
			NonModuleRegistrations();

			// Registered last, so a module's own conditional IServiceProvider registration wins for
			// its consumers; every other consumer gets the container.
			container.RegisterConditional<IServiceProvider>(Lifestyle.Singleton.CreateRegistration<IServiceProvider>(() => container, container),
															context => !context.Handled);

			SetupPostDependencyInjection();
		}

		/// <summary>
		/// Registers each interface with its class, transient.
		/// </summary>
		protected void Register(IEnumerable<RegistrationDTO> registrations)
		{
			foreach (RegistrationDTO registration in registrations)
				container.Register(registration.InterfaceType, registration.ImplementationType);
		}

		/// <summary>
		/// Registers the module's own types found by convention.
		/// </summary>
		protected abstract void ModuleRegistrationsByConvention();

		/// <summary>
		/// Registers the module's own types that need decorators, collections, lifestyles or conditions.
		/// </summary>
		protected abstract void ModuleManualRegistrations();

		/// <summary>
		/// Registers the types of other modules this module uses.
		/// </summary>
		protected virtual void NonModuleRegistrations()
		{
		}

		/// <summary>
		/// Runs once all registrations are in place.
		/// </summary>
		protected virtual void SetupPostDependencyInjection()
		{
		}

		public IScopedServiceProvider CreateThreadedScope() => new ThreadedScope(container);

		public IScopedServiceProvider CreateAsyncScope() => new AsyncScope(container);

		public void VerifyDependencyInjection() => container.Verify();

		public void Dispose() => container.Dispose();
	}
}
