using Prism.Mvvm;

namespace Cashier.Model.InpcBase
{
    /// <summary>
    /// Base for models that notify property changes through SetProperty and OnPropertyChanged.
    /// </summary>
    public class ModelBase : BindableBase
    {
    }
}
