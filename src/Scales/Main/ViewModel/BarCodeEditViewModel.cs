/*
 * Drives a dialog that edits one barcode scale's name, model, IP address and port and can test its
 * connection before saving. OnDialogOpened receives the item being edited and the other scales,
 * and the edits go to a copy of that item while its original IP, port and model are recorded.
 * Brand selection, IP edits and connection tests change the copy and the test state. Confirm
 * checks the name and IP against the other scales, copies the edits back onto the received item
 * and closes with that item and a resolved connect state.
 */
using HardwareDevice.Model;
using Prism.Common;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using HardwareDevice.Enums;
using Prism.Commands;
using Scales.Main.Common;
using Scales.Main.Enums;
using Scales.Main.Model;
using Scales.Share.Enums;
using Scales.Share.Share;
using Barcode = HardwareDevice.BarcodeScale.BarcodeScaleManager;
using Scales.Main.Services;
using System.Text.RegularExpressions;

namespace Scales.Main.ViewModel;

public class BarCodeEditViewModel : ScaleBase, IDialogAware
{
    /// <summary>
    /// List of selectable brands; the brand id of each entry is cast straight to BarCodeScaleModel
    /// when it is chosen.
    /// </summary>
    private List<ScaleBrandListItem> _scaleBrandList =
        BarcodeScaleModelHelper.GetNowSupportedModels();
    private ScaleBrandListItem _selectedBrandItem;
    private ScaleOperate _scaleToast = new();
    private bool _isDaHua;
    private List<BarcodeScaleItem> _otherList = new List<BarcodeScaleItem>();
    private string _scaleName = string.Empty;
    private bool _isTestFailVisible;
    private IpAddressTestType _ipTestType;
    private ConnectStatus _scaleConnectStatus;
    /// <summary>
    /// Working copy built by CloneItem, so the item that was passed in changes only when Confirm
    /// succeeds.
    /// </summary>
    private BarcodeScaleItem? _editBarcodeScaleItem;
    /// <summary>
    /// Item received from the caller; Confirm writes the edits back into this same object.
    /// </summary>
    private BarcodeScaleItem? _sourceBarcodeScaleItem;
    /// <summary>
    /// Snapshot of IP, port and model taken in OnDialogOpened; IsEndpointChanged compares against
    /// it.
    /// </summary>
    private string _originIpAddress = string.Empty;
    private int _originPort;
    private BarCodeScaleModel _originScaleModel;
    private string _ipAddress = string.Empty;
    private bool _isDetailVisible;

    public event Action<IDialogResult>? RequestClose;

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
            OnPropertyChanged(nameof(EditScaleCommand));
            OnPropertyChanged(nameof(ScaleBrandList));
        }
    }

    public ScaleOperate ScaleOperateTip
    {
        get => _scaleToast;
        set
        {
            if (Equals(_scaleToast, value))
            {
                return;
            }

            _scaleToast = value;
            OnPropertyChanged(nameof(DeleteCommand));
            OnPropertyChanged(nameof(ScaleOperateTip));
        }
    }

    public ScaleBrandListItem SelectedBrandItem
    {
        get => _selectedBrandItem;
        set
        {
            if (_selectedBrandItem != value)
            {
                _selectedBrandItem = value;
                // Writes the chosen model onto the working copy at once, so IsEndpointChanged and
                // ResolveConnectState see the change before saving.
                EditBarcodeScaleItem.ScaleModel = (BarCodeScaleModel)_selectedBrandItem.BrandId;
                // Brand ids from 20 up to 29 inclusive set IsDaHua, the same range IsSelectDaHua
                // uses when the dialog opens.
                IsDaHua = _selectedBrandItem.BrandId >= 20 && _selectedBrandItem.BrandId < 30;
                RaisePropertyChanged();
            }
        }
    }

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

    public List<BarcodeScaleItem> OtherBarcodeScaleList
    {
        get => _otherList;
        set
        {
            if (Equals(_otherList, value))
            {
                return;
            }

            _otherList = value;
            OnPropertyChanged(nameof(OtherBarcodeScaleList));
        }
    }

    [Required] public string ScaleName { get => _scaleName; set => SetProperty(ref _scaleName, value); }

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

    public IpAddressTestType IpTestType
    {
        get => _ipTestType;
        set
        {
            if (_ipTestType == value)
            {
                return;
            }

            SetProperty(ref _ipTestType, value);
        }
    }

    public ConnectStatus ScaleConnectStatus
    {
        get => _scaleConnectStatus;
        set
        {
            if (_scaleConnectStatus == value)
            {
                return;
            }

            SetProperty(ref _scaleConnectStatus, value);
        }
    }

    public BarcodeScaleItem EditBarcodeScaleItem
    {
        get => _editBarcodeScaleItem;
        set
        {
            if (Equals(_editBarcodeScaleItem, value))
            {
                return;
            }

            SetProperty(ref _editBarcodeScaleItem, value);
            OnPropertyChanged(nameof(EditScaleCommand));
        }
    }

    /// <summary>
    /// Copies seven properties; ConnectState is not one of them, so ResolveConnectState reads it
    /// from the source item instead.
    /// </summary>
    private static BarcodeScaleItem? CloneItem(BarcodeScaleItem? source)
    {
        if (source == null)
        {
            return null;
        }

        return new BarcodeScaleItem
        {
            BalanceId = source.BalanceId,
            Name = source.Name,
            ScaleModel = source.ScaleModel,
            IpAddress = source.IpAddress,
            Port = source.Port,
            IsConnected = source.IsConnected,
            IsScale = source.IsScale
        };
    }

    public string IpAddress
    {
        get => _ipAddress;
        set
        {
            if (string.Equals(_ipAddress, value, StringComparison.Ordinal))
            {
                return;
            }

            // Mirrors each real change onto the working copy, which is where validation and the
            // connection test read the IP.
            if (!SetProperty(ref _ipAddress, value))
            {
                return;
            }

            if (_editBarcodeScaleItem != null)
            {
                _editBarcodeScaleItem.IpAddress = value;
            }
        }
    }

    /// <summary>
    /// Compares by ordinal string and exact number, so a change in letter case or any port or model
    /// difference counts as changed.
    /// </summary>
    private bool IsEndpointChanged()
    {
        if (_editBarcodeScaleItem == null)
        {
            return false;
        }

        return !string.Equals(_originIpAddress, _editBarcodeScaleItem.IpAddress, StringComparison.Ordinal)
               || _originPort != _editBarcodeScaleItem.Port
               || _originScaleModel != _editBarcodeScaleItem.ScaleModel;
    }

    /// <summary>
    /// An explicit test result wins; without one, an edited endpoint is untested. For example, with
    /// no test and the port moved from 4001 to 4002 the result is UnTested, and with no test and
    /// nothing changed it is the source item's state, or UnTested if there is no source item.
    /// </summary>
    private ScaleConnectState ResolveConnectState()
    {
        return IpTestType switch
        {
            IpAddressTestType.Success => ScaleConnectState.Connected,
            IpAddressTestType.Fail => ScaleConnectState.DisConnected,
            _ when IsEndpointChanged() => ScaleConnectState.UnTested,
            _ => _sourceBarcodeScaleItem?.ConnectState ?? ScaleConnectState.UnTested
        };
    }

    public bool IsDetailVisible
    {
        get => _isDetailVisible;
        set
        {
            if (_isDetailVisible == value)
            {
                return;
            }

            _isDetailVisible = value;
            OnPropertyChanged(nameof(IsDetailVisible));
        }
    }

    public BarCodeEditViewModel()
    {
        IsDetailVisible = true;
    }

    /// <summary>
    /// This command and the next three are built anew on every get, unlike the Confirm, Cancel and
    /// Delete commands, which are cached in fields.
    /// </summary>
    public ICommand EditScaleCommand => new DelegateCommand(EditScaleMethod);

    /// <summary>
    /// Hides the reset-IP panel and runs the connection test again.
    /// </summary>
    public ICommand CloseResetIPCommand => new DelegateCommand(() =>
    {
        IsTestFailVisible = false;
        TestConnect();
    });

    public ICommand ManuallyAddCommand => new DelegateCommand(() =>
    {
        IsTestFailVisible = false;
    });

    public DelegateCommand TestConnectCmd => new DelegateCommand(TestConnect);

/// <summary>
/// Loads the copy's brand and name into the form and hides the detail view. It expects
/// ScaleBrandList to hold a brand whose BrandId equals the numeric value of the edited model.
/// </summary>
private void EditScaleMethod()
    {
        ScaleConnectStatus = ConnectStatus.None;
        SelectedBrandItem = ScaleBrandList.FirstOrDefault(p => p.BrandId ==
                                                               (int)EditBarcodeScaleItem.ScaleModel);
        ScaleName = EditBarcodeScaleItem.Name;
        IsDetailVisible = false;
    }

    private bool IsSelectDaHua(int BrandId)
    {
        return BrandId >= 20 && BrandId < 30;
    }

    /// <summary>
    /// Returns without a result when the IP fails validation or the manager returns that fixed
    /// error text; in that second case it shows a warning and leaves IpTestType and
    /// ScaleConnectStatus as they were.
    /// </summary>
    private async void TestConnect()
    {
        if (!VerifyIpAddress())
        {
            return;
        }

        var response = await Barcode.Instance.TestConnect(EditBarcodeScaleItem);
        if (response.ErrorMessage == "请等待执行完成")
        {
            ScaleToast.Show(response.ErrorMessage, ToastImageType.Warning);
            return;
        }

        // Both states are set from the same result, and the IpTestType value later decides
        // ResolveConnectState and the text Confirm shows.
        IpTestType = response.Success ? IpAddressTestType.Success : IpAddressTestType.Fail;
        ScaleConnectStatus = response.Success ? ConnectStatus.Success : ConnectStatus.Failed;
        if (response.Success)
        {
            return;
        }

        // On failure the tip offers two choices, and the method continues only when
        // ShowTipWithFail returns true.
        if (!ScaleOperateTip.ShowTipWithFail(LocalizationHelper.GetString("BarcodeScale_ConnectFail"),
                LocalizationHelper.GetString("Scale_CheckNetConnect"),
                LocalizationHelper.GetString("Common_AddDirectly"),
                LocalizationHelper.GetString("Scale_ResetIP")))
        {
            return;
        }

        // 设置IP弹窗
        if (IsDaHua)
        {
            // With an IsDaHua brand the reset-IP panel is shown; with other brands a warning toast
            // is shown instead.
            IsTestFailVisible = true;
        }
        else
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_ModifyIPReferManual"), ToastImageType.Warning);
        }
    }


    /// <summary>
    /// Checks the copy's IP before a test: it must not be empty or whitespace, and it must pass
    /// IsValidIPv4.
    /// </summary>
    private bool VerifyIpAddress()
    {
        if (string.IsNullOrWhiteSpace(EditBarcodeScaleItem.IpAddress))
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_IPCantNull"));
            return false;
        }

        if (!IsValidIPv4(EditBarcodeScaleItem.IpAddress))
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_InvalidIPFormat"));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks run in order and stop at the first failure, each showing its own toast: name present,
    /// IP present, name not used by another scale, IP not used by another scale, IP format valid.
    /// </summary>
    private bool Verify()
    {
        if (string.IsNullOrWhiteSpace(ScaleName))
        {
            ScaleToast.Show(LocalizationHelper.GetString("Common_PleaseEnterName"));
            return false;
        }

        if (string.IsNullOrWhiteSpace(EditBarcodeScaleItem.IpAddress))
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_IPCantNull"));
            return false;
        }

        // Name and IP comparisons are exact and case-sensitive; the scales in
        // OtherBarcodeScaleList exclude the edited item, so keeping its own name or IP passes.
        var hasContainName = OtherBarcodeScaleList.FirstOrDefault(p => p.Name.Equals(ScaleName));
        if (hasContainName != null)
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_ReplyName"));
            return false;
        }

        var hasContainIp = OtherBarcodeScaleList.FirstOrDefault(p => p.IpAddress.Equals(EditBarcodeScaleItem.IpAddress));
        if (hasContainIp != null)
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_IpHasExist"));
            return false;
        }

        if (!IsValidIPv4(EditBarcodeScaleItem.IpAddress))
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_InvalidIPFormat"));
            return false;
        }

        return true;
    }

    /// <summary>
    /// Needs exactly four dot-separated parts, each 0 to 255, with up to three digits and leading
    /// zeros allowed. For example "010" is a valid part, while "256" is rejected because it has no
    /// matching alternative.
    /// </summary>
    public static bool IsValidIPv4(string ipAddress)
    {
        string pattern = @"^((25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";
        return Regex.IsMatch(ipAddress, pattern);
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
        if (parameters.ContainsKey("EditItem"))
        {
            // EditItem must be supplied, because the last line of this method dereferences the
            // working copy.
            _sourceBarcodeScaleItem = parameters.GetValue<BarcodeScaleItem>("EditItem");
            EditBarcodeScaleItem = CloneItem(_sourceBarcodeScaleItem)!;
            // Assigns the backing field directly, so no change notification is raised and nothing
            // is written onto the copy.
            _ipAddress = EditBarcodeScaleItem?.IpAddress ?? string.Empty;
            _originIpAddress = _ipAddress;
            _originPort = EditBarcodeScaleItem?.Port ?? 0;
            _originScaleModel = EditBarcodeScaleItem?.ScaleModel ?? default;
        }

        if (parameters.ContainsKey("ScaleList"))
        {
            var otherList = parameters.GetValue<List<BarcodeScaleItem>>("ScaleList");
            // Removes the first non-scale entry and the edited item from the list it received,
            // leaving only the scales that Verify checks for duplicates.
            var scale = otherList.FirstOrDefault(p => !p.IsScale);
            otherList.Remove(scale);
            otherList.Remove(_sourceBarcodeScaleItem);
            OtherBarcodeScaleList = otherList;
        }

        // Resets both test states on each open, so ResolveConnectState falls back to the endpoint
        // comparison until a new test runs.
        ScaleConnectStatus = ConnectStatus.None;
        IpTestType = IpAddressTestType.None;
        IsDaHua = IsSelectDaHua((int)EditBarcodeScaleItem!.ScaleModel);
    }

    private DelegateCommand? confirmCommand;

    public ICommand ConfirmCommand =>
        confirmCommand ?? (confirmCommand = new DelegateCommand(ConfirmMethod));

    /// <summary>
    /// Starts Confirm without awaiting it.
    /// </summary>
    private void ConfirmMethod()
    {
        Confirm();
    }

    private async Task Confirm()
    {
        if (!Verify())
        {
            return;
        }

        // The toast text depends on whether the last connection test succeeded.
        if (IpTestType.Equals(IpAddressTestType.Success))
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_ConnectAndSave"), ToastImageType.Success);
        }
        else
        {
            ScaleToast.Show(LocalizationHelper.GetString("Scale_SaveSuccess"), ToastImageType.Success);
        }

        // Waits one second between the toast and closing the dialog.
        await Task.Delay(1000);
        if (EditBarcodeScaleItem == null)
        {
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel, null));
            return;
        }

        // Copies name, model, IP and port back; BalanceId, IsConnected and IsScale on the source
        // item are left as they were.
        if (_sourceBarcodeScaleItem != null)
        {
            _sourceBarcodeScaleItem.Name = ScaleName;
            _sourceBarcodeScaleItem.ScaleModel = EditBarcodeScaleItem.ScaleModel;
            _sourceBarcodeScaleItem.IpAddress = EditBarcodeScaleItem.IpAddress;
            _sourceBarcodeScaleItem.Port = EditBarcodeScaleItem.Port;
        }

        // The caller gets the updated source item, or the copy when there is none, together with
        // the state from ResolveConnectState.
        var dialogParams = new DialogParameters
        {
            { "EditItem", _sourceBarcodeScaleItem ?? EditBarcodeScaleItem },
            { "ConnectState", ResolveConnectState() }
        };
        RequestClose?.Invoke(new DialogResult(ButtonResult.Yes, dialogParams));
    }

    private DelegateCommand? cancelCommand;

    public ICommand CancelCommand =>
        cancelCommand ?? (cancelCommand = new DelegateCommand(Cancel));

    private void Cancel()
    {
        RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel, null));
    }

    private DelegateCommand? deleteCommand;

    public ICommand DeleteCommand =>
        deleteCommand ?? (deleteCommand = new DelegateCommand(Delete));

    public string Title => LocalizationHelper.GetString("Scale_BarcodeScaleTitle");

    /// <summary>
    /// Closes with ButtonResult.No and no parameters only after the delete confirmation returns
    /// true; otherwise the dialog stays open.
    /// </summary>
    private void Delete()
    {
        if (!ScaleOperateTip.ShowTip(LocalizationHelper.GetString("Scale_ConfirmDeleteBarScale"), "",
                LocalizationHelper.GetString("Common_Cancel"), LocalizationHelper.GetString("Scale_ConfirmDelete")))
        {
            return;
        }

        RequestClose?.Invoke(new DialogResult(ButtonResult.No));
    }
}
