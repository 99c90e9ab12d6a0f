/*
 * Handles the points-deduction dialog shown during payment: navigation supplies the member detail,
 * the amount receivable and a callback, and the dialog pre-fills the largest number of points the
 * member can use. Each change to UsePoint recomputes the money value of those points. Confirm
 * checks the minimum, the required multiple, the member's balance and the maximum for the amount
 * receivable, in that order. On success it passes the points to the callback, closes MaskHost and
 * publishes a MemberTips message.
 */
using Cashier.Common.Toast;
using Member.Main.Extensions;
using Member.Main.Views.Pay;
using Member.Share;
using Member.Share.Models;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Shared.Language.Helper;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Cashier.Common.Event;
using Cashier.Common.Model;
using Cashier.Common.Enums;

namespace Member.Main.ViewModels.Pay
{
    /// <summary>
    /// 积分抵扣页
    /// </summary>
    public class MemberPointsDeductionViewModel : MemberBaseViewModel, INavigationAware
    {
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _eventAggregator;
        public MemberPointsDeductionViewModel(IRegionManager regionManager,IEventAggregator eventAggregator)
        {
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;
        }
        public override void LoadCmdMthod()
        {
            // Focuses the points input of the view that is active in MaskHost; this relies on a
            // MemberPointsDeductionView being active there when the view loads.
            var focusText = _regionManager.Regions["MaskHost"].ActiveViews.OfType<MemberPointsDeductionView>().FirstOrDefault();
            focusText.UsePoint.Focus();
        }

        public MemberDetail memberDetail
        {
            get { return _memberDetail; }
            set { SetProperty(ref _memberDetail, value); }
        }

        public string UsePoint
        {
            get { return _usePoint; }
            set
            {
                // Only an actual change clears the error and recomputes PointAmt from the member's
                // point ratio, so memberDetail must be set before UsePoint is assigned.
                if (SetProperty(ref _usePoint, value))
                {
                    IsError = false;
                    PointAmt = MemberManager.Instance.GetScoreAmt(_usePoint.ToInt(), memberDetail.PointRatio);
                }
            }
        }

        public decimal  PointAmt
        {
            get { return _pointAmt; }
            set { SetProperty(ref _pointAmt, value); }
        }

        public bool IsError
        {
            get { return _isError; }
            set { SetProperty(ref _isError, value); }
        }

        public string ErrorMessage
        {
            get { return _errorMessage; }
            set { SetProperty(ref _errorMessage, value); }
        }

        /// <summary>
        /// Amount still to be paid, taken from navigation; it caps how many points can be used.
        /// </summary>
        public decimal ReceivableMoney { get; set; }



        private DelegateCommand closeCmd;

        public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(OnCloseMethod));

        void OnCloseMethod()
        {
            // Every close, including the one after a successful confirm, also publishes a
            // MemberTips message.
            _regionManager.CloseRegion("MaskHost");
            _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.MemberTips));
        }

        private DelegateCommand useAllPointCmd;

        public ICommand UseAllPointCmd => useAllPointCmd ?? (useAllPointCmd = new DelegateCommand(OnUseAllPointMethod));

        void OnUseAllPointMethod()
        {
            //最大积分可抵金额
            int scoreEnoughMaxLe = MemberManager.Instance.GetScore(ReceivableMoney, memberDetail.PointRatio);
            // Takes the smaller of the member's points and the cap, then rounds down to a multiple
            // of the threshold through integer division; for example, 350 points, a cap of 280 and
            // a threshold of 100 give 200.
            int usePoint = Math.Min(memberDetail.score, scoreEnoughMaxLe) / memberDetail.UseThreshold * memberDetail.UseThreshold;

            UsePoint = usePoint.ToString();
        }

        private DelegateCommand confirmCmd;

        public ICommand ConfirmCmd => confirmCmd ?? (confirmCmd = new DelegateCommand(OnConfirmMethod));

        void OnConfirmMethod()
        {
            // The checks stop at the first failure, which shows a toast, sets the inline message
            // and sets IsError.
            IsError = false;

            if (UsePoint.ToInt() < memberDetail.UseThreshold)
            {
                Toast.Show(LocalizationHelper.GetString("积分小于最低抵扣积分"));
                ErrorMessage = LocalizationHelper.GetString("积分小于最低抵扣积分")+","+LocalizationHelper.GetString("请重新输入");
                IsError = true;
                return;
            }

            // For example, 250 points with a threshold of 100 leave a remainder of 50 and are
            // rejected.
            if (UsePoint.ToInt() % memberDetail.UseThreshold != 0)
            {
                Toast.Show(string.Format( LocalizationHelper.GetString("使用积分必须是 {0} 的倍数") ,memberDetail.UseThreshold));
                ErrorMessage = string.Format(LocalizationHelper.GetString("使用积分必须是 {0} 的倍数"), memberDetail.UseThreshold) + "," + LocalizationHelper.GetString("请重新输入");
                IsError = true;
                return;
            }

            if (UsePoint.ToInt() > memberDetail.score)
            {
                Toast.Show(LocalizationHelper.GetString("可用积分不足"));
                ErrorMessage = LocalizationHelper.GetString("可用积分不足") + "," + LocalizationHelper.GetString("请重新输入");
                IsError = true;
                return;
            }

            //最大积分可抵金额
            int scoreEnoughMaxLe = MemberManager.Instance.GetScore(ReceivableMoney, memberDetail.PointRatio);

            // For example, with a cap of 280, an entry of 300 is rejected even if the member holds
            // more points.
            if (UsePoint.ToInt() > scoreEnoughMaxLe)
                {
                    Toast.Show(LocalizationHelper.GetString("最大可用积分") + scoreEnoughMaxLe);
                    ErrorMessage = LocalizationHelper.GetString("最大可用积分") + scoreEnoughMaxLe + "," + LocalizationHelper.GetString("请重新输入");
                    IsError = true;
                    return;
                }

            // The callback receives the points before the region closes, and it is skipped if no
            // callback was supplied.
            Close?.Invoke(UsePoint.ToInt());

            OnCloseMethod();
        }

        /// <summary>
        /// 关闭后回调方法
        /// </summary>
        private Action<int> Close { get; set; }


        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Drops the callback so that a later close cannot report points to an earlier caller.
            Close = null;
            IsError = false;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Member detail is required because the point ratio, threshold and balance all come
            // from it.
            if (!navigationContext.Parameters.ContainsKey(MemberNavigationParam.MemberDetail))
            {
                throw new Exception("会员信息为空");
            }
            IsError = false;
            memberDetail = navigationContext.Parameters.GetValue<MemberDetail>(MemberNavigationParam.MemberDetail);
            ReceivableMoney = navigationContext.Parameters.GetValue<decimal>(MemberNavigationParam.ReceivableMoney);
            // Runs after memberDetail and ReceivableMoney are set, because the UsePoint setter and
            // the cap both read them; Close is assigned afterwards.
            OnUseAllPointMethod();
            Close = navigationContext.Parameters.GetValue<Action<int>>(MemberNavigationParam.Action);
        }

        private MemberDetail _memberDetail;
        private string _usePoint;
        private decimal _pointAmt;
        private bool _isError;
        private string _errorMessage;
    }
}
