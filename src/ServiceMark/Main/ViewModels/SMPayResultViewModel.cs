/*
 * Backs a Prism dialog that shows the outcome of a payment or service opening. OnDialogOpened
 * reads a JSON string passed under the "jsonstr" parameter and deserializes it into DataModel,
 * which the view binds to. Each of the four commands closes the dialog by raising RequestClose
 * with an OK or Cancel result; Close chooses between them from DataModel.StatusImg, so a success
 * status reports OK. The opener's callback decides what that result means, as
 * ServiceMarkMainViewModel.FreeBuy does by closing its page on OK.
 */
using Cashier.Common.Toast;
using Infrastructure.Interfaces;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using ServiceMark.Main.Model;
using ServiceMark.Share.Interfaces;
using System;
using System.Windows;
using System.Windows.Controls;
using Newtonsoft.Json;
using ServiceMark.Main.Enums;

namespace ServiceMark.Main.ViewModels;

public class SMPayResultViewModel : BindableBase, IDialogAware
{
    private readonly IContainerProvider _containerProvider;
    private readonly IEventAggregator _eventAggregator;
    private readonly ISmNavRegionManager _smmNavRegionManager;

    /// <summary>
    /// Raised by every command handler to ask the Prism dialog service to close the window with the
    /// given result.
    /// </summary>
    public event Action<IDialogResult> RequestClose;
    private SMPayResultModel _dataModel;

    public SMPayResultModel DataModel
    {
        get { return _dataModel; }
        set
        {
            if (Equals(_dataModel, value)) return;
            SetProperty(ref _dataModel, value);
        }
    }

    #region 命令

    /// <summary>
    /// 关闭命令
    /// </summary>
    private DelegateCommand _closeCommand;

    public DelegateCommand CloseCommand
    {
        get => _closeCommand;
        set
        {
            if (Equals(_closeCommand, value)) return;
            _closeCommand = value;
            RaisePropertyChanged(nameof(CloseCommand));
        }
    }

    /// <summary>
    /// 确定命令
    /// </summary>
    private DelegateCommand _okCommand;

    public DelegateCommand OkCommand
    {
        get => _okCommand;
        set
        {
            if (Equals(_okCommand, value)) return;
            _okCommand = value;
            RaisePropertyChanged(nameof(OkCommand));
        }
    }

    /// <summary>
    /// 取消命令
    /// </summary>
    private DelegateCommand _cancelCommand;

    public DelegateCommand CancelCommand
    {
        get => _cancelCommand;
        set
        {
            if (Equals(_cancelCommand, value)) return;
            _cancelCommand = value;
            RaisePropertyChanged(nameof(CancelCommand));
        }
    }

    /// <summary>
    ///  确认
    /// </summary>
    private DelegateCommand _comfirmCommand;

    public DelegateCommand ComfirmCommand
    {
        get => _comfirmCommand;
        set
        {
            if (Equals(_comfirmCommand, value)) return;
            _comfirmCommand = value;
            RaisePropertyChanged(nameof(ComfirmCommand));
        }
    }
    #endregion

    /// <summary>
    /// An empty string leaves the dialog window without a title.
    /// </summary>
    public string Title => "";

    public SMPayResultViewModel(IContainerProvider containerProvider, IEventAggregator eventAggregator,
        ISmNavRegionManager smmNavRegionManager)
    {
        _containerProvider = containerProvider;
        _eventAggregator = eventAggregator;
        _smmNavRegionManager = smmNavRegionManager;

        // The commands are created once here, so the setters' change notifications matter only if
        // a command is later replaced.
        CloseCommand = new DelegateCommand(Close);
        OkCommand = new DelegateCommand(Ok);
        CancelCommand = new DelegateCommand(Cancel);
        ComfirmCommand = new DelegateCommand(Comfirm);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    private void Close()
    {
        // Reads DataModel, which is set only when OnDialogOpened received a non-empty "jsonstr"; a
        // Success icon maps to OK and any other status to Cancel.
        if (DataModel.StatusImg == StatusIconType.Success)
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.OK));
        }
        else
        {
            RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
        }
    }

    /// <summary>
    /// 确认按钮
    /// </summary>
    private void Ok()
    {
        RequestClose.Invoke(new DialogResult(ButtonResult.OK));
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    private void Cancel()
    {
        RequestClose.Invoke(new DialogResult(ButtonResult.Cancel));
    }

    /// <summary>
    /// 事件确认按钮
    /// </summary>
    private void Comfirm()
    {
        RequestClose.Invoke(new DialogResult(ButtonResult.OK));
    }


    public bool CanCloseDialog()
    {
        // Returns true unconditionally, so every close request is accepted.
        return true;
    }

    public void OnDialogClosed()
    {
    }

    public void OnDialogOpened(IDialogParameters parameters)
    {
        // The opener passes the result serialized as JSON under this key; a null parameter set or
        // an empty string leaves DataModel as it was.
        string jsonStr = parameters?.GetValue<string>("jsonstr");

        if (!string.IsNullOrEmpty(jsonStr))
        {
            var dataModel = JsonConvert.DeserializeObject<SMPayResultModel>(jsonStr); 

            DataModel = dataModel;
        }

    }
}
