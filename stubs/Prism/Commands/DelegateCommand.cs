// Stand-in for Prism (Prism.Core): only the members this program calls.
using System.Reflection;

namespace Prism.Commands
{
    /// <summary>Command running an Action, enabled while its canExecute delegate (default: always) says so.</summary>
    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action _executeMethod;
        private readonly Func<bool> _canExecuteMethod;

        public DelegateCommand(Action executeMethod)
            : this(executeMethod, () => true)
        {
        }

        /// <summary>
        /// This stub has neither ObservesProperty nor ObservesCanExecute, which Prism's
        /// DelegateCommand offers, so CanExecuteChanged is raised only by an explicit
        /// RaiseCanExecuteChanged call.
        /// </summary>
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public void Execute() => _executeMethod();

        public bool CanExecute() => _canExecuteMethod();

        protected override void Execute(object parameter) => Execute();

        protected override bool CanExecute(object parameter) => CanExecute();
    }

    /// <summary>Command taking a parameter of type T (a reference type or a Nullable, as in Prism).</summary>
    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> _executeMethod;
        private readonly Func<T, bool> _canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, _ => true)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            _executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));

            TypeInfo genericTypeInfo = typeof(T).GetTypeInfo();
            if (genericTypeInfo.IsValueType
                && (!genericTypeInfo.IsGenericType || !typeof(Nullable<>).GetTypeInfo().IsAssignableFrom(genericTypeInfo.GetGenericTypeDefinition().GetTypeInfo())))
            {
                throw new InvalidCastException("T for DelegateCommand<T> is not an object nor Nullable.");
            }
        }

        public void Execute(T parameter) => _executeMethod(parameter);

        public bool CanExecute(T parameter) => _canExecuteMethod(parameter);

        protected override void Execute(object parameter) => Execute((T)parameter);

        protected override bool CanExecute(object parameter) => CanExecute((T)parameter);
    }
}
