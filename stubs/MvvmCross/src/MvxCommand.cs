// Stand-in for MvvmCross's MvxCommand (package not served here): a command that runs its action.
using System;
using System.Windows.Input;

namespace MvvmCross.Commands
{
    public class MvxCommand : MvxCommandBase, ICommand
    {
        private readonly Action execute;

        public MvxCommand(Action execute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
        }

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => this.execute();
    }
}
