/*
 * Fills the MvvmCross container at start. Settings and logger are registered as singletons, types
 * ending in "Service" and import/export view models as lazy singletons. StartupViewModel is the
 * start view model, and each resolve of the orchestrator gets a new instance.
 */
using GarveNor.IOC;
using log4net;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.ViewModels;

namespace ModelExchanger.Tools.GUI
{
	public class Setup : MvxApplication
	{
		public override void Initialize()
		{
			// ApplicationSettings is built right away, so a missing Nuget section throws during
			// initialization.
			Mvx.IoCProvider.RegisterSingleton(typeof(IApplicationSettings), new ApplicationSettings());
			Mvx.IoCProvider.RegisterSingleton(typeof(ILog), LogManager.GetLogger("Main"));

			this.CreatableTypes().EndingWith("Service").AsInterfaces().RegisterAsLazySingleton();
			this.CreatableTypes().Inherits<ViewModels.ImportViewModels.IImportViewModel>().AsTypes().RegisterAsLazySingleton();
			this.CreatableTypes().Inherits<ViewModels.ExportViewModels.IExportViewModel>().AsTypes().RegisterAsLazySingleton();

			this.RegisterAppStart<ViewModels.StartupViewModel>();

			Mvx.IoCProvider.RegisterType<IBootstrapperOrchestrator>(() => new BootstrapperOrchestrator());
		}
	}
}
