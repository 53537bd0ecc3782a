/*
 * Wrap caller-supplied delegates as asynchronous WPF commands, one form passing the command
 * parameter cast to a type and one ignoring it; AsyncCommandBase turns Execute into an awaited
 * call to ExecuteAsync.
 */
using System;
using System.Threading.Tasks;
using WelleLia.ArcGISMap.Commands.Base;

namespace WelleLia.ArcGISMap.Commands
{
	public class AsyncDelegateCommand<TParameter> : AsyncCommandBase
	{
		private readonly Func<TParameter, Task> _executeAction;
		private readonly Func<TParameter, bool> _canExecuteAction;
		public AsyncDelegateCommand(Func<TParameter, Task> executeAction, Func<TParameter, bool> canExecuteAction)
		{
			_executeAction = executeAction;
			_canExecuteAction = canExecuteAction;
		}

		/// <summary>
		/// The cast throws if the parameter is not a TParameter, and a null parameter also throws
		/// when TParameter is a value type.
		/// </summary>
		public override bool CanExecute(object parameter) => _canExecuteAction.Invoke((TParameter)parameter);
		public override Task ExecuteAsync(object parameter) => _executeAction.Invoke((TParameter)parameter);
	}

	public class AsyncDelegateCommand : AsyncCommandBase
	{
		private readonly Func<Task> _executeAction;
		private readonly Func<bool> _canExecuteAction;

		public AsyncDelegateCommand(Func<Task> executeAction, Func<bool> canExecuteAction)
		{
			_executeAction = executeAction;
			_canExecuteAction = canExecuteAction;
		}

		public override bool CanExecute(object parameter) => _canExecuteAction.Invoke();
		public override Task ExecuteAsync(object parameter) => _executeAction.Invoke();
	}
}
