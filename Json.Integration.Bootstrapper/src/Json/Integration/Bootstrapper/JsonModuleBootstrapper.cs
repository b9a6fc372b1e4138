/*
 * Registers the JSON model-exchange module's services in a dependency-injection container by
 * overriding the hook methods of BootstrapperAbstract. The convention scan covers the assembly
 * holding JsonImportService, with IAnalysisDataModelTypesInformation passed as an interface to
 * include. The manual registrations then replace some of those entries and add the JSON converter
 * collections and the coordinate converters. The analysis data model's own registrations and its
 * post-injection setup are handed to AnalysisDataModelRegistrations. The container and
 * registrationByConvention fields are inherited from the base class and shared by every hook.
 */
using ModelExchanger.Json.Conversion.Implementation;
using GarveNor.IOC;
using ModelExchanger.Json.Conversion.Implementation.ContractResolvers;
using ModelExchanger.Json.Conversion.Implementation.Converters;
using ModelExchanger.Json.Conversion.Implementation.Interfaces;
using System;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Integration.Bootstrapper;

namespace Json.Integration.Bootstrapper
{
    /// <summary>
    /// Bootstrapper bootstrapper for the JSON-Model-Exchange
    /// </summary>
    public sealed class JsonModuleBootstrapper : BootstrapperAbstract
    {
        public JsonModuleBootstrapper() : base(false)
        {
        }

        /// <inheritdoc cref="BootstrapperAbstract.ModuleRegistrationsByConvention"/>
        protected override void ModuleRegistrationsByConvention()
        {
            var allRegistrationsByConvention = registrationByConvention.GetAllRegistrationsByConvention(
                assembliesToScan: new[]
                {
                    typeof(JsonImportService).Assembly,
                },
                interfaceTypesToExclude: null,
                interfaceTypesToInclude: new HashSet<Type>
                {
                    typeof(IAnalysisDataModelTypesInformation),
                });

            Register(allRegistrationsByConvention);
        }

        /// <inheritdoc cref="BootstrapperAbstract.ModuleManualRegistrations"/>
        protected override void ModuleManualRegistrations()
        {
            // The convention scan above has already registered some of these interfaces (transient);
            // the registrations below replace them, so overriding is allowed while they run.
            container.Options.AllowOverridingRegistrations = true;

            // A singleton lifetime means every consumer resolving this interface gets the same
            // instance.
            container.RegisterSingleton<IAnalysisDataModelTypesInformation, AnalysisDataModelTypesInformation>();

            var assembliesToScan = new[]
            {
                typeof(IJsonConverter).Assembly
            };

            // Both collections scan the assembly that defines IJsonConverter, so each
            // implementation found there joins its interface's collection.
            container.Collection.Register(typeof(IJsonConverter), assembliesToScan);
            container.Collection.Register(typeof(IContractResolver), assembliesToScan);

            container.Register<IReferenceObjectToJsonConverter, ReferenceObjectToJsonConverter>();
            container.Register<ICoordinateConverter, CoordinateConverter>();
            container.Register<ICoordinateCollectionConverter, CoordinateCollectionConverter>();

            // Turning overriding off again makes any later duplicate registration fail instead of
            // silently replacing these.
            container.Options.AllowOverridingRegistrations = false;
        }

        /// <inheritdoc cref="BootstrapperAbstract.NonModuleRegistrations"/>
        protected override void NonModuleRegistrations()
        {
            // The analysis data model's convention registrations go through the same inherited
            // scanner, and its manual ones are made directly on the container.
            Register(AnalysisDataModelRegistrations.GetRegistrationsByConvention(registrationByConvention));
            AnalysisDataModelRegistrations.PerformManualRegistrations(container);
        }

        /// <inheritdoc cref="BootstrapperAbstract.SetupPostDependencyInjection"/>
        protected override void SetupPostDependencyInjection()
        {
            AnalysisDataModelRegistrations.SetupPostDependencyInjection();
        }
    }
}
