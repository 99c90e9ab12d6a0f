// Stand-in for Prism (Prism.Core): only the members this program calls.
using System.Windows.Input;

namespace Prism.Commands
{
    /// <summary>
    /// ICommand base of DelegateCommand. CanExecuteChanged is raised on the synchronization context
    /// the command was created on (the UI thread for view models built there).
    /// </summary>
    public abstract class DelegateCommandBase : ICommand
    {
        private readonly SynchronizationContext _synchronizationContext;

        protected DelegateCommandBase()
        {
            _synchronizationContext = SynchronizationContext.Current;
        }

        public virtual event EventHandler CanExecuteChanged;

        public bool IsActive { get; set; }

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }

        protected virtual void OnCanExecuteChanged()
        {
            EventHandler handler = CanExecuteChanged;
            if (handler == null) return;
            if (_synchronizationContext != null && _synchronizationContext != SynchronizationContext.Current)
                _synchronizationContext.Post(_ => handler.Invoke(this, EventArgs.Empty), null);
            else
                handler.Invoke(this, EventArgs.Empty);
        }

        void ICommand.Execute(object parameter) => Execute(parameter);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter);

        protected abstract void Execute(object parameter);

        protected abstract bool CanExecute(object parameter);
    }
}
