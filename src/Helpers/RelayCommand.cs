using System;
using System.Windows.Input;

namespace Logic.Helpers
{
    /// <summary>
    /// A command that runs the given action; BudgetedAccounts binds its approve and reject actions
    /// through it. It can always execute.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;

        public RelayCommand(Action<object> execute)
        {
            _execute = execute;
        }

        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
