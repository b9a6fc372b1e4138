// Stand-in for MvvmCross's WPF setup (package not served here): registers the UI-thread dispatcher and the
// view loader, runs the application's Initialize and puts the view of its start view model into the window.
using System.Windows;
using MvvmCross.Base;
using MvvmCross.Core;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Wpf.Core
{
    public class MvxWpfSetup<TApplication> : MvxSetup
        where TApplication : MvvmCross.ViewModels.MvxApplication, new()
    {
        private TApplication application;

        public override void Initialize()
        {
            this.InitializeFirstChance();
            this.application = new TApplication();
            this.application.Initialize();
        }

        public override void RunAppStart(Window window)
        {
            window.Content = Mvx.IoCProvider.Resolve<IMvxWpfViewLoader>().CreateView(new MvxViewModelRequest(this.application.AppStartViewModelType));
        }

        protected override void InitializeFirstChance()
        {
            Mvx.IoCProvider.RegisterSingleton(typeof(IMvxMainThreadAsyncDispatcher), MvxWpfMainThreadAsyncDispatcher.Instance);
            Mvx.IoCProvider.RegisterSingleton(typeof(IMvxWpfViewLoader), new MvxWpfViewLoader());
        }
    }
}
