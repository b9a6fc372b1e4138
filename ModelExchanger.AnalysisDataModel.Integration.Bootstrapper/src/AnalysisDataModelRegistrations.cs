/*
 * Describes how the analysis data model is wired into a Simple Injector container: a convention
 * scan of the implementation assembly supplies most registrations, and manual registrations cover
 * open generics, collections, a decorator chain and consumer-dependent reference setters.
 */
using GarveNor.IOC;
using ModelExchanger.AnalysisDataModel.Contracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Implementation;
using ModelExchanger.AnalysisDataModel.Implementation.Comparison;
using ModelExchanger.AnalysisDataModel.Implementation.ReferenceDependencies;
using ModelExchanger.AnalysisDataModel.Implementation.Transformation;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using SimpleInjector;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ModelExchanger.AnalysisDataModel.Integration.Bootstrapper
{
    public static class AnalysisDataModelRegistrations
    {
        public static IReadOnlyList<RegistrationDTO> GetRegistrationsByConvention(RegistrationByConvention registrationByConvention)
        {
            // The comparison service is left out of the scan because PerformManualRegistrations
            // registers it together with its decorators.
            var allRegistrations = registrationByConvention.GetAllRegistrationsByConvention(new[] { typeof(AnalysisModelService).Assembly }, new HashSet<Type> { typeof(IAnalysisModelComparisonService) }, null, false);
            return allRegistrations;
        }

        public static void PerformManualRegistrations(Container container)
        {
            // Open generic mapping: resolving IReferenceValidator<T> for any T yields
            // ReferenceValidator<T>.
            container.Register(typeof(IReferenceValidator<>), typeof(ReferenceValidator<>));

            // Every IAnalysisObjectValidator implementation in that assembly joins one collection,
            // so consumers receive all of them.
            container.Collection.Register<IAnalysisObjectValidator>(typeof(AnalysisModelValidator).Assembly);
            container.Collection.Register<ICoordinateSystemTransformation<LocalCoordinateSystem>>(typeof(ICoordinateSystemTransformation<>).Assembly);

            container.Register<IAnalysisModelComparisonService, AnalysisModelComparisonServiceForNewObjects>();
            // Decorators wrap in registration order, so resolving the service gives UpdatedObjects
            // around DeletedObjects around NewObjects.
            container.RegisterDecorator<IAnalysisModelComparisonService, AnalysisModelComparisonServiceForDeletedObjects>();
            container.RegisterDecorator<IAnalysisModelComparisonService, AnalysisModelComparisonServiceForUpdatedObjects>();

            RegisterReferenceSetterClasses(container);
        }

        private static void RegisterReferenceSetterClasses(Container container)
        {
            // The setter chosen depends on the consumer: the reference fixer gets the strategy,
            // and the others are matched by constructor parameter name, so renaming those
            // parameters breaks resolution.
            container.RegisterConditional<IReferenceSetter, ReferenceSetterStrategy>(
                context => context.Consumer.ImplementationType == typeof(AnalysisModelReferenceFixer));
            container.RegisterConditional<IReferenceSetter, SingleReferenceSetter>(
                context => context.Consumer.Target.Parameter.Name == "singleReferenceSetter");
            container.RegisterConditional<IReferenceSetter, MultiReferencesSetter>(
                context => context.Consumer.Target.Parameter.Name == "referenceListSetter");
        }

        /// <summary>
        /// Called by the bootstrapper after registration; it has no work to do.
        /// </summary>
        public static void SetupPostDependencyInjection()
        {
            /* Nothing to do here */
        }
    }
}
