/*
 * Base classes for WPF commands whose change notification rides on
 * CommandManager.RequerySuggested.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WelleLia.ArcGISMap.Commands.Base
{
	public abstract class CommandBase : ICommand
	{
		public abstract bool CanExecute(object parameter);
		public abstract void Execute(object parameter);
		public event EventHandler CanExecuteChanged
		{
			add => CommandManager.RequerySuggested += value;
			remove => CommandManager.RequerySuggested -= value;
		}

		/// <summary>
		/// Asks WPF to re-query every command, not only this one.
		/// </summary>
		public void RaiseCanExecuteChanged() => CommandManager.InvalidateRequerySuggested();
	}

	public abstract class AsyncCommandBase : CommandBase
	{
		public abstract Task ExecuteAsync(object parameter);

		/// <summary>
		/// Async void: a faulted task's exception goes to the captured context, not back to the
		/// caller.
		/// </summary>
		public override async void Execute(object parameter) => await ExecuteAsync(parameter);
	}
}
