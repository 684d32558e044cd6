/*
 * Two ICommand implementations that wrap delegates and raise CanExecuteChanged whenever their
 * owner raises PropertyChanged, for any property name. The non-generic one ignores the parameter
 * and can only be built by subclasses; the generic one casts the parameter to T.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;

namespace CalroLio.Bradarex.Library.Commands
{
    /// <summary>
    /// A command whose can-execute check is asked again whenever a property of its owner
    /// changes.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public event EventHandler CanExecuteChanged;

        protected RelayCommand(Action execute, Func<bool> canExecute, INotifyPropertyChanged owner)
        {
            this.execute = execute;
            this.canExecute = canExecute;
            // owner must not be null; its event now holds a reference to this command, and nothing
            // here unsubscribes.
            owner.PropertyChanged += owner_PropertyChanged;
        }

        public bool CanExecute(object parameter)
        {
            // canExecute and execute are called without null checks, so both must be given.
            return canExecute();
        }

        public void Execute(object parameter)
        {
            execute();
        }

        private void owner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A command that takes the command parameter as a T.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public event EventHandler CanExecuteChanged;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute, INotifyPropertyChanged owner)
        {
            this.execute = execute;
            this.canExecute = canExecute;
            owner.PropertyChanged += owner_PropertyChanged;
        }

        public bool CanExecute(object parameter)
        {
            // A parameter that is not a T makes the cast throw; null only works when T is a
            // reference or nullable type.
            return canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            execute((T)parameter);
        }

        private void owner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
