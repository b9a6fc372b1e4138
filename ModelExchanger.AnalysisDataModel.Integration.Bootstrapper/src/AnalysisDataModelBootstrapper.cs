/*
 * Connects the analysis data model to the base bootstrapper's lifecycle: each overridden hook
 * forwards to AnalysisDataModelRegistrations and passes on the inherited convention helper or
 * container.
 */
using GarveNor.IOC;

namespace ModelExchanger.AnalysisDataModel.Integration.Bootstrapper
{
    public sealed class AnalysisDataModelBootstrapper : BootstrapperAbstract
    {
        public AnalysisDataModelBootstrapper() : base(false)
        {
        }

        protected override void ModuleRegistrationsByConvention()
        {
            var registrationDtos = AnalysisDataModelRegistrations.GetRegistrationsByConvention(registrationByConvention);
            // The convention scan only builds registration descriptors; this call is what adds
            // them to the container.
            Register(registrationDtos);
        }

        protected override void ModuleManualRegistrations()
        {
            AnalysisDataModelRegistrations.PerformManualRegistrations(container);
        }

        protected override void SetupPostDependencyInjection()
        {
            AnalysisDataModelRegistrations.SetupPostDependencyInjection();
        }
    }
}
