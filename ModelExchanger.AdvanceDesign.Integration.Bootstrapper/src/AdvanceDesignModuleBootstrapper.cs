/*
 * Registers the AdvanceDesign conversion and data-access types in a SimpleInjector container by
 * overriding the hooks of BootstrapperAbstract. The convention scan covers two assemblies, and
 * most interfaces it is given in its second set are registered by hand afterwards, either with a
 * chosen lifestyle or as collections built from whole assemblies. The analysis data model's
 * registrations are added as non-module ones, and its post-injection setup runs from this module's
 * own hook.
 */
using ModelExchanger.AnalysisDataModel.Integration.Bootstrapper;

namespace ModelExchanger.AdvanceDesign.Integration.Bootstrapper
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using AdvanceDesign.Conversion.Implementation;
    using AdvanceDesign.Conversion.Implementation.Interfaces;
    using AdvanceDesign.Conversion.Implementation.Repositories;
    using AdvanceDesign.Conversion.Implementation.Services;
    using GarveNor.FluentConfiguration;
    using AdvanceDesign.DataAccess.Contracts;
    using AdvanceDesign.DataAccess.Implementation;
    using AdvanceDesign.DataAccess.Implementation.Configurations;
    using AdvanceDesign.DataAccess.Implementation.Information;
    using AdvanceDesign.DataAccess.Implementation.Interfaces;
    using AdvanceDesign.DataAccess.Implementation.Readers;
    using AdvanceDesign.DataAccess.Implementation.Readers.Infrastructure;
    using AdvanceDesign.DataAccess.Implementation.Validators.Messages;
    using GarveNor.IOC;
    using SimpleInjector;

    public sealed class AdvanceDesignModuleBootstrapper : BootstrapperAbstract
    {
        public AdvanceDesignModuleBootstrapper()
            : base(false)
        {
        }

        protected override void SetupPostDependencyInjection()
        {
            // The analysis data model's setup step runs here, so it happens whenever this module's
            // post-injection hook is called.
            AnalysisDataModelRegistrations.SetupPostDependencyInjection();
        }

        protected override void ModuleRegistrationsByConvention()
        {
            // The scan covers the assemblies holding AdvanceDesignAutoMapperWrapper and
            // AdvanceDesignWrapper. Seven of the eleven interfaces in the second set are
            // registered by hand in ModuleManualRegistrations, so an interface added there may
            // also need a line below.
            var registrations = registrationByConvention.GetAllRegistrationsByConvention(
                new[]
                {
                    typeof(AdvanceDesignAutoMapperWrapper).Assembly,
                    typeof(AdvanceDesignWrapper).Assembly,
                },
                new HashSet<Type>
                {
                    typeof(MissingPropertyMessage),
                    typeof(AdvanceDesignSectionIdentifier)
                },
                new HashSet<Type>
                {
                    typeof(IAdvanceDesignWrapper),
                    typeof(IAdvanceDesignSectionReader),
                    typeof(IAdvanceDesignObjectPropertyConfiguration),
                    typeof(IAdvanceDesignObjectConfiguration),
                    typeof(IAdvanceDesignObjectConfigurator),
                    typeof(IAdvanceDesignWrapperService),
                    typeof(IObjectConfigurator<IAdvanceDesignObjectConfiguration>),
                    typeof(IColumnInformation),
                    typeof(IPropertyInformation),
                    typeof(IAdvanceDesignObjectRetrieverService),
                    typeof(IAdvanceDesignCrossSectionRepository)
                },
                false
            );

            // Registrations found by convention take effect only once passed to the base Register.
            base.Register(registrations);
        }

        protected override void ModuleManualRegistrations()
        {
            // Scoped means one wrapper per active scope; resolving it with no scope active makes
            // SimpleInjector throw.
            container.Register<IAdvanceDesignWrapper, AdvanceDesignWrapper>(Lifestyle.Scoped);
            container.RegisterSingleton<IAdvanceDesignWrapperService, AdvanceDesignWrapperService>();

            // Registering by assembly collects every concrete IAdvanceDesignSectionReader in that
            // assembly, so a new reader class placed there joins the collection without a code
            // change.
            container.Collection.Register<IAdvanceDesignSectionReader>(
                typeof(AdvanceDesignSectionReader).Assembly
            );

            container.RegisterSingleton<IAdvanceDesignObjectConfigurator, AdvanceDesignObjectConfigurator>();
           
            // Configurations are collected from the configurator's assembly; each one found there
            // becomes part of the collection. They are singletons like the configurator that reads
            // them all in its constructor (a transient one there is a lifestyle mismatch).
            container.Collection.Register<IAdvanceDesignObjectConfiguration>(
                container.GetTypesToRegister<IAdvanceDesignObjectConfiguration>(typeof(AdvanceDesignObjectConfigurator).Assembly)
                         .Select(type => Lifestyle.Singleton.CreateRegistration(type, container))
            );
            
            // Retriever services are collected from their assembly the same way, as are the
            // cross-section repositories below.
            container.Collection.Register<IAdvanceDesignObjectRetrieverService>(
                typeof(AdvanceDesignRetrieverService).Assembly
            );
            
            container.Collection.Register<IAdvanceDesignCrossSectionRepository>(
                typeof(AdvanceDesignManufacturedCrossSectionRepository).Assembly
            );
        }

        protected override void NonModuleRegistrations()
        {
            // The analysis data model's convention registrations come first, then its manual
            // registrations on the same container.
            Register(AnalysisDataModelRegistrations.GetRegistrationsByConvention(registrationByConvention));
            AnalysisDataModelRegistrations.PerformManualRegistrations(container);
        }
    }
}
