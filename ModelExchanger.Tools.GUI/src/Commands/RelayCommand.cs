/*
 * A WPF command that passes Execute and CanExecute to delegates given at construction; without a
 * predicate it can always execute.
 */
using System;
using System.Windows.Input;
namespace ModelExchanger.Tools.GUI.Commands
{
	public class RelayCommand : ICommand
	{
		#region Fields
		readonly Predicate<object> canExecute;
		readonly Action<object> execute;

		#endregion // Fields

		#region Constructors
		public RelayCommand(Predicate<object> canExecute, Action<object> execute)
		{
			this.canExecute = canExecute;
			this.execute = execute;
		}
		public RelayCommand(Action<object> execute)
		{
			this.execute = execute;
		}

		#endregion // Constructors

		#region ICommand Members
		/// <summary>
		/// Handlers attach to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its
		/// own input and focus triggers.
		/// </summary>
		public event EventHandler CanExecuteChanged
		{
			add => CommandManager.RequerySuggested += value;
			remove => CommandManager.RequerySuggested -= value;
		}

		public bool CanExecute(object parameter)
		{
			return canExecute == null || canExecute(parameter);
		}

		public void Execute(object parameter)
		{
			execute(parameter);
		}

		#endregion // ICommand Members
	}
}
