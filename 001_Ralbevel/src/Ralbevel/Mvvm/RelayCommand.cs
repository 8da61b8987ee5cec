/*
 * Wraps a synchronous delegate and an optional predicate as a WPF command. CanExecuteChanged is
 * forwarded to CommandManager.RequerySuggested, so WPF re-evaluates CanExecute during its own
 * requery passes.
 */
using System;
using System.Windows.Input;

namespace Ralbevel.Mvvm
{
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            // The action is mandatory. A null predicate is allowed and makes the command always
            // executable.
            if (execute == null)
            {
                throw new ArgumentNullException("Leere Referenz für ein zwingend benötigtes Argument.");
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            if (_canExecute == null)
            {
                return true;
            }

            return _canExecute(parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Runs the action without consulting CanExecute, so callers that invoke it directly must
        /// check first.
        /// </summary>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
