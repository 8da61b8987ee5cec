/*
 * Wraps an asynchronous delegate as a WPF command that reports itself as not executable while a
 * run is in progress. Execute sets a busy flag and asks WPF to requery CanExecute. It then awaits
 * the delegate, clears the flag and requeries again, so bound controls stay disabled during the
 * await.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Ralbevel.Mvvm
{
    /// <summary>A command whose sole purpose is to
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.</summary>
    public class AsyncRelayCommand : ICommand
    {
        readonly Func<object, Task> _Execute;
        readonly Func<object, bool> _CanExecute;

        /// <summary>
        /// Busy flag, read and written with Interlocked. It is 1 while Execute awaits the delegate
        /// and 0 otherwise.
        /// </summary>
        long _IsExecutingState = 0;

        public AsyncRelayCommand(Func<object, Task> execute, Func<object, bool> canExecute = null)
        {
            _Execute = execute;
            // Without a predicate, only the busy flag decides CanExecute.
            _CanExecute = canExecute ?? (o => true);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }

        public bool CanExecute(object parameter)
        {
            if (Interlocked.Read(ref _IsExecutingState) != 0)
                return false;
            return _CanExecute(parameter);
        }
        public async void Execute(object parameter)
        {
            try
            {
                Interlocked.Exchange(ref _IsExecutingState, 1);
                RaiseCanExecuteChanged();
                await _Execute(parameter);
            }
            finally
            {
                Interlocked.Exchange(ref _IsExecutingState, 0);
                RaiseCanExecuteChanged();
            }
        }
    }

}
