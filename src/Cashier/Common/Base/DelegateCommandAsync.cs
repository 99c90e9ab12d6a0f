/*
 * Wraps an async delegate as a Prism command whose CanExecute is always true. Execute starts the
 * delegate and returns at its first await without waiting for it to finish, and the generic form
 * passes the parameter only when it is a T.
 */
using Prism.Commands;

namespace Cashier.Common.Base
{
    public class DelegateCommandAsync : DelegateCommandBase
    {
        private readonly Func<Task> _execute;


        public DelegateCommandAsync(Func<Task> execute)
        {
            _execute = execute;
        }

        protected override bool CanExecute(object parameter)
        {
            return true;
        }

        protected override async void Execute(object parameter) => await _execute();
    }

    public class DelegateCommandAsync<T> : DelegateCommandBase
    {
        private readonly Func<T,Task> _execute;


        public DelegateCommandAsync(Func<T, Task> execute)
        {
            _execute = execute;
        }

        protected override bool CanExecute(object parameter)
        {
            return true;
        }

        protected override async void Execute(object parameter)
        {
            // A null or wrongly typed parameter skips the delegate without any signal.
            if (parameter is T t1)
                await _execute(t1);
        }
    }
}
