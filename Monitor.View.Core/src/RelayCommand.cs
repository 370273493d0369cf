/*
 * Adapts a WPF ICommand to a pair of delegates. It casts the untyped command parameter to T before
 * it calls the action or the optional guard.
 */
using System;
using System.Windows.Input;

namespace Monitor.View.Core
{
    /// <summary>
    /// 把界面命令转给视图模型的方法
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // WPF's CommandManager raises the change event, so enablement is checked again on its
            // global requery and not per command.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // With no guard the command is always enabled. Otherwise a parameter that is not a T
            // fails at the cast.
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }
    }
}
