/*
 * A Prism dialog view model that gathers a new barcode scale's name, brand, IP address and port,
 * can test the connection, and hands the filled item back to the caller. OnDialogOpened receives
 * the existing scales, removes the first entry whose IsScale is false, proposes a free default
 * name, selects the first brand and sets the default port. The name, IP and port setters copy each
 * value into the shared AddBarcodeScaleItem, and an IP change clears any earlier test result.
 * TestConnect validates the address, asks BarcodeScaleManager to connect and stores the outcome in
 * IpTestType. Confirm validates again, derives the connect state from that outcome, assigns an id
 * and closes the dialog with the item.
 */
namespace Scales.Main.ViewModel
{
    using Cashier.Common.Share;
    using HardwareDevice.BarcodeScale;
    using HardwareDevice.Enums;
    using HardwareDevice.Model;
    using Prism.Commands;
    using Prism.Services.Dialogs;
    using Scales.Main.Common;
    using Scales.Main.Enums;
    using Scales.Main.Model;
    using Scales.Main.Services;
    using Scales.Share.Enums;
    using Scales.Share.Share;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Threading.Tasks;
    using System.Windows.Input;

    /// <summary>
    /// <see cref="AddBarcodeScaleViewModel"/>类
    /// </summary>
    public class AddBarcodeScaleViewModel : ScaleBase, IDialogAware
    {
        #region attribute
        /// <summary>
        /// Filled once per instance from the helper's currently supported models; OnDialogOpened
        /// selects its first entry, so it must not be empty.
        /// </summary>
        private List<ScaleBrandListItem> _scaleBrandList = BarcodeScaleModelHelper.GetNowSupportedModels();

        private ScaleBrandListItem _selectedScaleItem;

        /// <summary>
        /// Shows the failure prompt in TestConnect; its boolean result decides whether the
        /// brand-specific follow-up runs.
        /// </summary>
        private ScaleOperate _scaleOperateTip = new ScaleOperate();

        private string _scaleName = string.Empty;
        private bool _isTestFailVisible;

        private string _ipAddress;
        private string _port;
        private bool _isDaHua;
        private List<BarcodeScaleItem> _barcodeScaleList = new List<BarcodeScaleItem>();

        /// <summary>
        /// The item that is built up field by field through the property setters and finally
        /// returned under "AddItem" by Confirm.
        /// </summary>
        private BarcodeScaleItem _addBarcodeScaleItem = new BarcodeScaleItem();

        /// <summary>
        /// Starts at the enum's default value; ResolveConnectState maps anything other than Success
        /// or Fail to UnTested.
        /// </summary>
        private IpAddressTestType _ipTestType;

        private ICommand _testConnectCmd;

        private ICommand _cancelCmd;

        private ICommand _addBarcodeScaleCmd;

        #endregion
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="AddBarcodeScaleViewModel"/> class.
        /// </summary>
        public AddBarcodeScaleViewModel()
        {
            // TestConnect is async void, so executing this command returns before the connection
            // test has finished.
            TestConnectCmd = new DelegateCommand(TestConnect);
        }

        public List<ScaleBrandListItem> ScaleBrandList
        {
            get => _scaleBrandList;
            set
            {
                if (Equals(_scaleBrandList, value))
                {
                    return;
                }

                _scaleBrandList = value;
                OnPropertyChanged(nameof(ScaleBrandList));
            }
        }

        public ScaleOperate ScaleOperateTip
        {
            get => _scaleOperateTip;
            set
            {
                if (Equals(_scaleOperateTip, value))
                {
                    return;
                }

                _scaleOperateTip = value;
                OnPropertyChanged(nameof(ScaleOperateTip));
            }
        }

        #region 方法

        /// <summary>
        /// 测试连接
        /// </summary>
        private async void TestConnect()
        {
            // Validation runs before the loading overlay appears, so a bad IP or an empty port
            // only shows an error toast and no loading indicator.
            if (!VerifyIpAddress())
            {
                return;
            }

            ScaleToast.ShowLoading("");
            var testRes = await BarcodeScaleManager.Instance.TestConnect(AddBarcodeScaleItem);
            ScaleToast.CloseLoading();

            // The result is stored before any prompt is shown, so Confirm later reports Connected
            // or DisConnected even if the user takes no further step here.
            IpTestType = testRes.Success ? IpAddressTestType.Success : IpAddressTestType.Fail;

            if (testRes.Success)
            {
                return;
            }

            // Offers the user a choice after a failed test; when it returns false the method ends
            // and IpTestType stays at Fail.
            var isOk = ScaleOperateTip.ShowTipWithFail(LocalizationHelper.GetString("BarcodeScale_ConnectFail"),
                LocalizationHelper.GetString("Scale_CheckNetConnect"), LocalizationHelper.GetString("Common_AddDirectly"), LocalizationHelper.GetString("Scale_ResetIP"));

            if (!isOk)
            {
                return;
            }

            // Brands with ids 20 to 29 get the in-app reset-IP popup; every other brand only gets
            // a warning toast.
            if (IsDaHua)
            {
                //弹出重置IP窗口
                IsTestFailVisible = true;
            }
            else
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_ModifyIPReferManual"), ToastImageType.Warning);
            }
        }

        /// <summary>
        /// Checks only what a connection test needs, stopping at the first failure with one error
        /// toast: IP not blank, IP in IPv4 form, port not blank; the port text itself is not
        /// checked as a number.
        /// </summary>
        private bool VerifyIpAddress()
        {
            if (string.IsNullOrWhiteSpace(IpAddress))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_IPCantNull"), ToastImageType.Error);
                return false;
            }

            //ip地址正则判断
            if (!IsValidIPv4(IpAddress))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_InvalidIPFormat"), ToastImageType.Error);
                return false;
            }

            if (string.IsNullOrWhiteSpace(Port))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_PortCantNull"), ToastImageType.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Full check before saving, in this order: name, IP and port not blank, name and IP not
        /// already used by another scale, then IPv4 format; the first failing rule shows its toast
        /// and returns false.
        /// </summary>
        private bool Verify()
        {
            if (string.IsNullOrWhiteSpace(ScaleName))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Common_PleaseEnterName"), ToastImageType.Error);
                return false;
            }

            if (string.IsNullOrWhiteSpace(IpAddress))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_IPCantNull"), ToastImageType.Error);
                return false;
            }

            if (string.IsNullOrWhiteSpace(Port))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_PortCantNull"), ToastImageType.Error);
                return false;
            }

            // Names are compared with exact, case-sensitive string equality against the scales
            // passed into OnDialogOpened.
            if (BarcodeScaleList.FirstOrDefault(p => p.Name.Equals(ScaleName)) != null)
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_ReplyName"), ToastImageType.Error);
                return false;
            }

            // IP addresses are compared as exact text, not as parsed addresses.
            if (BarcodeScaleList.FirstOrDefault(p => p.IpAddress.Equals(IpAddress)) != null)
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_IpHasExist"), ToastImageType.Error);
                return false;
            }

            //ip地址正则判断
            if (!IsValidIPv4(IpAddress))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_InvalidIPFormat"), ToastImageType.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// ipv4地址正则
        /// </summary>
        /// <param name="ipAddress"></param>
        /// <returns></returns>
        public static bool IsValidIPv4(string ipAddress)
        {
            const string ipv4Pattern = @"^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
            // Regex.IsMatch throws on a null input; both callers reject blank addresses before
            // reaching this call.
            return Regex.IsMatch(ipAddress, ipv4Pattern);
        }

        /// <summary>
        /// 新增条码秤-数量溢出检查
        /// </summary>
        /// <param name="scaleItems"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        private string CreateBarcodeScaleName(List<BarcodeScaleItem> scaleItems)
        {
            var prefix = LocalizationHelper.GetString("Scale_BarcodeScale");
            // Returns the first unused suffix from 01 to 99, so gaps are filled: with prefix01 and
            // prefix03 taken, the result is prefix02. When all 99 are taken it throws, and
            // OnDialogOpened does not catch that exception.
            for (int i = 1; i <= 99; i++)
            {
                // D2 pads the counter to two digits, e.g. 7 becomes "07".
                string name = $"{prefix}{i:D2}";
                if (!scaleItems.Any(s => s.Name == name))
                {
                    return name;
                }
            }
            throw new InvalidOperationException(LocalizationHelper.GetString("Scale_ScaleMaxNum"));
        }

        #endregion

        #endregion
        #region Prism
        /// <summary>
        /// 事件
        /// </summary>
        public event Action<IDialogResult> RequestClose;

        /// <summary>
        /// BarcodeScale
        /// </summary>
        public BarcodeScaleItem AddBarcodeScaleItem
        {
            get => _addBarcodeScaleItem;
            set
            {
                if (Equals(_addBarcodeScaleItem, value)) { return; }
                _addBarcodeScaleItem = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// 选择的品牌
        /// </summary>
        public ScaleBrandListItem SelectedScaleItem
        {
            get => _selectedScaleItem;
            set
            {
                if (Equals(_selectedScaleItem, value)) { return; }
                _selectedScaleItem = value;
                // The brand id is cast directly to the model enum. The same id also sets IsDaHua,
                // which is true for ids 20 to 29: for example, 25 gives true and 30 gives false.
                AddBarcodeScaleItem.ScaleModel = (BarCodeScaleModel)_selectedScaleItem.BrandId;

                //大华协议条码秤
                IsDaHua = _selectedScaleItem.BrandId >= 20 && _selectedScaleItem.BrandId < 30;
                RaisePropertyChanged();
            }
        }

        public string ScaleName
        {
            get => _scaleName;
            set
            {
                if (string.Equals(_scaleName, value, StringComparison.Ordinal))
                {
                    return;
                }

                // SetProperty stores the value and raises the change notification, and the item's
                // name is kept in step with it.
                SetProperty(ref _scaleName, value);
                AddBarcodeScaleItem.Name = _scaleName;
            }
        }

        /// <summary>
        /// IP测试错误弹窗
        /// </summary>
        public bool IsTestFailVisible
        {
            get => _isTestFailVisible;
            set
            {
                if (_isTestFailVisible == value)
                {
                    return;
                }

                _isTestFailVisible = value;
                OnPropertyChanged(nameof(IsTestFailVisible));
            }
        }


        /// <summary>
        /// IP
        /// </summary>
        public string IpAddress
        {
            get => _ipAddress;
            set
            {
                if (string.Equals(_ipAddress, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ipAddress = value;
                OnPropertyChanged(nameof(IpAddress));
                // The item must carry the current address because TestConnect and Confirm both
                // work on AddBarcodeScaleItem, not on this property.
                AddBarcodeScaleItem.IpAddress = _ipAddress;
                // Any earlier Success or Fail belonged to the previous address, so it is reset and
                // the new address counts as not yet tested.
                IpTestType = default(IpAddressTestType);
            }
        }

        /// <summary>
        /// 端口
        /// </summary>
        public string Port
        {
            get => _port;
            set
            {
                if (string.Equals(_port, value, StringComparison.Ordinal))
                {
                    return;
                }

                _port = value;
                OnPropertyChanged(nameof(Port));
                // Text that does not parse as an int leaves the item's port at 0, e.g. "abc" gives
                // 0 while "4001" gives 4001.
                int port = 0;
                int.TryParse(_port, out port);
                AddBarcodeScaleItem.Port = port;
            }
        }

        /// <summary>
        /// 是否是大华条秤
        /// </summary>
        public bool IsDaHua
        {
            get => _isDaHua;
            set
            {
                if (_isDaHua == value)
                {
                    return;
                }

                _isDaHua = value;
                OnPropertyChanged(nameof(IsDaHua));
            }
        }

        public List<BarcodeScaleItem> BarcodeScaleList
        {
            get => _barcodeScaleList;
            set
            {
                if (Equals(_barcodeScaleList, value))
                {
                    return;
                }

                _barcodeScaleList = value;
                OnPropertyChanged(nameof(BarcodeScaleList));
            }
        }

        /// <summary>
        /// 测试连接状态
        /// </summary>
        public IpAddressTestType IpTestType
        {
            get => _ipTestType;
            set
            {
                if (_ipTestType == value)
                {
                    return;
                }
                // The equality check above already skips unchanged values; SetProperty stores the
                // value and raises the notification.
                SetProperty(ref _ipTestType, value);
            }
        }

        /// <summary>
        /// 连接命令
        /// </summary>
        public ICommand TestConnectCmd
        {
            get => _testConnectCmd;
            set
            {
                if (Equals(_testConnectCmd, value))
                {
                    return;
                }

                _testConnectCmd = value;
                OnPropertyChanged(nameof(TestConnectCmd));
            }
        }

        /// <summary>
        /// 取消命令
        /// </summary>
        public ICommand CancelCmd
        {
            get => _cancelCmd;
            set
            {
                if (Equals(_cancelCmd, value))
                {
                    return;
                }

                _cancelCmd = value;
                OnPropertyChanged(nameof(CancelCmd));
            }
        }

        /// <summary>
        /// 新增扫描命令
        /// </summary>
        public ICommand AddBarcodeScaleCmd
        {
            get => _addBarcodeScaleCmd;
            set
            {
                if (Equals(_addBarcodeScaleCmd, value))
                {
                    return;
                }

                _addBarcodeScaleCmd = value;
                OnPropertyChanged(nameof(AddBarcodeScaleCmd));
            }
        }

        /// <summary>
        /// 点击《重置IP》命令
        /// </summary>
        public ICommand CloseResetIPCommand => new DelegateCommand(() =>
        {
            // Hides the popup before re-running the test, so a new failure can show it again; the
            // getter builds a new command on every access.
            IsTestFailVisible = false;
            TestConnect();
        });


        /// <summary>
        /// 手动新增
        /// </summary>
        public ICommand ManuallyAddCommand => new DelegateCommand(() =>
        {
            // Only hides the popup; IpTestType stays at Fail, so a later Confirm reports
            // DisConnected.
            IsTestFailVisible = false;
        });


        /// <summary>
        /// The title
        /// </summary>
        public string Title => string.Empty;

        /// <summary>
        /// Determines whether this instance [can close dialog].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can close dialog]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanCloseDialog()
        {
            return true;
        }

        /// <summary>
        /// Called when [dialog closed].
        /// </summary>
        public void OnDialogClosed()
        {
        }

        /// <summary>
        ///   当对话开始时，可以获取其输入的参数(来自调用方)
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            // Without a "ScaleList" parameter the list stays empty, so no duplicate checks apply
            // and the default name gets suffix 01.
            List<BarcodeScaleItem> scaleList = new List<BarcodeScaleItem>();
            if (parameters.ContainsKey("ScaleList"))
            {
                scaleList = parameters.GetValue<List<BarcodeScaleItem>>("ScaleList");

                //移除本机
                BarcodeScaleItem scaleItem = scaleList.FirstOrDefault(p => !p.IsScale);

                // Removes the first entry whose IsScale is false; when there is none, scaleItem is
                // null and Remove leaves the list unchanged.
                scaleList.Remove(scaleItem);

                BarcodeScaleList = scaleList; 
            }

            BarcodeScaleList = scaleList;

            // The name is generated after the removal, so the removed entry's name does not block
            // a suffix.
            ScaleName = CreateBarcodeScaleName(scaleList);

            // First() throws on an empty brand list. Setting the selection also sets the item's
            // model and IsDaHua before the default port "4001" is applied.
            SelectedScaleItem = ScaleBrandList.First();

            //默认端口
            Port = "4001";
        }

        /// <summary>
        /// 确定
        /// </summary>
        public ICommand ConfirmCommand
        {
            get
            {
                // Created on first access and cached, so the binding always gets the same command
                // instance.
                if (confirmCommand == null) { confirmCommand = new DelegateCommand(ConfirmMethod); }
                return confirmCommand;
            }
        }

        private DelegateCommand confirmCommand;

        private void ConfirmMethod()
        {
            // The returned task is not awaited; the command returns while the toast delay is still
            // running.
            Confirm();
        }

        private async Task Confirm()
        {
            if (!Verify())
            {
                return;
            }

            // Only the toast text depends on the test result; saving goes ahead either way.
            if (IpTestType.Equals(IpAddressTestType.Success))
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_ConnectAndSave"), ToastImageType.Success);
            }
            else
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_SaveSuccess"), ToastImageType.Success);
            }
            // Keeps the success toast visible for one second before the dialog closes.
            await Task.Delay(1000);

            // The id is assigned only once validation has passed, so a cancelled or invalid entry
            // never takes an id from IdWorker.
            AddBarcodeScaleItem.BalanceId = IdWorker.Instance.nextId();
            AddBarcodeScaleItem.ConnectState = ResolveConnectState();


            // The caller reads the new item under "AddItem" and the connect state under
            // "ConnectState".
            var parameter = new DialogParameters
            {
                { "AddItem", AddBarcodeScaleItem},
                //修改更新数据库状态
                {"ConnectState", AddBarcodeScaleItem.ConnectState }
            };

            RequestClose?.Invoke(new DialogResult(ButtonResult.Yes, parameter));
        }

        private ScaleConnectState ResolveConnectState()
        {
            // Success maps to Connected and Fail to DisConnected; any other value, including the
            // reset default after an IP change, maps to UnTested.
            return IpTestType switch
            {
                IpAddressTestType.Success => ScaleConnectState.Connected,
                IpAddressTestType.Fail => ScaleConnectState.DisConnected,
                _ => ScaleConnectState.UnTested,
            };
        }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand
        {
            get
            {
                if (cancelCommand == null) { cancelCommand = new DelegateCommand(Cancel); }
                return cancelCommand;
            }
        }

        private DelegateCommand cancelCommand;

        private void Cancel()
        {
            // Cancel closes without parameters, so the caller receives no item.
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }
        #endregion
    }
}
