/*
 * Synchronous WPF commands built from delegates: the generic form casts the command parameter to
 * TParameter for both delegates, while the non-generic form ignores it and adds parameterless
 * CanExecute and Execute for direct calls from code.
 */
using System;
using WelleLia.ArcGISMap.Commands.Base;

namespace WelleLia.ArcGISMap.Commands
{
	public class DelegateCommand<TParameter> : CommandBase
	{
		private readonly Action<TParameter> _executeAction;
		private readonly Func<TParameter, bool> _canExecuteAction;
		public DelegateCommand(Action<TParameter> executeAction, Func<TParameter, bool> canExecuteAction)
		{
			_executeAction = executeAction;
			_canExecuteAction = canExecuteAction;
		}
		/// <summary>
		/// An object that is not a TParameter makes the cast throw, as does null for a value type.
		/// </summary>
		public override bool CanExecute(object parameter) => _canExecuteAction.Invoke((TParameter)parameter);
		public override void Execute(object parameter) => _executeAction.Invoke((TParameter)parameter);
	}

	public class DelegateCommand : CommandBase
	{
		private readonly Action _executeAction;
		private readonly Func<bool> _canExecuteAction;

		/// <summary>
		/// Without a predicate the command can always execute.
		/// </summary>
		public DelegateCommand(Action executeAction) => (_executeAction, _canExecuteAction) = (executeAction, () => true);

		public DelegateCommand(Action executeAction, Func<bool> canExecuteAction) => (_executeAction, _canExecuteAction) = (executeAction, canExecuteAction);

		public bool CanExecute() => _canExecuteAction.Invoke();
		public override bool CanExecute(object parameter) => CanExecute();

		public void Execute() => _executeAction.Invoke();
		public override void Execute(object parameter) => Execute();
	}
}
