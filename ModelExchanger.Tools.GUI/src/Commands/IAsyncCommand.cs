/*
 * Contract for a command that runs asynchronously with a typed argument and also exposes a plain
 * ICommand.
 */
using System.Threading.Tasks;
using System.Windows.Input;

namespace ModelExchanger.Tools.GUI.Commands
{
    public interface IAsyncCommand<in T> : IRaiseCanExecuteChanged
    {
        Task ExecuteAsync(T obj);

        bool CanExecute(object obj);

        ICommand Command { get; }
    }
}
