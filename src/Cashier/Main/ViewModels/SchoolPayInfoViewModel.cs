/*
 * Backs a view shown in the MaskHost region, which SchoolPaySetViewModel opens when it cannot
 * reach the terminal. Its only behaviour is a close command that removes the mask.
 * IsNavigationTarget returns false, so each navigation gets a new instance.
 */
using System.Windows.Input;
using Cashier.Main.Mask;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Regions;

namespace Cashier.Main.ViewModels
{
    public class SchoolPayInfoViewModel : BindableBase, INavigationAware
    {
        private readonly NavManager _navManager;

        public SchoolPayInfoViewModel(NavManager navManager)
        {
            _navManager = navManager;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        private DelegateCommand closeCommand;

        public ICommand CloseCommand
        {
            get
            {
                // The command is created on first read and cached in closeCommand after that.
                return this.closeCommand ?? (this.closeCommand = new DelegateCommand(this.Close));
            }
        }

        private void Close()
        {
            _navManager.CloseMask("MaskHost");
        }
    }
}
