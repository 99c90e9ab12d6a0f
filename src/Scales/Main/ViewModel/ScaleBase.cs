/*
 * Base view model that gives every scale view a lazily created ReturnCommand calling the
 * overridable Return, which is empty by default.
 */
using System.Windows.Input;
using Prism.Commands;
using Prism.Mvvm;

namespace Scales.Main.ViewModel;
public class ScaleBase : BindableBase
{
    public ScaleBase()
    {
    }
    private DelegateCommand returnCommand;

    public ICommand ReturnCommand
    {
        get { return returnCommand ??= new DelegateCommand(Return); }
    }

    protected virtual void Return()
    {
    }
}
