// Stand-in for MvvmCross's WPF main-thread dispatcher (package not served here): runs actions on the WPF
// application's dispatcher, directly when already on its thread or when there is no application.
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using System.Windows;
using MvvmCross.Base;

namespace MvvmCross.Platforms.Wpf.Views
{
    public class MvxWpfMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        public static MvxWpfMainThreadAsyncDispatcher Instance { get; } = new MvxWpfMainThreadAsyncDispatcher();

        public async Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            try
            {
                var dispatcher = Application.Current?.Dispatcher;
                if (dispatcher == null || dispatcher.CheckAccess())
                    action();
                else
                    await dispatcher.InvokeAsync(action);
            }
            catch (Exception e) when (maskExceptions)
            {
                Trace.TraceError(e.ToString());
            }
        }
    }
}
