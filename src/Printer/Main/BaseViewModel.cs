/*
 * Base for view models: a Title that raises PropertyChanged only on a real change, an injected
 * toast service, a navigation journal for subclasses, a class-wide NLog logger, and a LoadCmd
 * built once on first read that runs the overridable LoadCmdMthod.
 */
using Cashier.Common.Base;
using Infrastructure.Interfaces;
using Prism.Mvvm;
using Prism.Regions;
using System.Threading.Tasks;
using System.Windows.Input;
using NLog;

namespace Printer.Main;

public abstract class BaseViewModel : BindableBase
{
    
    private string title;
    protected readonly IToast Toast;
    private ICommand loadCmd;
    /// <summary>
    /// 页面导航日志
    /// </summary>
    protected IRegionNavigationJournal ts;
    public string Title
    {
        get { return title; }
        set
        {
            if (string.Equals(title, value, System.StringComparison.Ordinal))
            {
                return;
            }

            title = value;
            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs(nameof(Title)));
        }
    }

    public BaseViewModel(IToast toast)
    {
        Toast = toast;
    }

    public ICommand LoadCmd => loadCmd ?? (loadCmd = new DelegateCommandAsync(LoadCmdMthod));
    
    public  virtual Task LoadCmdMthod()
    {
        // The default does no work and returns a task that has already completed.
        return Task.FromResult(0);
    }

    protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
}
