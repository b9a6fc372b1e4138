// Stand-in for MvvmCross's MvxCommandBase (package not served here): raises CanExecuteChanged on the UI thread.
using System;
using MvvmCross.Platforms.Wpf.Views;

namespace MvvmCross.Commands
{
    public abstract class MvxCommandBase
    {
        public event EventHandler CanExecuteChanged;

        public void RaiseCanExecuteChanged()
        {
            _ = MvxWpfMainThreadAsyncDispatcher.Instance.ExecuteOnMainThreadAsync(() => this.CanExecuteChanged?.Invoke(this, EventArgs.Empty));
        }
    }
}
