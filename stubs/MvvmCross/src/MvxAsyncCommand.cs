// Stand-in for MvvmCross's MvxAsyncCommand (package not served here): runs its task (nothing cancels it);
// unless concurrent runs are allowed it cannot execute while a run is going on.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public class MvxAsyncCommand : MvxCommandBase, ICommand
    {
        private readonly Func<CancellationToken, Task> execute;
        private readonly Func<bool> canExecute;
        private readonly bool allowConcurrentExecutions;
        private int runningExecutions;

        public MvxAsyncCommand(Func<CancellationToken, Task> execute, Func<bool> canExecute = null, bool allowConcurrentExecutions = false)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
            this.allowConcurrentExecutions = allowConcurrentExecutions;
        }

        public bool CanExecute(object parameter) =>
            (this.allowConcurrentExecutions || this.runningExecutions == 0) && (this.canExecute == null || this.canExecute());

        public async void Execute(object parameter)
        {
            if (!this.CanExecute(parameter))
                return;

            Interlocked.Increment(ref this.runningExecutions);
            this.RaiseCanExecuteChanged();
            try
            {
                // In this stub the task always gets CancellationToken.None, unlike MvvmCross,
                // whose command passes a token that its Cancel method can cancel.
                await this.execute(CancellationToken.None);
            }
            finally
            {
                Interlocked.Decrement(ref this.runningExecutions);
                this.RaiseCanExecuteChanged();
            }
        }
    }
}
