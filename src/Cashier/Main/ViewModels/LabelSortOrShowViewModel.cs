/*
 * A view model with no state or behavior, only a constructor.
 */
namespace Cashier.Main.ViewModels
{
    public class LabelSortOrShowViewModel
    {
        public LabelSortOrShowViewModel() { }
    }
}
