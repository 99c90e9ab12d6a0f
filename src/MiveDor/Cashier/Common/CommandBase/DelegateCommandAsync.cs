/*
 * Prism command whose CanExecute always returns true and which, when run, awaits the supplied
 * asynchronous delegate and ignores the parameter.
 */
using System.Threading.Tasks;

using Prism.Commands;

namespace MiveDor.Cashier.Common.CommandBase
{
    public class DelegateCommandAsync: DelegateCommandBase
    {
        readonly Func<Task> _execute;
        public DelegateCommandAsync(Func<Task> execute)
        {
            _execute = execute;
        }
        protected override bool CanExecute(object parameter)
        {
            return true;
        }

        protected override async void Execute(object parameter)
        {
            await _execute();
        }
    }
}
