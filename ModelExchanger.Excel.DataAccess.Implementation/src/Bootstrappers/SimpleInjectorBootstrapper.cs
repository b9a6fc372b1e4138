using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FluentValidation;
using GarveNor.FluentValidation;
using GarveNor.IOC;
using GarveNor.Mappers;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Compatibility;
using ModelExchanger.Excel.DataAccess.Implementation.Configurations;
using ModelExchanger.Excel.DataAccess.Implementation.Information;
using ModelExchanger.Excel.DataAccess.Implementation.Readers.TypeReaders;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.Model;
using ModelExchanger.Excel.DataAccess.Implementation.Writers.TypeWriters;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.EnumMapping;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Tools.Excel;
using ModelExchanger.Tools.Excel.Wrappers;
using SimpleInjector;

namespace ModelExchanger.Excel.DataAccess.Implementation.Bootstrappers
{
    /// <summary>
    /// Container of the Excel data access: the import and export services with their readers,
    /// writers, configurations and validators. Each <see cref="CreateScope"/> is one scope, with its
    /// own event service and workbook wrapper.
    /// </summary>
    public sealed class SimpleInjectorBootstrapper : BootstrapperAbstract
    {
        private static readonly Assembly ThisAssembly = typeof(SimpleInjectorBootstrapper).Assembly;

        public SimpleInjectorBootstrapper()
            : base(false)
        {
        }

        /// <summary>
        /// Starts a scope; disposing the returned provider ends it.
        /// </summary>
        public IServiceProvider CreateScope()
        {
            return CreateAsyncScope();
        }

        /// <summary>
        /// The classes that are registered by hand below (with a lifestyle, as a collection or as a
        /// decorator) and the classes that are not services are left out of the scan.
        /// </summary>
        protected override void ModuleRegistrationsByConvention()
        {
            var implementationTypesToExclude = new HashSet<Type>(container.GetTypesToRegister(typeof(IValidator<>), new[] { ThisAssembly }))
            {
                typeof(SimpleInjectorBootstrapper),
                typeof(ColumnInformation),
                typeof(ExcelObjectConfigurator),
                typeof(ExcelObjectPropertyCompatibilityResolver)
            };

            Register(registrationByConvention.GetAllRegistrationsByConvention(new[] { ThisAssembly }, implementationTypesToExclude, null, false));
        }

        protected override void ModuleManualRegistrations()
        {
            // The workbook wrapper holds the opened document, so the reader or writer of one scope
            // share it and the scope disposes it.
            container.Register<IExcelWrapper, EPPlusWrapper>(Lifestyle.Scoped);
            container.RegisterSingleton<IEnumMapper, ExcelEnumMapper>();
            container.RegisterSingleton<IExcelConstants, ExcelConstants>();

            // The row validators run around the document reader; the reference check runs around
            // the unique names check.
            container.Register<IExcelDocumentReader, Readers.ExcelDocumentReader>();
            container.RegisterDecorator<IExcelDocumentReader, ExcelValidator>();
            container.Register<IExcelModelValidator, ExcelModelUniqueNamesValidator>();
            container.RegisterDecorator<IExcelModelValidator, ExcelModelReferencesValidator>();

            container.Collection.Register<IExcelWorksheetReader>(ThisAssembly);
            container.Collection.Register<IExcelWorksheetWriter>(ThisAssembly);
            container.Collection.Register<IExcelTypeReader>(ThisAssembly);
            container.Collection.Register<IExcelTypeWriter>(ThisAssembly);

            // The configurations are built once; they and what they are built from live as long as
            // the container.
            RegisterSingletonCollection<IExcelObjectPropertyCompatibility>();
            container.RegisterSingleton<IExcelObjectPropertyCompatibilityResolver, ExcelObjectPropertyCompatibilityResolver>();
            RegisterSingletonCollection<IExcelObjectConfiguration>();
            container.RegisterSingleton<IExcelObjectConfigurator>(() => CreateObjectConfigurator(container.GetAllInstances<IExcelObjectConfiguration>()));

            container.Register(typeof(IValidator<>), new[] { ThisAssembly });
            container.Register<IValidatorFactory, ValidatorFactory>();
            container.Register(typeof(IStringEnumCollectionValidatorService<>), typeof(StringEnumCollectionValidatorService<>));
        }

        private void RegisterSingletonCollection<TService>() where TService : class
        {
            var registrations = container.GetTypesToRegister(typeof(TService), new[] { ThisAssembly })
                .Select(type => Lifestyle.Singleton.CreateRegistration(type, container));
            container.Collection.Register(typeof(TService), registrations);
        }

        /// <summary>
        /// The reader reads the types in the configurator's order and the mapping after it resolves
        /// references in that order, so each type comes after the types it depends on: worksheet
        /// order first, results last, then by the configured dependencies.
        /// </summary>
        private static IExcelObjectConfigurator CreateObjectConfigurator(IEnumerable<IExcelObjectConfiguration> configurations)
        {
            var ordered = configurations
                .OrderBy(configuration => typeof(ExcelResultBase).IsAssignableFrom(configuration.ConfiguredType))
                .ThenBy(configuration => configuration.WorksheetOrder)
                .ToArray();
            var byType = ordered.ToDictionary(configuration => configuration.ConfiguredType);

            return new ExcelObjectConfigurator(new ExcelObjectConfigurator(ordered).GetTypeDependencyTree()
                .Select(type => byType[type])
                .ToArray());
        }
    }
}
