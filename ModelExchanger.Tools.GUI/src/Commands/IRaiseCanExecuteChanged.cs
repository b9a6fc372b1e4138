/*
 * Lets callers make bound controls re-check whether a command can run.
 */
namespace ModelExchanger.Tools.GUI.Commands
{
    public interface IRaiseCanExecuteChanged
    {
        void RaiseCanExecuteChanged();
    }
}
