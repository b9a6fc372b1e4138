// Stand-in for MvvmCross's WPF MvxApplication (package not served here): at start-up it runs the registered
// setup, and once the start-up window is up it shows the application's start view model in it.
using System;
using System.Windows;
using MvvmCross.Core;

namespace MvvmCross.Platforms.Wpf.Views
{
    public abstract class MvxApplication : Application
    {
        private MvxSetup setup;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            this.RegisterSetup();
            this.setup.Initialize();
            // Runs after start-up has created the StartupUri window.
            this.Dispatcher.BeginInvoke(new Action(() => this.setup.RunAppStart(this.MainWindow)));
        }

        protected virtual void RegisterSetup()
        {
        }

        protected void RegisterSetupType<TSetup>() where TSetup : MvxSetup, new()
        {
            this.setup = new TSetup();
        }
    }
}
