using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace CalroLio.Bradarex.Library.Commands
{
    /// <summary>
    /// Execute starts the task and returns at its first await, as a command handler does.
    /// </summary>
    public class AsyncRelayCommand : RelayCommand
    {
        public AsyncRelayCommand(Func<Task> execute, Func<bool> canExecute, INotifyPropertyChanged owner)
            : base(async () => await execute(), canExecute, owner)
        {
        }
    }

    public class AsyncRelayCommand<T> : RelayCommand<T>
    {
        public AsyncRelayCommand(Func<T, Task> execute, Func<T, bool> canExecute, INotifyPropertyChanged owner)
            : base(async parameter => await execute(parameter), canExecute, owner)
        {
        }
    }
}
