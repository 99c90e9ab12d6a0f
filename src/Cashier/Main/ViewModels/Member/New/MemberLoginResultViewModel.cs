/*
 * Backs the member-login result mask. It exposes the shared MemberViewModel for binding, shows the
 * recharge option when a member is current, and closes itself by clearing the MaskHost mask
 * through NavManager.
 */
using System.Windows.Input;
using Cashier.Main.Mask;
using DryIoc.ImTools;
using Member.Share;
using Cashier.Common.Config;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Helper;

namespace Cashier.Main.ViewModels.Member.New
{
    public class MemberLoginResultViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly MemberViewModel _memberViewModel;
        /// <summary>
        /// Exposes the injected MemberViewModel so the view can bind to the current member's data.
        /// </summary>
        public MemberViewModel MemberContext => _memberViewModel;

        private bool _isShowRecharge;
        public bool IsShowRecharge
        {
            get => _isShowRecharge;
            set
            {
                if (_isShowRecharge == value) return;
                SetProperty(ref _isShowRecharge, value);
            }
        }

        /// <summary>
        /// The command is created on first access. Executing it closes the MaskHost mask.
        /// </summary>
        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(OnCloseChanged));
        private DelegateCommand closeCmd;
        private readonly NavManager _navManager;

        /// <summary>
        /// The base class receives null. This view model keeps its own NavManager and
        /// MemberViewModel references instead.
        /// </summary>
        public MemberLoginResultViewModel(NavManager navManager, MemberViewModel memberViewModel) : base(null)
        {
            _navManager = navManager;
            _memberViewModel = memberViewModel;
        }

        private void OnCloseChanged()
        {
            OnCloseMethod();
        }

        private void OnCloseMethod()
        {
            // Only the MaskHost region is closed, which removes this result view together with any
            // other mask content.
            _navManager.CloseMask("MaskHost");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // IsShowRecharge is only ever set to true here. Nothing in this class sets it back to
            // false, so once shown it stays shown for this instance.
            if (MemberManager.Instance.GetMember() != null)
            {
                IsShowRecharge = true;
            }
        }
    }
}
