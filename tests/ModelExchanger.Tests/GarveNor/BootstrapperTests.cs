/*
 * Tests the IoC bootstrapping. An orchestrator hands back the same bootstrapper for a module
 * assembly whether it is asked by the assembly or by the assembly's name, and that bootstrapper's
 * registrations pass verification. A scoped service is shared within one scope, but not between a
 * threaded scope and an async scope opened inside it.
 */
using GarveNor.Events;
using GarveNor.IOC;
using ModelExchanger.AnalysisDataModel.Integration.Bootstrapper;
using Xunit;

namespace ModelExchanger.Tests.GarveNor
{
    public class BootstrapperTests
    {
        [Fact]
        public void OrchestratorHandsBackTheModuleBootstrapperOfAnAssemblyOnce()
        {
            var orchestrator = new BootstrapperOrchestrator();

            IBootstrapper first = orchestrator.GetBootstrapper(typeof(AnalysisDataModelBootstrapper).Assembly);

            Assert.IsType<AnalysisDataModelBootstrapper>(first);
            Assert.Same(first, orchestrator.GetBootstrapper(typeof(AnalysisDataModelBootstrapper).Assembly));
            Assert.Same(first, orchestrator.GetBootstrapper(typeof(AnalysisDataModelBootstrapper).Assembly.GetName().Name));
            // Runs the bootstrapper's own check of its registrations; the test passes only if this
            // does not throw.
            first.VerifyDependencyInjection();
        }

        [Fact]
        public void ScopedServiceIsOnePerScopeForThreadAndAsyncScopes()
        {
            IBootstrapper bootstrapper = new BootstrapperOrchestrator().GetBootstrapper(typeof(AnalysisDataModelBootstrapper).Assembly);

            using (var threaded = bootstrapper.CreateThreadedScope())
            {
                var events = threaded.GetService<IEventService>();
                Assert.Same(events, threaded.GetService<IEventService>());
                // The async scope is nested inside the threaded one, yet it still resolves its own
                // instance.
                using (var async = bootstrapper.CreateAsyncScope())
                    Assert.NotSame(events, async.GetService<IEventService>());
            }
        }
    }
}
