/*
 * Backs a dialog that authorizes a refund with an SMS code sent to an administrator phone. The
 * caller passes the refund request as JSON under "jsondata". Opening the dialog deserializes it
 * and loads up to 60 administrator phones, selecting the first. The user requests a code for the
 * selected phone and types it, and Confirm copies the phone id and code into the stored request
 * and submits the refund. Success closes the dialog with OK and the response data under "result",
 * while a rejected code clears the input and shows an inline error.
 */
using Prism.Commands;
using Prism.Mvvm;
using System;
using Prism.Services.Dialogs;
using Infrastructure.Interfaces;
using Prism.Ioc;
using Order.Main.Service;
using Order.Main.Models.Http.Request;
using Order.Main.Models.Http.Response;
using Newtonsoft.Json;
using Order.Main.Models.Entities;
using System.Collections.Generic;
using Order.Main.Http;
using Order.Core.Models.Response;
using Cashier.Common.Toast;
using System.Windows.Media.Animation;
using Order.Main.Views;
using System.Collections.ObjectModel;
using System.Linq;

namespace Order.Main.ViewModels
{
    using Cashier.Common.Http;
    using Prism.Services.Dialogs;

    public class OrderRefundPwdCheckViewModel : OrderViewModelBase, IDialogAware
    {
        public string Title { get { return "验证码校验"; } }
        public event Action<IDialogResult> RequestClose;

        private readonly ILsLogger _logger;
        private readonly IContainerProvider _containerProvider;
        private readonly OrderDetailsService _orderDetailsService;
        /// <summary>
        /// Set by LoadCommand and used only to focus txtVerifyCode; until Load runs, the
        /// null-conditional calls skip the focusing.
        /// </summary>
        private OrderRefundPwdCheckView _currentView;
        /// <summary>
        /// Stays null unless OnDialogOpened receives non-empty jsondata, and Confirm submits
        /// nothing while it is null.
        /// </summary>
        private RefundRequest refundRequest;

        #region  超权手机号列表

        /// <summary>
        /// 超权手机号列表
        /// </summary>
        private ObservableCollection<RefundPhoneBean> _refundPhoneList = new ObservableCollection<RefundPhoneBean>();
        /// <summary>
        /// 超权手机号列表
        /// </summary>
        public ObservableCollection<RefundPhoneBean> RefundPhoneList
        {
            get => _refundPhoneList;
            set
            {
                if (_refundPhoneList == value)
                    return;
                _refundPhoneList = value;
                OnPropertyChanged(nameof(RefundPhoneList));
            }
        }
        #endregion
        #region  选择的手机号
        /// <summary>
        /// 选择的手机号
        /// </summary>
        public RefundPhoneBean selectedRefundPhone = new RefundPhoneBean();
        /// <summary>
        /// 选择的手机号
        /// </summary>
        public RefundPhoneBean SelectedRefundPhone
        {
            get => selectedRefundPhone;
            set
            {
                if (selectedRefundPhone == value)
                    return;
                selectedRefundPhone = value;
                OnPropertyChanged(nameof(SelectedRefundPhone));
                // Any change of phone resets the error state through ComboxSelectionChanged,
                // including the automatic first selection made in GetRefundPhone.
                ComboxSelectionChanged();
            }
        }
        #endregion

        #region  退款验证码
        /// <summary>
        /// 退款验证码
        /// </summary>
        private string verifyCode;
        /// <summary>
        /// 退款验证码
        /// </summary>
        public string VerifyCode
        {
            get => verifyCode;
            set
            {
                if (string.Equals(verifyCode, value, StringComparison.Ordinal))
                    return;
                verifyCode = value;
                OnPropertyChanged(nameof(VerifyCode));
                // Typing a non-empty code clears a shown error, but clearing the code to empty
                // leaves it, so the failure path in Confirm can empty the box and still show its
                // message.
                if (this.IsError && !string.IsNullOrEmpty(this.verifyCode))
                {
                    this.IsError = false;
                    this.ErrMsg = string.Empty;
                }
            }
        }
        #endregion

        #region  退款是否需要输入验证码
        /// <summary>
        /// 退款是否需要输入验证码
        /// </summary>
        private bool _isVerifyCodeOk;

        /// <summary>
        /// 退款是否需要输入验证码
        /// </summary>
        public bool IsVerifyCodeOK
        {
            get { return _isVerifyCodeOk; }
            set
            {
                if (_isVerifyCodeOk == value)
                {
                    return;
                }
                _isVerifyCodeOk = value;
                OnPropertyChanged(nameof(IsVerifyCodeOK));
            }
        }

        #endregion

        #region  验证码错误

        /// <summary>
        /// 验证码错误
        /// </summary>
        private string _errMsg;
        /// <summary>
        /// 验证码错误
        /// </summary>
        public string ErrMsg
        {
            get { return _errMsg; }
            set
            {
                if (string.Equals(_errMsg, value, StringComparison.Ordinal))
                    return;
                _errMsg = value;
                OnPropertyChanged(nameof(ErrMsg));
            }
        }

        private bool _isError;

        public bool IsError
        {
            get { return _isError; }
            set
            {
                if (_isError == value)
                    return;

                _isError = value;
                OnPropertyChanged(nameof(IsError));
            }
        }
        #endregion

        #region  商品退款信息
        /// <summary>
        /// 商品退款信息
        /// </summary>
        private List<ImpactRefundItem> _refundItems;
        /// <summary>
        /// 商品退款信息
        /// </summary>
        public List<ImpactRefundItem> RefundItems
        {
            get { return _refundItems; }
            set
            {
                if (_refundItems == value)
                {
                    return;
                }
                _refundItems = value;
                OnPropertyChanged(nameof(RefundItems));
            }
        }
        #endregion

        #region  退货原因
        /// <summary>
        /// 退货原因
        /// </summary>
        private string _refundReason;
        /// <summary>
        /// 退货原因
        /// </summary>
        public string RefundResion
        {
            get { return _refundReason; }
            set
            {
                if (string.Equals(_refundReason, value, StringComparison.Ordinal))
                {
                    return;
                }
                _refundReason = value;
                OnPropertyChanged(nameof(RefundResion));
            }
        }
        #endregion

        #region  退款的订单Id
        /// <summary>
        /// 退款的订单Id
        /// </summary>
        private long _curPosOrderId;
        /// <summary>
        /// 退款的订单Id
        /// </summary>
        public long CurPosOrderId
        {
            get { return _curPosOrderId; }
            set
            {
                if (_curPosOrderId == value)
                {
                    return;
                }
                _curPosOrderId = value;
                OnPropertyChanged(nameof(CurPosOrderId));
            }
        }
        #endregion

        #region  是否全部是库存组合
        /// <summary>
        /// 是否全部是库存组合
        /// </summary>
        private bool _isAllSaleSlnInStore;
        /// <summary>
        /// 是否全部是库存组合
        /// </summary>
        public bool IsAllSaleSlnInStore
        {
            get { return _isAllSaleSlnInStore; }
            set
            {
                if (_isAllSaleSlnInStore == value)
                {
                    return;
                }
                _isAllSaleSlnInStore = value;
                OnPropertyChanged(nameof(IsAllSaleSlnInStore));
            }
        }
        #endregion

        #region  退款总金额
        /// <summary>
        /// 退款金额
        /// </summary>
        private decimal _total;
        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal Total
        {
            get { return _total; }
            set
            {
                if (decimal.Equals(_total, value))
                {
                    return;
                }
                _total = value;
                OnPropertyChanged(nameof(Total));
            }
        }
        #endregion


        /// <summary>
        /// These expression-bodied properties build a new command on every read, and none has a
        /// CanExecute condition, so the methods do all input checks themselves.
        /// </summary>
        public DelegateCommand<OrderRefundPwdCheckView> LoadCommand => new DelegateCommand<OrderRefundPwdCheckView>(Load);
        public DelegateCommand CancelCommand => new DelegateCommand(Cancel);
        public DelegateCommand GetVerifyCodeCommand => new DelegateCommand(GetVerifyCode);
        public DelegateCommand ConfirmCommand => new DelegateCommand(Confirm);
        public DelegateCommand ClearTextCommand => new DelegateCommand(ClearText);

        /// <summary>
        /// OrderRefundPwdCheckViewModel
        /// </summary>
        public OrderRefundPwdCheckViewModel(ILsLogger logger,
            IContainerProvider containerProvider,
            OrderDetailsService orderDetailsService)
        {
            this._logger = logger;
            this._containerProvider = containerProvider;
            this._orderDetailsService = orderDetailsService;
        }

        public void Load(OrderRefundPwdCheckView currentView)
        {
            _currentView = currentView;
        }

        /// <summary>
        /// 取消
        /// </summary>
        public void Cancel()
        {
            //关闭弹窗
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        public async void Confirm()
        {
            // The phone is checked before the code, each with its own toast, and IsError is reset
            // only after both pass.
            if (string.IsNullOrEmpty(this.SelectedRefundPhone.Id))
            {
                Toast.ShowTwo("管理员手机号不能为空");
                return;
            }
            if (string.IsNullOrEmpty(this.VerifyCode))
            {
                Toast.ShowTwo("验证码不能为空");
                return;
            }

            IsError = false;
            if (refundRequest != null)
            {
                try
                {


                    LoadingWindowHelper.ShowLoading("");
                    // The selected phone Id goes into both PhoneId and authId, with the typed
                    // code, on the request deserialized at opening; since that object is changed
                    // in place, a retry after a rejected code resubmits it with the new values.
                    refundRequest.PhoneId = SelectedRefundPhone.Id;
                    refundRequest.AuthCode = VerifyCode;
                    refundRequest.authId = SelectedRefundPhone.Id;
                    var result = await _orderDetailsService.OrderRefund(refundRequest);
                    // The loading window is closed before the result is inspected and again in the
                    // catch, so it is shut on every path after ShowLoading.
                    LoadingWindowHelper.CloseLoading();
                    // A null result or Success false is treated as a wrong code: the box is
                    // cleared, the error text shown and focus returned for re-entry, and the
                    // dialog stays open.
                    if (result != null && result.Success)
                    {
                        //退款
                        DialogParameters parameters = new DialogParameters();
                        // The caller receives result.ActualData under the key "result".
                        parameters.Add("result", result.ActualData);
                        RequestClose?.Invoke(new DialogResult(ButtonResult.OK, parameters));
                    }
                    else
                    {
                        VerifyCode = string.Empty;
                        ErrMsg = "验证码错误，请重新输入";
                        IsError = true;
                        _currentView?.txtVerifyCode?.Focus();
                    }
                }
                catch (Exception ex)
                {
                    // The message is logged and a toast is shown. The dialog stays open, and the
                    // entered code is kept.
                    _logger.Error($"验证码退款失败，失败原因：{ex.Message}");
                    LoadingWindowHelper.CloseLoading();
                    Toast.ShowTwo("退款请求异常，请核实退款状态");
                }
            }
        }

        /// <summary>
        /// Sets IsVerifyCodeOK to true and clears any error whenever the phone selection changes;
        /// nothing in this class sets IsVerifyCodeOK back to false.
        /// </summary>
        public void ComboxSelectionChanged()
        {
            IsVerifyCodeOK = true;
            this.IsError = false;
            this.ErrMsg = string.Empty;
        }


        /// <summary>
        /// 获取退货校验手机号列表
        /// </summary>
        public async void GetRefundPhone()
        {
            try
            {
                LoadingWindowHelper.ShowLoading("数据加载中...");
                QueryRefundPhoneReq memberreq = new QueryRefundPhoneReq();
                // Requests a single page of 60 phones; phones beyond that page are not loaded.
                memberreq.pageSize = 60;
                var result = await _orderDetailsService.QueryRefundPhone(memberreq);
                LoadingWindowHelper.CloseLoading();
                // With a null or empty list, RefundPhoneList and SelectedRefundPhone keep their
                // previous values, which for a fresh dialog are the empty collection and the empty
                // bean.
                if (result != null && result.RefundPhoneBeanList != null && result.RefundPhoneBeanList.Any())
                {
                    RefundPhoneList = new ObservableCollection<RefundPhoneBean>(result.RefundPhoneBeanList);

                    // FirstOrDefault cannot yield null here because Any() was checked; the
                    // assignment runs the SelectedRefundPhone setter and so
                    // ComboxSelectionChanged.
                    SelectedRefundPhone = RefundPhoneList?.FirstOrDefault();
                }
                // Focus moves to the code box whether or not any phones were found.
                _currentView?.txtVerifyCode?.Focus();
            }
            catch (Exception ex)
            {
                // Failures are only logged: no toast is shown and the phone list stays as it was.
                LoadingWindowHelper.CloseLoading();
                _logger.Error("获取退货校验手机号错误：" + ex.Message);
            }
        }

        /// <summary>
        /// 获取退款验证码
        /// </summary>
        public async void GetVerifyCode()
        {
            // The check reads AuthPhone, while the request sends the phone's Id, with type fixed
            // at 1.
            if (string.IsNullOrEmpty(this.SelectedRefundPhone.AuthPhone))
            {
                Toast.ShowTwo("请选择正确的手机号");
                return;
            }

            SendRefundSmsReq req = new SendRefundSmsReq();
            req.phoneId = this.SelectedRefundPhone.Id.ToString();
            req.type = 1;
            try
            {
                var result = await _orderDetailsService.SendRefundSms(req);
                if (result != null && result.Success)
                {
                    Toast.ShowTwo("短信发送成功");
                }
                else
                {
                    // On failure the toast shows the Message text returned by the service.
                    Toast.ShowTwo(result?.Message);
                }
            }
            catch (Exception ex)
            {
                _logger.Error("发送退款验证码错误：" + ex.Message);
                Toast.ShowTwo("短信发送失败，请重试");
            }
        }

        /// <summary>
        /// 输入框文本被清空
        /// </summary>
        public void ClearText()
        {
            // Clearing the code to empty does not reset a shown error, per the VerifyCode setter.
            VerifyCode = string.Empty;
        }

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        public void OnDialogOpened(IDialogParameters parameters)
        {
            // The null-conditional call tolerates a null parameters object; missing or empty
            // jsondata leaves refundRequest unchanged, but the phone list is still loaded.
            var jsondata = parameters?.GetValue<string>("jsondata");
            if (!string.IsNullOrEmpty(jsondata))
            {
                refundRequest = JsonConvert.DeserializeObject<RefundRequest>(jsondata);
            }
            //获取退货校验手机号列表
            GetRefundPhone();
        }
    }
}
