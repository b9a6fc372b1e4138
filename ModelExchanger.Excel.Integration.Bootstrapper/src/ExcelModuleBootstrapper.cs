/*
 * Registers the Excel conversion module's services in a SimpleInjector container, combining
 * convention-based registrations, hand-written ones and those of the analysis data model. A
 * separate SimpleInjectorBootstrapper creates the scopes that are handed, as IServiceProvider,
 * only to SafModuleWrapper.
 */
using System;
using System.Collections.Generic;
using GarveNor.IOC;
using GarveNor.IOC.Patterns;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Integration.Bootstrapper;
using ModelExchanger.Excel.Conversion.Implementation;
using ModelExchanger.Excel.Conversion.Implementation.Manipulation;
using ModelExchanger.Excel.Conversion.Implementation.Mappers;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.Excel.DataAccess.Implementation.Bootstrappers;
using ModelExchanger.Excel.DataAccess.Implementation.Helpers;
using ModelExchanger.Excel.DataAccess.Models.EnumMapping;
using SimpleInjector;

namespace ModelExchanger.Excel.Integration.Bootstrapper
{
    public sealed class ExcelModuleBootstrapper : BootstrapperAbstract
    {
        private readonly SimpleInjectorBootstrapper safBootstrapper;

        public ExcelModuleBootstrapper()
            : base(true)
        {
            // The IServiceProvider factory in NonModuleRegistrations reads this field each time a
            // scoped provider is resolved.
            this.safBootstrapper = new SimpleInjectorBootstrapper();
            Initialize();
        }

        protected override void SetupPostDependencyInjection()
        {
            AnalysisDataModelRegistrations.SetupPostDependencyInjection();
        }

        protected override void ModuleRegistrationsByConvention()
        {
            // Scans only the assembly holding ExcelObjectMapper. The four Excel interfaces in the
            // second set (ISafModuleWrapper, IObjectMapperForType, IMapperContext, ISubsoilCache)
            // are each registered by hand in ModuleManualRegistrations.
            IEnumerable<RegistrationDTO> registrations = registrationByConvention.GetAllRegistrationsByConvention(
                new[]
                {
                    typeof(ExcelObjectMapper).Assembly
                },
                new HashSet<Type>
                {
                    typeof(ExcelObjectMapperException)
                },
                new HashSet<Type>
                {
                    typeof(GarveNor.Reflection.IReflectionHelper),
                    typeof(ISafModuleWrapper),
                    typeof(IObjectMapperForType),
                    typeof(IMapperContext),
                    typeof(ISubsoilCache)
                },
                false);

            Register(registrations);
        }

        protected override void ModuleManualRegistrations()
        {
            // Registers every IObjectMapperForType implementation in the assembly of
            // ObjectMapperForTypeBase<,> as one collection, so a consumer receives all type
            // mappers together.
            container.Collection.Register(typeof(IObjectMapperForType), new[] { typeof(ObjectMapperForTypeBase<,>).Assembly });

            // Scoped: one wrapper per container scope, which ties it to the scoped
            // IServiceProvider it is given.
            container.Register<ISafModuleWrapper, SafModuleWrapper>(Lifestyle.Scoped);

            // Closed generic registrations for the two element types, each with SimpleInjector's
            // default transient lifestyle.
            container.Register<ICurveExtractor<AnalysisDataModel.StructuralElements.StructuralPointConnection>,
                CurveExtractor<AnalysisDataModel.StructuralElements.StructuralPointConnection>>();

            container.Register<ICurveExtractor<AnalysisDataModel.Subtypes.Coordinate>,
                    CurveExtractor<AnalysisDataModel.Subtypes.Coordinate>>();

            // One context per scope, shared by all mappers resolved in that scope.
            container.Register<IMapperContext, MapperContext>(Lifestyle.Scoped);

            // Shared with the reference dictionary's lifetime, so ExcelObjectMapper clears the
            // same cache that the mappers fill.
            container.Register<ISubsoilCache, SubsoilCache>(Lifestyle.Scoped);

            // The workbook's enum texts, and the polygon contour parser, come from the Excel data
            // access.
            container.RegisterSingleton<IEnumMapper, ExcelEnumMapper>();
            container.Register<IExcelCompositeShapeParser, ExcelCompositeShapeParser>();

            // Objects the workbook keeps on several sheets are split and joined by these.
            container.Collection.Register<IExcelObjectManipulator>(typeof(IExcelObjectManipulator).Assembly);
            // The factory hands out manipulators keyed by the SupportedManipulationsFor enum.
            container.Register<IFactoryEnum<SupportedManipulationsFor, IExcelObjectManipulator>, FactoryEnum<SupportedManipulationsFor, IExcelObjectManipulator>>();
        }

        protected override void NonModuleRegistrations()
        {
            // The analysis data model's types go through the same convention helper, then its
            // manual registrations follow.
            Register(AnalysisDataModelRegistrations.GetRegistrationsByConvention(registrationByConvention));
            AnalysisDataModelRegistrations.PerformManualRegistrations(container);
            // Each container scope gets one provider, created from a fresh safBootstrapper scope.
            Registration registration = Lifestyle.Scoped.CreateRegistration<IServiceProvider>(() => safBootstrapper.CreateScope(), container);
            // The condition limits this registration to SafModuleWrapper, so no other consumer of
            // IServiceProvider is given it.
            container.RegisterConditional<IServiceProvider>(registration, context =>
                context.Consumer.ImplementationType == typeof(SafModuleWrapper));
        }
    }
}
