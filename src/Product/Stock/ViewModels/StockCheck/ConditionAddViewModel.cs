/*
 * Loads inventory statistics when the dialog opens and lets the user pick one of four stock-check
 * conditions: over a month, over a quarter, over a year, or negative stock. OnDialogOpened fetches
 * the counts through the stock service, fills the four count properties, then selects the month
 * condition. Each panel click goes through PerformStackPanelClick, which keeps ConditionType and
 * _totalCount in step. Confirm closes with OK and passes both values as "ConditionType" and
 * "TotalCount". Cancel closes with Cancel and no parameters.
 */
using Cashier.Common.Toast;
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using Prism.Services.Dialogs;
using Product.Core.Interfaces;
using Product.Infrastructure.Enums;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Shared.Util;
using System.Windows;
using System.Windows.Controls;

namespace Product.Stock.ViewModels.StockCheck;

public class ConditionAddViewModel : ProductBaseViewModel, IDialogAware
{
    #region Properties
    private int _overMonthCount;
    private int _overQuarterCount;
    private int _overYearCount;
    private int _negativeCount;
    private ConditionType _conditionType;

    /// <summary>
    /// Each count setter also raises StackPanelClick, so bindings re-read that property. Each read
    /// of it builds a new DelegateCommand.
    /// </summary>
    public int OverMonthCount
    {
        get { return _overMonthCount; }
        set
        {
            if (_overMonthCount == value) return;

            _overMonthCount = value;
            this.RaisePropertyChanged(nameof(StackPanelClick));
            this.RaisePropertyChanged(nameof(OverMonthCount));
        }
    }

    public int OverQuarterCount
    {
        get { return _overQuarterCount; }
        set
        {
            if (_overQuarterCount == value) return;

            _overQuarterCount = value;
            this.RaisePropertyChanged(nameof(StackPanelClick));
            this.RaisePropertyChanged(nameof(OverQuarterCount));
        }
    }

    public int OverYearCount
    {
        get { return _overYearCount; }
        set
        {
            if (_overYearCount == value) return;

            _overYearCount = value;
            this.RaisePropertyChanged(nameof(StackPanelClick));
            this.RaisePropertyChanged(nameof(OverYearCount));
        }
    }

    /// <summary>
    /// 负库存商品数量
    /// </summary>
    public int NegativeCount
    {
        get { return _negativeCount; }
        set
        {
            if (_negativeCount == value) return;

            _negativeCount = value;
            this.RaisePropertyChanged(nameof(StackPanelClick));
            this.RaisePropertyChanged(nameof(NegativeCount));
        }
    }

    /// <summary>
    /// 选中条件下的总数
    /// </summary>
    private int _totalCount;

    /// <summary>
    /// Cancel and Confirm raise this to end the dialog and hand back a ButtonResult, plus
    /// parameters on OK.
    /// </summary>
    public event Action<IDialogResult> RequestClose;

    public string Title { get; }

    /// <summary>
    /// Changing the condition also raises ConfirmCommand, so bindings pick up a fresh command
    /// instance.
    /// </summary>
    public ConditionType ConditionType
    {
        get { return _conditionType; }
        set
        {
            if(_conditionType == value) return;

            _conditionType = value;
            this.RaisePropertyChanged(nameof(ConfirmCommand));
            this.RaisePropertyChanged(nameof(ConditionType));
        }
    }

    #endregion

    #region Commands

    /// <summary>
    /// These expression-bodied properties build a new command object on every get.
    /// </summary>
    public DelegateCommand CancelCommand => new(Cancel);

    public DelegateCommand ConfirmCommand => new(Confirm);

    public DelegateCommand<string> StackPanelClick => new(PerformStackPanelClick);

    #endregion

    private readonly IProductStockService _productStockService;

    public ConditionAddViewModel(IProductStockService productStockService)
    {
        _productStockService = productStockService;
    }

    /// <summary>
    /// 直接返回true表示可以关闭对话框，返回false则不执行关闭操作
    /// </summary>
    public bool CanCloseDialog()
    {
        return true;
    }

    /// <summary>
    /// 在对话框关闭时执行一些操作，如取消导航action等
    /// </summary>
    public void OnDialogClosed()
    {

    }

    /// <summary>
    /// 对话框打开后弹出的时候执行一些操作
    /// </summary>
    public async void OnDialogOpened(IDialogParameters parameters)
    {
        // The finally block hides the loading window whether the request succeeds or throws, so
        // the exception path returns with the window already closed.
        LoadingWindowHelper.ShowLoading();
        ProductInventoryStatisticsResponse result;
        try
        {
            result = await _productStockService.GetInventorystatistics();
        }
        catch (Exception ex)
        {
            Toast.ShowTwo(ex.Message);
            return;
        }
        finally
        {
            LoadingWindowHelper.CloseLoading();
        }

        // On a failed or empty response the method returns before any count is set or any
        // condition is chosen. On a fresh instance, Confirm would then send the default
        // ConditionType with a total of 0.
        if (!result.Success)
        {
            Toast.ShowTwo(result.Message);
            return;
        }

        if (result.ActualData == null)
        {
            Toast.ShowTwo("数据异常");
            return;
        }

        // The four counts are converted with ToInt and assigned through the setters, so the view
        // is notified of each one.
        OverMonthCount = result.ActualData.OverMonth.ToInt();
        OverQuarterCount = result.ActualData.OverQuarter.ToInt();
        OverYearCount = result.ActualData.OverYear.ToInt();
        NegativeCount = result.ActualData.NegativeInventory.ToInt();

        // 设置默认条件类型（通常选中第一项）
        PerformStackPanelClick("1");
    }

    private void Cancel()
    {
        RequestClose(new DialogResult(ButtonResult.Cancel));
    }

    /// <summary>
    /// Confirm reports _totalCount rather than re-reading a count property, so it sends whatever
    /// the last selection stored.
    /// </summary>
    private void Confirm()
    {
        var @params = new DialogParameters
        {
            { "ConditionType", ConditionType },
            { "TotalCount", _totalCount }
        };

        RequestClose?.Invoke(new DialogResult(ButtonResult.OK, @params));
    }

    /// <summary>
    /// Tags "1" to "4" come from the view's panels. Any other string changes nothing. _totalCount
    /// is set here and on load, so Confirm returns the count of the last panel clicked, or the
    /// month count by default.
    /// </summary>
    private void PerformStackPanelClick(string str)
    {
        // For example, tag "3" sets overyear and copies OverYearCount; if the statistics returned
        // 12, TotalCount is 12 on confirm.
        switch (str)
        {
            case "1":
                ConditionType = ConditionType.overmonth;
                _totalCount = OverMonthCount;
                break;
            case "2":
                ConditionType = ConditionType.overquarter;
                _totalCount = OverQuarterCount;
                break;
            case "3":
                ConditionType = ConditionType.overyear;
                _totalCount = OverYearCount;
                break;
            case "4":
                ConditionType = ConditionType.negative;
                _totalCount = NegativeCount;
                break;
        }
    }
}
