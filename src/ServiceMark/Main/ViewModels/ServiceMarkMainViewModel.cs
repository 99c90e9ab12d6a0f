/*
 * Drives the service market page. OnNavigatedTo subscribes Refresh to a refresh event, stores an
 * optional functionCode and calls Init, which clears the list and loads items from
 * IServiceMarkService, grouping them by category into DataModel.DataList. Once loaded, one item is
 * checked and SetSelectMarket fills its remaining-amount texts and button state into
 * DataModel.SelectedMarket; clicking another item repeats this through SetItemCheck. The buy
 * commands navigate to the purchase view, and FreeBuy opens the item through the service, shows
 * SMPayResultView and closes this page when that dialog returns OK.
 */
using Cashier.Common;
using Cashier.Common.Http;
using Cashier.Common.Toast;
using Infrastructure.Interfaces;
using Microsoft.Win32;
using Prism.Commands;
using Prism.Common;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Prism.Services.Dialogs;
using ServiceMark.Main.Model;
using ServiceMark.Share;
using ServiceMark.Share.Interfaces;
using ServiceMark.Share.Model.Request;
using ServiceMark.Share.Model.Response;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace ServiceMark.Main.ViewModels;

public class ServiceMarkMainViewModel : INavigationAware
{
    private readonly IContainerProvider _containerProvider;
    private readonly IEventAggregator _eventAggregator;
    private readonly ISmNavRegionManager _smNavRegionManager;
    private readonly ILsLogger _lsLogger;
    private readonly IServiceMarkService _serviceMarkService;
    private IDialogService _dialogService;

    /// <summary>
    /// Assigned only in the constructor; this class raises no change notifications of its own, so
    /// the view sees updates only through ServiceMarkMainModel's properties.
    /// </summary>
    public ServiceMarkMainModel DataModel { get; set; }

    /// <summary>
    /// 退出命令
    /// </summary>
    public ICommand CloseCommand { get; set; }

    /// <summary>
    /// 打开激活码命令
    /// </summary>
    public DelegateCommand ActiveCodeOpenCommand { get; set; }

    /// <summary>
    /// 兑换
    /// </summary>
    public DelegateCommand<object> SelectItemCommand { get; set; }
    /// <summary>
    /// 开通
    /// </summary>
    public DelegateCommand BuyCommand { get; set; }
    /// <summary>
    /// 免费开通
    /// </summary>
    public DelegateCommand FreeBuyCommand { get; set; }

    public DelegateCommand<MarketSpuItemModel> MinBuyCommand { get; set; }

    public ServiceMarkMainViewModel(IContainerProvider containerProvider,
        IEventAggregator eventAggregator,
        ISmNavRegionManager smNavRegionManager,
        ILsLogger lsLogger,
        IServiceMarkService serviceMarkService,
        IDialogService dialogService)
    {
        _containerProvider = containerProvider;
        _eventAggregator = eventAggregator;
        _smNavRegionManager = smNavRegionManager;
        _lsLogger = lsLogger;
        _serviceMarkService = serviceMarkService;
        _dialogService = dialogService;

        DataModel = new ServiceMarkMainModel();
        InitCommand();
    }

    /// <summary>
    /// 初始化命令
    /// </summary>
    private void InitCommand()
    {
        CloseCommand = new DelegateCommand(Close);
        ActiveCodeOpenCommand = new DelegateCommand(ActiveCodeOpen);
        SelectItemCommand = new DelegateCommand<object>(OnSelectItem);
        BuyCommand = new DelegateCommand(Buy);
        // DelegateCommand takes a plain action, so the async lambda runs fire-and-forget and
        // Execute returns before FreeBuy finishes.
        FreeBuyCommand = new DelegateCommand(async () =>
        {
            await FreeBuy();
        });
        MinBuyCommand = new DelegateCommand<MarketSpuItemModel>(MinBuy);
    }

    /// <summary>
    /// Resets the header and clears the current list, then starts the load; the returned task is
    /// not awaited, so Init returns while the request is still running.
    /// </summary>
    private void Init()
    {
        DataModel.Title = Shared.Language.Strings.Strings.SM_ServiceMark;
        DataModel.ActiveCodeOpenVis = true;
        DataModel.DataList?.Clear();
        GetMarketSpuList();
    }

    private async Task GetMarketSpuList()
    {
        try
        {
            // Starts in the no-data state and switches it off only when a successful, non-empty
            // list arrives.
            DataModel.IsShowNoMessage = true;
            LoadingWindowHelper.ShowLoading("");

            var res = await _serviceMarkService.GetSpuList();

            // Closed right after the await; the finally block closes it again so an exception also
            // removes the overlay.
            LoadingWindowHelper.CloseLoading();
            // A null response returns before InitSelectOneService, so nothing gets selected.
            if (res == null)
                return;

            // Only a successful response with a non-empty spuList replaces DataList; otherwise the
            // list stays as Init left it.
            if (res.Success && res.ActualData != null && res.ActualData.spuList.Any())
            {
                DataModel.IsShowNoMessage = false;

                // Items are grouped by the pair of category code and name in first-appearance
                // order, and a group's Describe comes from the first item in the whole list with
                // that code. Derived flags: empty remainingDays becomes "0" for status 2;
                // IsExpiringSoon needs status 1 and days below 7, so "5" gives true and "7" false;
                // IsUseAll needs roleSaleMode 3 and remainingCount at most 20 percent of
                // totalCount, so 20 of 100 gives true and 21 false; a missing introduction picture
                // falls back to a packaged image.
                var spuList = res.ActualData.spuList;

                DataModel.DataList = new ObservableCollection<MarketGroupInfo>(
                    spuList
                .GroupBy(item => new { item.categoryCode, item.categoryName })
                .Select(g => new MarketGroupInfo
                {
                    CategoryCode = g.Key.categoryCode,
                    CategoryName = g.Key.categoryName,
                    Describe = spuList.FirstOrDefault(f => f.categoryCode == g.Key.categoryCode)?.describe,
                    MarketSpuList = new ObservableCollection<MarketSpuItemModel>(
                        g.Select(x => new MarketSpuItemModel()
                        {
                            CategoryCode = x.categoryCode,
                            CategoryName = x.categoryName,
                            CategoryLogo = x.categoryLogo,
                            Describe = x.describe,
                            Content = x.content,
                            ExpirationTime = x.expirationTime,
                            FunctionCode = x.functionCode,
                            FunctionCodeName = x.functionCodeName,
                            Introduction = x.introduction,
                            IntroductionPicUrl = !string.IsNullOrEmpty(x.introductionPicUrl) ? x.introductionPicUrl : "pack://application:,,,/Cashier;component/Resource/Images/pIcon.png",
                            MainPicUrl = x.mainPicUrl,
                            IsFree = x.isFree == 1,
                            IsFreeSwitch = x.isFreeSwitch == "1",
                            Number = x.number,
                            SpuId = x.spuId,
                            ProductSpuCode = x.productSpuCode,
                            RemainingCount = x.remainingCount,
                            RemainingDays = !string.IsNullOrEmpty(x.remainingDays) ? x.remainingDays : (x.status == 2 ? "0" : ""),
                            SaleModel = x.saleModel,
                            SalePrice = x.salePrice,
                            Status = x.status,
                            TotalCount = x.totalCount,
                            Unit = x.unit,
                            UnitConvert = x.unitConvert,
                            UnitName = x.unitName,
                            ContactsPhone = x.contactsPhone,
                            FreeLimitBeginTime = x.freeLimitBeginTime,
                            FreeLimitEndTime = x.freeLimitEndTime,
                            RoleSaleModel = x.roleSaleMode,
                            IsShowStartText = x.roleSaleMode != 1,
                            IsExpiringSoon = !string.IsNullOrEmpty(x.remainingDays) && x.status == 1 && x.remainingDays.ToInt(0) < 7,
                            IsUseAll = x.roleSaleMode == 3 && !string.IsNullOrEmpty(x.remainingCount) && x.remainingCount.ToInt(0) <= (x.totalCount * 0.2),
                            RealFreeStatus = x.isFreeSwitch == "1" && x.isFree == 1 ? true : false,
                        })
                    )
                })
                );

            }

            // Runs after every non-null response, even a failed one, where the list is empty and
            // nothing gets selected.
            InitSelectOneService();

        }
        catch (Exception ex)
        {
            // Logs the exception and shows the no-data state; DataList keeps whatever it held when
            // the failure happened.
            _lsLogger.Error($"查询服务市场列表报错，错误原因:{ex}");
            DataModel.IsShowNoMessage = true;
        }
        finally
        {
            LoadingWindowHelper.CloseLoading();
        }
    }

    /// <summary>
    /// 计算是否限时免费
    /// </summary>
    /// <param name="freeLimitBeginTime"></param>
    /// <param name="freeLimitEndTime"></param>
    /// <param name="isFree"></param> 
    /// <returns></returns>
    private bool GetIsFree(string freeLimitBeginTime, string freeLimitEndTime, int isFree)
    {
        // True only when isFree is 1 and the current time lies strictly between the parsed begin
        // and end times; isFree 0 or a time that fails to parse gives false, the latter also
        // logged.
        var flag = false;

        try
        {
            if (isFree == 1)
            {
                if (Convert.ToDateTime(freeLimitBeginTime) < DateTime.Now && Convert.ToDateTime(freeLimitEndTime) > DateTime.Now)
                {
                    flag = true;
                }
            }

        }
        catch (Exception e)
        {
            _lsLogger.Error("计算是否限时免费发生错误，错误原因：" + e.Message);
        }

        return flag;
    }

    /// <summary>
    /// 默认选中第一个
    /// </summary>
    private void InitSelectOneService()
    {
        // Runs only on a non-empty list: with no FunctionCode the first item of the first group is
        // checked, otherwise the item with that code.
        if (DataModel.DataList != null && DataModel.DataList.Any())
        {
            if (string.IsNullOrEmpty(DataModel.FunctionCode))
            {
                var group = DataModel.DataList.FirstOrDefault();
                var marketInfo = group?.MarketSpuList?.FirstOrDefault();
                if (marketInfo != null)
                {
                    marketInfo.IsCheck = true;
                    SetSelectMarket(marketInfo);
                }
            }
            else
            {
                // isReturn ends the walk at the first match, so items after it keep their previous
                // IsCheck value.
                SetItemCheck(DataModel.FunctionCode, true);
            }
        }
    }

    /// <summary>
    /// 设置当前服务数据
    /// </summary>
    /// <param name="info"></param>
    private void SetSelectMarket(MarketSpuItemModel info)
    {
        // FreeLimitEndTime must match yyyy-MM-dd HH:mm:ss exactly or ParseExact throws
        // FormatException; the result is reformatted as year, month and day without leading zeros.
        if (!string.IsNullOrEmpty(info.FreeLimitEndTime))
        {
            var endtime = DateTime.ParseExact(info.FreeLimitEndTime, "yyyy-MM-dd HH:mm:ss", null);
            info.FreeLimitEndTimeStr = endtime.ToString("yyyy年M月d日");
        }

        // Defaults for every item, a visible activate button and remaining days as the shown
        // number, which the switch below overrides per SaleModel.
        info.BtnBuyText = Shared.Language.Strings.Strings.SM_GoToActivate;
        info.IsShowOpenBtn = true;

        info.RemainingNum = info.RemainingDays;

        switch (info.SaleModel)
        {
            // Sale model "1" with status 1 shows a no-expiry text with no number or unit and hides
            // the button; any other status counts remaining days.
            case "1":
                if (info.Status == 1)
                {
                    info.RemainingText = Shared.Language.Strings.Strings.SM_NoExpiration;
                    info.RemainingNum = string.Empty;
                    info.RemainingUnitName = string.Empty;
                    info.IsShowOpenBtn = false;
                }
                else
                {
                    info.RemainingText = Shared.Language.Strings.Strings.SM_RemainingDays;
                    info.RemainingUnitName = Shared.Language.Strings.Strings.Day;
                }
                break;

            // Sale model "2" always counts days; any status other than 0 turns the button into a
            // renew button.
            case "2":
                info.RemainingText = Shared.Language.Strings.Strings.SM_RemainingDays;
                info.RemainingUnitName = Shared.Language.Strings.Strings.Day;

                if (info.Status != 0)
                    info.BtnBuyText = Shared.Language.Strings.Strings.SM_GoToRenew;

                break;

            // Sale model "3" counts remaining quantity in UnitConvert units; any status other than
            // 0 turns the button into a buy button.
            case "3":
                info.RemainingText = Shared.Language.Strings.Strings.SM_RemainingQty;
                info.RemainingNum = info.RemainingCount;
                info.RemainingUnitName = info.UnitConvert;

                if (info.Status != 0)
                    info.BtnBuyText = Shared.Language.Strings.Strings.SM_GoBuy;

                break;

            default:
                info.RemainingText = Shared.Language.Strings.Strings.SM_RemainingDays;
                info.RemainingUnitName = Shared.Language.Strings.Strings.Day;
                break;
        }


        // && binds tighter than ||, so the button is hidden for status 1 with RoleSaleModel 1, or
        // for function code SCSY whatever its status.
        if ((info.Status == 1 && info.RoleSaleModel == 1 || info.FunctionCode == "SCSY"))
        {
            info.IsShowOpenBtn = false;
        }

        DataModel.SelectedMarket = info;
    }

    /// <summary>
    /// 关闭视图
    /// </summary>
    private void Close()
    {
        _smNavRegionManager.CloseNavRegion("MainSecondRegion", "ServiceMarkMainView", true);
    }

    private void ActiveCodeOpen()
    {

    }

    private void OnSelectItem(object obj)
    {
        // Ignores null and anything that is not a MarketSpuItemModel, then reselects by function
        // code so every other item is unchecked.
        if (obj == null) return;
        var info = obj as MarketSpuItemModel;
        if (info == null) return;

        SetItemCheck(info.FunctionCode);
    }

    private void SetItemCheck(string FunctionCode, bool isReturn = false)
    {
        // Checks each item whose code matches and unchecks the rest; without isReturn each match
        // goes to SetSelectMarket, so with duplicate codes the last match becomes SelectedMarket.
        // DataList and each MarketSpuList must be non-null here.
        foreach (var group in DataModel.DataList)
        {
            foreach (var setInfo in group.MarketSpuList)
            {
                if (FunctionCode == setInfo.FunctionCode)
                {
                    setInfo.IsCheck = true;
                    SetSelectMarket(setInfo);

                    if (isReturn)
                        return;
                }
                else
                {
                    setInfo.IsCheck = false;
                }
            }
        }
    }

    /// <summary>
    /// Applies the same rules as the list mapping: status 1 with RemainingDays "3" is expiring
    /// soon, and status 2 with empty days becomes "0".
    /// </summary>
    private void SetExpiringStatus(MarketSpuItemModel info)
    {
        info.IsExpiringSoon = false;

        if (!string.IsNullOrEmpty(info.RemainingDays) && info.Status == 1)
        {
            if (info.RemainingDays.ToInt(0) < 7)
            {
                info.IsExpiringSoon = true;
            }
        }
        else
        {
            if (info.Status == 2)
            {
                info.RemainingDays = "0";
            }
        }
    }

    /// <summary>
    /// 开通
    /// </summary>
    private void Buy()
    {
        // Reads DataModel.SelectedMarket, so an item must already be selected by loading or
        // clicking; the purchase view opens in MaskHost with isServiceMark set.
        var parameter = new NavigationParameters()
        {
            { "productSpuCode", DataModel.SelectedMarket.ProductSpuCode },
            { "functionCode",DataModel.SelectedMarket.FunctionCode},
            { "isServiceMark",true}
        };
        _smNavRegionManager.NavProductRegion("MaskHost", string.Empty, "BuyServiceView", string.Empty, string.Empty, parameter);
    }
    /// <summary>
    /// 免费开通
    /// </summary>
    /// <returns></returns>
    private async Task FreeBuy()
    {
        try
        {
            LoadingWindowHelper.ShowLoading("");

            var req = new FreeOpenReq();
            req.productSpuId = DataModel.SelectedMarket.SpuId;
            req.usage = 1;

            var res = await _serviceMarkService.FreeOpen(req);

            LoadingWindowHelper.CloseLoading();

            if (res == null)
            {
                Toast.Show(Shared.Language.Strings.Strings.OptFail);
                return;
            }

            if (res.Success)
            {
                // The model reaches SMPayResultView as JSON under "jsonstr"; its Success icon
                // makes that dialog's Close and OK commands both report OK, and this callback then
                // closes the page.
                var payResult = new SMPayResultModel
                {
                    OKBtnText = "去使用",
                    MainText = "开通成功",
                    OtherText = DataModel.SelectedMarket.FunctionCodeName,
                    Amount = DataModel.SelectedMarket.SalePrice,
                    StatusImg = Enums.StatusIconType.Success,
                    IsShowOrderAmt = false
                };

                string jsonstr = Newtonsoft.Json.JsonConvert.SerializeObject(payResult);

                var dialogParameters = new DialogParameters();
                dialogParameters.Add("jsonstr", jsonstr);

                _dialogService.ShowDialog("SMPayResultView", dialogParameters, result =>
                {
                    if (result.Result == ButtonResult.OK)
                    {
                        Close();
                    }
                });

            }
            else
            {
                // A failed response shows the service's message as a toast.
                Toast.Show(res?.Message);
            }
        }
        catch (Exception)
        {

        }
        finally
        {
            // Any exception ends the method with no toast or log; this block still closes the
            // loading overlay.
            LoadingWindowHelper.CloseLoading();
        }
    }

    private void Refresh(string functionCode)
    {
        // Handler for RefreshServiceMarkListEvent; storing the code makes the reload reselect that
        // item instead of the first.
        DataModel.FunctionCode = functionCode;
        Init();
    }

    private void MinBuy(MarketSpuItemModel info)
    {
        // Unlike Buy, this uses the item passed by the command instead of SelectedMarket.
        if (info == null) return;

        var parameter = new NavigationParameters()
        {
            { "productSpuCode", info.ProductSpuCode },
            { "functionCode",info.FunctionCode },
            { "isServiceMark",true }
        };
        _smNavRegionManager.NavProductRegion("MaskHost", string.Empty, "BuyServiceView", string.Empty, string.Empty, parameter);
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        // Returning false makes Prism create a new view and view model for each navigation instead
        // of reusing this one.
        return false;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Pairs with the Subscribe in OnNavigatedTo so this instance stops reloading on the event
        // once the page is left.
        _eventAggregator.GetEvent<Cashier.Common.Event.RefreshServiceMarkListEvent>().Unsubscribe(Refresh);
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        _eventAggregator.GetEvent<Cashier.Common.Event.RefreshServiceMarkListEvent>().Subscribe(Refresh);

        // An optional functionCode picks which item is selected after loading; without it the
        // first item is chosen.
        if (navigationContext.Parameters.ContainsKey("functionCode"))
        {
            var functionCode = navigationContext.Parameters.GetValue<string>("functionCode");
            DataModel.FunctionCode = functionCode;
        }

        Init();
    }
}
