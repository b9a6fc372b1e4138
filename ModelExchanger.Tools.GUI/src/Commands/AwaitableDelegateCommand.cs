/*
 * Adapts parameterless async delegates to the generic awaitable command by wrapping them in
 * lambdas that ignore the command parameter.
 */
using System;
using System.Threading.Tasks;

namespace ModelExchanger.Tools.GUI.Commands
{
	public class AwaitableDelegateCommand : AwaitableDelegateCommand<object>
	{
		public AwaitableDelegateCommand(Func<Task> executeMethod) : base((o) => executeMethod())
		{
		}

		public AwaitableDelegateCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod) : base((o) => executeMethod(), (o) => canExecuteMethod())
		{
		}
	}
}
