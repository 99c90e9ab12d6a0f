/*
 * Runs the take-order screen. On each navigation it loads settings, builds the status tabs and
 * query options, fetches the pending after-sales count and picks a default tab. A tab change, a
 * query, a load-more or an event from the event aggregator calls QueryData. QueryData turns the
 * page index, selected status and query number into a TakeOrderSearchParam and asks
 * TakeOrderService for per-status counts and one page of orders. It maps that page into
 * TakeOrderItem cards with parsed tags, product lines and buttons, and opens the first order's
 * detail through QueryOrderDetail. A local dictionary table keeps the open-take flag, a once-a-day
 * tip marker and the renewal-reminder suppression records.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Toast;
using Cashier.Common.Util;
using Infrastructure.Interfaces;
using Mapster;
using Member.Share;
using Newtonsoft.Json;
using Order.Core.Enums;
using Order.Core.Event;
using Order.Core.Interfaces;
using Order.Core.Models.OrderEntitys;
using Order.Core.Models.TakeOrder;
using Order.Core.Models.TakeOrder.Response;
using Order.Main.Models.Http.Response;
using Order.Main.Models.TakeOrder;
using Order.Main.Service;
using Order.Model.DAL;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Shared.Language.Strings;

namespace Order.Main.ViewModels.TakeOrder
{
    /// <summary>
    /// Prism calls OnNavigatedTo every time the view is entered, and that reruns InitData.
    /// IsNavigationTarget always returns true, so the region reuses this instance and its state
    /// instead of creating a new one.
    /// </summary>
    public class TakingOrderMainViewModel : OrderBindableBase, INavigationAware
    {
        private bool _isInit=  false;
        private TakingOrderMainModel _takingOrderMainModel = new();
        private bool _isLastPage;
        private readonly int _pageSize = 12;
        private int _pageIndex = 1;
        public string orderno = "";
        /// <summary>
        /// Time of the last load-more that was accepted. Starting at MinValue lets the first
        /// request always pass the throttle check.
        /// </summary>
        private DateTime _lastLoadTime = DateTime.MinValue;
        /// <summary>
        /// Load-more requests that arrive within 500 ms of the last accepted one are dropped, so a
        /// burst of scroll triggers advances PageIndex only once.
        /// </summary>
        private readonly TimeSpan _loadThrottleTime = TimeSpan.FromMilliseconds(500);

        
        private readonly IRegionManager _regionManager;
        readonly TakeOrderService _takeOrderService;
        private readonly IEventAggregator _ea;
        private ILsLogger _logger;

        /// <summary>
        /// Builds the action buttons, both for each list card and for the selected order's detail
        /// panel.
        /// </summary>
        private readonly OperateItemGenerator _itemGenerator;
        private bool isEnabled =true;

        /// <summary>
        /// Besides its own name, the setter raises change notifications for three command
        /// properties. Those properties are expression-bodied and return a new DelegateCommand on
        /// every read, so the notification makes bindings fetch a fresh instance.
        /// </summary>
        public TakingOrderMainModel TakingOrderMainModel
        {
            get { return _takingOrderMainModel; }
            set
            {
                if (Equals(_takingOrderMainModel, value) != true)
                {
                    _takingOrderMainModel = value;
                    OnPropertyChanged(nameof(QueryCmmand));
                    OnPropertyChanged(nameof(DayNoRemindCommand));
                    OnPropertyChanged(nameof(NoRemindCommand));
                    OnPropertyChanged(nameof(TakingOrderMainModel));
                }
            }
        }
        
        #region TakingOrderMainModel 属性集合

        /// <summary>
        /// Local key/value table. It holds the Consts.OpenTake flag, the daily "ShowTip" marker and
        /// the NoRemind and DayNoRemind JSON records.
        /// </summary>
        private EntityBaseDAL<DictionaryTable> _dictionaryTableDal;//字典表
        


        /// <summary>
        /// One-based page number copied into PageNumber of every search. QueryData resets it to 1
        /// unless it is appending, and LoadMoreOrderCommand increments it.
        /// </summary>
        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {
                if (_pageIndex == value) return;
                _pageIndex = value;
                OnPropertyChanged(nameof(PageIndex));
            }
        }

        /// <summary>
        /// Set from the paged list result. While it is true, LoadMoreOrderCommand does nothing
        /// until a fresh query returns a page that is not the last.
        /// </summary>
        public bool IsLastPage
        {
            get { return _isLastPage; }
            set
            {
                if (_isLastPage == value) return;
                _isLastPage = value;
                OnPropertyChanged(nameof(IsLastPage));
            }
        }

        #endregion
      
        public IRegionManager TRegionManager => _regionManager;
        /// <summary>
        /// Set false in InitData when the app is offline, and true once online; InitData stops
        /// setting up the screen in the offline case.
        /// </summary>
        public bool  IsEnabled
        {
            get => isEnabled;
            set
            {
                if(isEnabled==value) return;
                isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }
        #region 【接单叫号】服务状态
        private bool isOpenTake;

        /// <summary>
        /// True when the local table already holds the Consts.OpenTake key, or when the server
        /// reports status 1 during InitData; otherwise false.
        /// </summary>
        public bool IsOpenTake
        {
            get
            {
                return isOpenTake;
            }
            set
            {
                if (isOpenTake != value)
                {
                    isOpenTake = value;
                    OnPropertyChanged(nameof(IsOpenTake));
                }
            }
        }
      

        #endregion
        #region 售后订单统计
        private bool isShowTip;

        /// <summary>
        /// Shown at most once per calendar day per local database, and only when pending
        /// after-sales orders exist. Any AfterOrderNotifyEvent clears it.
        /// </summary>
        public bool IsShowTip
        {
            get => isShowTip;
            set
            {
                if (isShowTip == value) return;
                isShowTip = value;
                OnPropertyChanged(nameof(IsShowTip));
            }
        }
        #endregion

        #region 订单状态

        /// <summary>
        /// InitData sets this false and then true, so a bound view always sees a change even when
        /// the value was already true.
        /// </summary>
        private bool autoFocus = true;
        private TakeOrderType _selectTakeOrderType = new TakeOrderType();

        public bool AutoFocus
        {
            get { return autoFocus; }
            set
            {
                if (autoFocus == value) return;
                autoFocus = value;
                OnPropertyChanged(nameof(AutoFocus));
            }
        }
        public TakeOrderType SelectTakeOrderType
        {
            get => _selectTakeOrderType;
            set
            {
                if (_selectTakeOrderType != value)
                {
                    _selectTakeOrderType = value;
                    OnPropertyChanged(nameof(SelectTakeOrderType));
                }
            }
        }

        /// <summary>
        /// Filled by InitData with two entries, codes "0" and "1"; the first becomes
        /// SelectedQueryType.
        /// </summary>
        private ObservableCollection<EnumResp> _queryType;

        public ObservableCollection<EnumResp> QueryType
        {
            get { return _queryType; }
            set
            {
                if (_queryType != value)
                {
                    _queryType = value;
                    OnPropertyChanged(nameof(QueryType));
                }
            }
        }

        private EnumResp _selectedQueryType;

        public EnumResp SelectedQueryType
        {
            get { return _selectedQueryType; }
            set
            {
                if (_selectedQueryType != value)
                {
                    _selectedQueryType = value;
                    OnPropertyChanged(nameof(SelectedQueryType));
                }
            }
        }
        private TakeOrderStatus _selectTakeOrderStatus = new TakeOrderStatus();

        /// <summary>
        /// Null and equal values are ignored. A real change resets paging and queries at once.
        /// QueryData has no await of its own, so its request is built before QueryNo is cleared
        /// here; a query number still in the box therefore shapes that request, and the box is
        /// emptied afterwards.
        /// </summary>
        public TakeOrderStatus SelectTakeOrderStatus
        {
            get => _selectTakeOrderStatus;
            set
            {
                if (Equals(_selectTakeOrderStatus, value)) return;

                if (value != null)
                {
                    _selectTakeOrderStatus = value;
                    OnPropertyChanged(nameof(SelectTakeOrderStatus));
                    PageIndex = 1;
                    QueryData();
                    TakingOrderMainModel.QueryNo= string.Empty;
                }
            }
        }

        #endregion

        #region 【接单叫号】订单详情

        private TakeOrderItem selectorder = new TakeOrderItem();

        /// <summary>
        /// Assigning a non-null order starts loading its detail. QueryOrderDetail assigns the same
        /// item back to this property; the Equals check returns early on that assignment, which
        /// stops the two from calling each other forever.
        /// </summary>
        public TakeOrderItem SelectOrder
        {
            get
            {
                return selectorder;
            }

            set
            {
                if (Equals(selectorder, value)) return;
                this.selectorder = value;
                OnPropertyChanged(nameof(SelectOrder));

                if (value != null)
                {
                    QueryOrderDetail(selectorder);
                }
            }
        }

        #endregion
        #region 命令

        /// <summary>
        /// When there is a query number, paging goes back to 1 and the index-0 tab is involved. If
        /// that tab is already checked, the query runs here. If not, only IsCheck is set and this
        /// command issues no query itself. With an empty query number, the current tab is simply
        /// re-queried.
        /// </summary>
        public ICommand QueryCmmand => new DelegateCommand(() =>
        {
            if (!string.IsNullOrEmpty(TakingOrderMainModel.QueryNo))
            {
                PageIndex = 1;
                var TakeOrder = TakingOrderMainModel.OrderStatus.Where(x => x.Index == 0).FirstOrDefault();
                if (TakeOrder != null)
                {
                    if (TakeOrder.IsCheck == true)
                    {
                        PageIndex = 1;
                        QueryData();
                    }
                    else
                    {
                        TakeOrder.IsCheck = true;
                    }
                }
            }
            else
            {
                QueryData();
            }
        }
            );

        /// <summary>
        /// Publishes SwitchOrderEvent with 2 and two nulls; AllOrdersCommand below sends 1 instead.
        /// </summary>
        public ICommand AfterSalesCommand => new DelegateCommand(() =>
        {
            _ea.GetEvent<SwitchOrderEvent>().Publish((2, null, null));
        });
        
        public ICommand AllOrdersCommand => new DelegateCommand(() =>
        {
            _ea.GetEvent<SwitchOrderEvent>().Publish((1, null, null));
        });
        
        /// <summary>
        /// Example: two scroll triggers 200 ms apart. The first advances to the next page and
        /// appends it; the second is dropped by the throttle. Nothing happens once IsLastPage is
        /// true.
        /// </summary>
        public ICommand LoadMoreOrderCommand => new DelegateCommand( async () =>
        {
            if (DateTime.Now - _lastLoadTime < _loadThrottleTime)
                return;
        
            _lastLoadTime = DateTime.Now;
            if (!IsLastPage)
            {
                PageIndex++;
               QueryData(true); // True 表示加载更多，追加数据
            }
        });
        public ICommand CloseTipCommand => new DelegateCommand( async () =>
        {
           
        });

        /// <summary>
        /// Null parameters are ignored. Assigning SelectOrder triggers the detail load through its
        /// setter.
        /// </summary>
        public ICommand OpenCardDetailCommand => new DelegateCommand<TakeOrderItem>((takeOrderItem) =>
        {
            if (takeOrderItem != null)
            {
                SelectOrder = takeOrderItem;
            }
        });

        public ICommand ToRenewCommand => new DelegateCommand(ToRenew);

        public ICommand DayNoRemindCommand => new DelegateCommand(DayNoRemind);

        public ICommand NoRemindCommand => new DelegateCommand(NoRemind);

        /// <summary>
        /// Services come from the container. The four subscriptions below let other parts of the
        /// app refresh the list, the after-sales count or the selected tab.
        /// </summary>
        public TakingOrderMainViewModel(IRegionManager region, IEventAggregator ea,TakeOrderService takeOrderService,IAppOrderService appOrderService,
            OperateItemGenerator itemGenerator,ILsLogger logger,EntityBaseDAL<DictionaryTable> dictionaryTableDal)
        {
            _regionManager = region;
            _ea = ea;
            _takeOrderService = takeOrderService;
            _itemGenerator=itemGenerator;
            this._logger = logger;
            this._dictionaryTableDal = dictionaryTableDal;
            // Stores the order number from the event, then refreshes page 1 with the current
            // filters.
            this._ea.GetEvent<OrderActionEvent>().Subscribe(args =>
            {
                orderno = args.OrderNo;
                QueryData();
            });
            // Runs on the UI thread. It hides the tip and refetches the pending after-sales total;
            // on failure the displayed count is left unchanged.
            this._ea.GetEvent<AfterOrderNotifyEvent>().Subscribe(async (s) =>
            {
                IsShowTip = false;
                var count = await _takeOrderService.GetAfterSaleCount();
                if (!count.Success)
                {
                    return;
                }

                TakingOrderMainModel.AfterOrderCount = count.ActualData.waitTotal;//订单通知刷新待处理数
            }, ThreadOption.UIThread);
            this._ea.GetEvent<TakeRefundEvent>().Subscribe(() =>
            {
              
                    QueryData();
            });
            // The event value is matched against TakeOrderStatus.Index, not Sort. Passing 6
            // selects the tab at Sort 4; a value with no tab, such as 4, is ignored. QueryNo is
            // cleared before selection so the triggered query filters by that tab's status.
            this._ea.GetEvent<JumpTakeoutOrderEvent>().Subscribe((index) =>
            {
                TakeOrderStatus indexTakeOrderStatus = TakingOrderMainModel.OrderStatus.FirstOrDefault(x => x.Index == index);
                if (indexTakeOrderStatus != null)
                {
                    indexTakeOrderStatus.IsCheck = true;
                    TakingOrderMainModel.QueryNo = string.Empty;
                    SelectTakeOrderStatus = indexTakeOrderStatus;
                }
            });
        }

        /// <summary>
        /// Runs on each navigation into the view. The order of steps is: clear the list, resolve
        /// the open-take flag, stop if offline, build tabs and options, load store config, fetch
        /// the after-sales count and tip, check a default tab, then evaluate the renewal reminder.
        /// </summary>
        private async Task InitData()
        {
            var key = Consts.OpenTake;

            TakingOrderMainModel.Orders.Clear();
            GCUtil.BigDataGC();
            // Once a row for this key exists, the server is not asked again and IsOpenTake is
            // simply set true.
            var dic = _dictionaryTableDal.GetByWhere($"Key='{key}'");

            if (dic == null)
            {
                // The row is only inserted when the server reports status 1, so a store that is
                // not open is asked again on the next navigation.
                var resp = await _takeOrderService.QueryTakeStatus();//接单状态
                IsOpenTake = false;

                if (resp.Success&&resp.ActualData.status == 1)
                {
                    _dictionaryTableDal.ExecuteNonQuery($"INSERT INTO dictionary_table (KEY, value) VALUES ('{key}', '{resp.ActualData.status}');");
                    if(resp.ActualData.status == 1)
                    {
                        IsOpenTake= true;
                    }
                }
            }
            else
            {
                IsOpenTake = true;
            }

            // When offline, the method returns before the tabs, options and counts are rebuilt,
            // and the screen is disabled.
            if (!GlobalData.Instance.IsOnline)
            {
                Cashier.Common.Toast.Toast.Show($"当前处于离线收银模式，无法使用该功能", MessageBoxImage.Warning);
                IsEnabled = false; return;
            }
            IsEnabled = true;

            // Index is the status code sent to the server by BuildQueryParams, and Sort is the
            // display order; Index 6 and 7 sit at Sort 4 and 5. Index 7 gets special filtering in
            // BuildQueryParams.
            TakingOrderMainModel.OrderStatus = new ObservableCollection<TakeOrderStatus>
                {
                    new TakeOrderStatus {Sort=0   , Index = 0, Name = "全部" },
                    new TakeOrderStatus {Sort=1,Index=1,Name="待接单" },
                    new TakeOrderStatus {Sort=2   , Index=2,Name="待备货"},
                    new TakeOrderStatus {Sort=3   , Index=3,Name="待配送"},
                    new TakeOrderStatus {Sort=4   , Index=6,Name="配送中"},
                    new TakeOrderStatus {Sort=5   , Index=7,Name="待自提" },
                };

            TakingOrderMainModel.QueryTimeTypes = new ObservableCollection<CyEnumItem>
                {
                    new CyEnumItem {Index=0 ,Name = "全部" },
                    new CyEnumItem { Index=0,Name = "今天送"},
                    new CyEnumItem { Index=0,Name = "明天送"},
                    new CyEnumItem { Index=0,Name = "后天送"},
                    new CyEnumItem { Index=0,Name = "3天后送" }
                };

            QueryType = new ObservableCollection<EnumResp>
                {
                    new EnumResp { Code = "0", Name = "订单号" },
                    new EnumResp { Code = "1", Name = "取货号" }
                };

            SelectedQueryType = QueryType.FirstOrDefault();


            // If the config response or its data is null, the Global auto-complete and auto-accept
            // values keep whatever they held before.
            if (_takeOrderService != null)
            {
                var configResp = await _takeOrderService.GetTakeWayConfig();

                if (configResp != null && configResp.ActualData != null)
                {
                    bool isAutoComplete = configResp.ActualData.compSwitch == 1;
                    bool isAutoAcceptOrder = configResp.ActualData.receiveType == 1;
                    int orderCompTime = configResp.ActualData.orderCompTime;

                    Global.IsAutoComplete = isAutoComplete;
                    Global.AutoCompleteTime = orderCompTime;
                    Global.IsAutoAcceptOrder = isAutoAcceptOrder;
                }
            }
            TakingOrderMainModel.IsAutoAcceptOrder = Global.IsAutoAcceptOrder;
            // If this request fails, the method returns here and skips the tip, the default tab
            // selection, the AutoFocus toggle and CheckRemind.
            var count = await _takeOrderService.GetAfterSaleCount();
            if (!count.Success)
            {
                return;
            }
            TakingOrderMainModel.AfterOrderCount = count.ActualData.waitTotal;//订单通知刷新待处理数
            IsShowTip = false;
            if (TakingOrderMainModel.AfterOrderCount>0)
            {
                // The key is today's date as yyyyMMdd followed by "ShowTip". The first entry of a
                // day with pending after-sales orders inserts the row and shows the tip; later
                // entries that day find the row and keep the tip hidden.
                string value = DateTime.Now.ToString("yyyyMMdd") + "ShowTip";//Key

                var dicTip = _dictionaryTableDal.GetByWhere($"Key='{value}'");

                if (dicTip == null)
                {
                    _dictionaryTableDal.ExecuteNonQuery($"INSERT INTO dictionary_table (KEY, value) VALUES ('{value}', '1');");
                    IsShowTip = true;
                }
                else
                {
                    IsShowTip = false;
                }
            }
            // With auto-accept on, the index-0 tab is checked; otherwise the index-1 tab is
            // checked. InitData itself never calls QueryData.
            if (TakingOrderMainModel.IsAutoAcceptOrder)
            {
                TakingOrderMainModel.OrderStatus.Where(x => x.Index == 0).FirstOrDefault().IsCheck = true;
            }
            else
            {
                TakingOrderMainModel.OrderStatus.Where(x => x.Index == 1).FirstOrDefault().IsCheck = true;

            }
            AutoFocus = false;
            AutoFocus = true;
            CheckRemind();
        }
        /// <summary>
        /// Decides whether the renewal reminder and its button appear for the OnLineTakeOut
        /// function code. Both flags start false, and any exception is logged with them still
        /// false. Without a matching function code, nothing is shown.
        /// </summary>
        void CheckRemind()
        {
            try
            {
                TakingOrderMainModel.IsShowRemind = false;
                TakingOrderMainModel.IsShowRemindBtn = false;
                if (GlobalData.FunctionCodeInfoList != null && GlobalData.FunctionCodeInfoList.Any())
                {
                    var functionCodeInfo = GlobalData.FunctionCodeInfoList.FirstOrDefault(f => f.functionCode == FunctionCodeType.OnLineTakeOut.ToString());
                    if (null != functionCodeInfo)
                    {
                        TakingOrderMainModel.ExpirationTime = functionCodeInfo.expirationTime;
                        // A NoRemind record for the current posNo hides the reminder with no end.
                        // A record saved under another posNo is deleted, and the checks continue.
                        var noRemind = _dictionaryTableDal.GetByWhere("Key='NoRemind'");
                        if (noRemind != null)
                        {
                            //表示不再提醒
                            var noRemindModel = JsonConvert.DeserializeObject<TakeRemindModel>(noRemind.Value);
                            if (noRemindModel != null)
                            {
                                if (noRemindModel.PosNo == Global.UserInfo.user_info.posNo)
                                {
                                    return;
                                }
                                else
                                {
                                    _dictionaryTableDal.DeleteByWhere("Key='NoRemind'");
                                }
                            }

                        }
                        // A DayNoRemind record under another posNo is deleted. For the same posNo,
                        // the method returns when the stored SetDateTime date is on or before
                        // today.
                        var dayNoRemind = _dictionaryTableDal.GetByWhere("Key='DayNoRemind'");
                        if (dayNoRemind != null)
                        {
                            //表示今日不再提醒
                            var dayNoRemindModel = JsonConvert.DeserializeObject<TakeRemindModel>(dayNoRemind.Value);
                            if (dayNoRemindModel != null)
                            {
                                var setTime = Convert.ToDateTime(dayNoRemindModel.SetDateTime);
                                DateTime now = DateTime.Now;
                                //门店账号不对
                                if (dayNoRemindModel.PosNo != Global.UserInfo.user_info.posNo)
                                {
                                    _dictionaryTableDal.DeleteByWhere("Key='DayNoRemind'");
                                }
                                else
                                {
                                    if (setTime.Date <= now.Date)
                                    {
                                        return;
                                    }
                                }
                            }
                        }
                        // Only DuringActivation shows both the reminder and the renew button, and
                        // TrialPeriodOneDay shows the reminder alone. Any other status leaves both
                        // hidden, though RemainingDays is still updated.
                        var (status, day) = Cashier.Common.Helper.DateTimeUtilsHelper.GetActivationStatusDay(functionCodeInfo.expirationTime);
                        TakingOrderMainModel.RemainingDays = day;
                        if (status == Cashier.Common.Enums.ActivationStatus.DuringActivation)
                        {
                            TakingOrderMainModel.IsShowRemind = true;
                            TakingOrderMainModel.IsShowRemindBtn = true;
                        }
                        else if (status == (Cashier.Common.Enums.ActivationStatus.TrialPeriodOneDay))
                        {
                            TakingOrderMainModel.IsShowRemind = true;

                        }

                    }
                }

            }
            catch (Exception ex)
            {
                this._logger.Error($"接单是否显示提醒失败，错误原因:{ex}");
            }
        }
        /// <summary>
        /// Maps the selected tab to filters. Index 0 becomes statuses [1,2,3,6]; 9999 becomes [3];
        /// 7 becomes [3] with FoodType 4; 3 becomes [3] with FoodType 3; any other Index, such as
        /// 1, 2 or 6, is sent as a single status. FoodTypes is always [1,2,3,4].
        /// </summary>
        public TakeOrderSearchParam BuildQueryParams()
        {
            var param = new TakeOrderSearchParam
            {
                PageNumber = PageIndex,
                FoodTypes = new List<int> { 1, 2, 3, 4},
            };
            if(SelectTakeOrderStatus!=null)
            {
                if(SelectTakeOrderStatus.Index==0)
                {
                    param.OrderStatus = new List<int> { 1, 2, 3, 6 };
                }
                else if(SelectTakeOrderStatus.Index == 9999)
                {
                    param.OrderStatus = new List<int> { 3 };
                }
                else if(SelectTakeOrderStatus.Index == 7)
                {
                    param.OrderStatus = new List<int> { 3 };//待配送状态下的自提
                    param.FoodType = 4;//取货方式
                }
                else if (SelectTakeOrderStatus.Index == 3)
                {
                    param.OrderStatus = new List<int> { SelectTakeOrderStatus.Index };
                    param.FoodType = 3;//配送订单
                }         
                else
                {
                    param.OrderStatus = new List<int> { SelectTakeOrderStatus.Index };
                }
            }
            // A non-empty query number replaces all tab filters with the broad status set, so the
            // search covers every tab.
            if (!string.IsNullOrEmpty(TakingOrderMainModel.QueryNo))
            {
                //查询条件不为空就全部查询
                param = new TakeOrderSearchParam
                {
                    PageNumber = PageIndex,
                    OrderStatus=new List<int> { 1, 2, 3, 6 },
                    FoodTypes = new List<int> { 1, 2, 3, 4 },
                };
            }
            // OrderNo is always assigned, even when the query box is empty.
            param.OrderNo=TakingOrderMainModel.QueryNo;
            return param;
        }
        /// <summary>
        /// Non-append calls restart at page 1 and replace the list. Append calls add to it. Any
        /// exception is logged and leaves the list as it was.
        /// </summary>
        private async Task QueryData(bool isLoadMore = false)
        {
            try
            {
                if (!isLoadMore)
                {
                    PageIndex = 1;
                }
                var queryParams = BuildQueryParams();

                // 获取订单数量
                var response = _takeOrderService.GetTakeOrderCount(queryParams);
                if (response != null)
                {
                    TakingOrderMainModel.OrderCount = response.TotalNum;
                    TakingOrderMainModel.WaitReceiveCount = response.WaitReceiveNum;
                    UpdateOrderStatusCount(0, (response.WaitReceiveNum + response.WaitServedNum + response.WaitPickNum + response.WaitSendNum + response.WaitDeliveryNum));
                    UpdateOrderStatusCount(1, response.WaitReceiveNum);
                    UpdateOrderStatusCount(2, response.WaitServedNum);
                    UpdateOrderStatusCount(3, response.WaitSendNum);
                    UpdateOrderStatusCount(6, response.WaitDeliveryNum);
                    UpdateOrderStatusCount(7, response.WaitPickNum);
                }

                // 获取订单列表
                var (isLastPage, data) = _takeOrderService.GetTakeOrderPageList(queryParams);
                IsLastPage = isLastPage;
                var adaptOrders = data.Adapt<List<TakeOrderItem>>();
                foreach (var item in adaptOrders)
                {
                    if(!string.IsNullOrEmpty(item.OrderTag))
                    {
                        // OrderTag needs at least three comma-separated parts: "1" first means low
                        // income, anything but "0" second means urged, and "1" third means an
                        // invoice is needed. For example, "1,2,0" gives true, true and false.
                        // Shorter tags leave all three flags at their defaults.
                        string[] words = item.OrderTag.Split(',');
                        if(words.Count()>= 3)
                        {
                            item.IsLowIncome = words[0] == "1" ? true : false;
                            item.IsUrgeOrder = words[1] != "0" ? true : false;
                            item.NeedInvoice = words[2] == "1" ? true : false;
                        }
                    }

                    if (!string.IsNullOrEmpty(item.ProductListJson))
                    {
                        // Product lines get a 1-based Sort in list order; an empty product list
                        // leaves SubFoodItems unset.
                        var products = item.ProductListJson.ToObject<List<TakeOrderProduct>>();

                        if (products.Count > 0)
                        {
                            var foodItems = new List<TakeOrderFoodItem>();

                            for (int j = 0; j < products.Count; j++)
                            {
                                var foodItem = new TakeOrderFoodItem();
                                foodItem.Sort = j+1;
                                foodItem.Quantity = products[j].Num;
                                foodItem.Name = products[j].Name;
                                foodItem.RefundStatus=products[j].RefundStatus;
                                foodItem.IsWeigh=products[j].IsWeigh;
                                foodItems.Add(foodItem);
                            }
                            item.SubFoodItems=new List<TakeOrderFoodItem>(foodItems);
                        }
                    }
                    item.Buttons = new ObservableCollection<TakeOrderOperateButton>(_itemGenerator.CreateButtons(item));
                }

                // A fresh query loads the first order's detail without awaiting it. The loading
                // window and detail fields then update while this method returns.
                if (isLoadMore)
                {
                    TakingOrderMainModel.Orders.AddRange(adaptOrders);
                }
                else
                {
                    TakingOrderMainModel.Orders = new ObservableCollection<TakeOrderItem>(adaptOrders);

                    if (TakingOrderMainModel.Orders.Count > 0)
                    {
                        _=QueryOrderDetail(TakingOrderMainModel.Orders.First());
                    }
                        
                }
            }
            catch (Exception ex)
            {
                this._logger.Error(ex, "获取【接单叫号】数据失败");
            }
        }


        /// <summary>
        /// Fills SelectOrder with the server's detail: amounts and their display strings, recipient
        /// and payment fields, product and refund lines, then detail buttons. A loading window is
        /// shown for the whole call.
        /// </summary>
        private async Task QueryOrderDetail(TakeOrderItem orderItem)
        {
            if (orderItem == null)
            {
                return;
            }

            try
            {
                LoadingWindowHelper.ShowLoading();
                SelectOrder = orderItem;
                // The order number is copied into ChannelOrderNo before the detail request.
                SelectOrder.ChannelOrderNo = orderItem.OrderNo;
                var orderDetail = await _takeOrderService.GetOrderDetailAsync(SelectOrder.OrderNo);
                // On failure, a toast is shown and IsNotDetailData set; the finally block still
                // closes the loading window.
                if(!orderDetail.Success)
                {
                    Toast.Show("获取订单详情失败", MessageBoxImage.None);
                    TakingOrderMainModel.IsNotDetailData = true;
                    return;
                }
                TakingOrderMainModel.IsNotDetailData= false;
                if (orderDetail.Success && orderDetail.ActualData != null)
                {
                    var detail = orderDetail.ActualData;//订单详情
                    SelectOrder.PackagePaidAmt = detail.packagePaidAmt;
                    SelectOrder.DeliveryPaidAmt = detail.deliveryPaidAmt;
                    SelectOrder.RefundStatus = detail.refundStatus;

                    // 应收金额
                    SelectOrder.PaidAmt = detail.paidAmt;
                    // 优惠金额
                    SelectOrder.DiscStoreAmt = detail.discAmt;
                    // 退款金额
                    SelectOrder.RefundPaidAmt = detail.refundPaidAmt;

                    SelectOrder.AmtStr = $"¥{detail.paidAmt}";
                    if (detail.discAmt == 0)
                    {
                        SelectOrder.DiscStoreAmtStr = $"¥0";
                    }
                    else
                    {
                        SelectOrder.DiscStoreAmtStr = $"-¥{Math.Abs(detail.discAmt)}";
                    }

                    if (detail.serviceAmt == 0)
                    {
                        SelectOrder.ServiceAmtStr = $"¥0";
                    }
                    else
                    {
                        SelectOrder.ServiceAmtStr = $"¥{Math.Abs(detail.serviceAmt)}";
                    }

                    // When paid plus refunded is positive, the shown paid amount is the
                    // difference; for example, paidAmt 50 and refundPaidAmt 10 give "¥40". A
                    // discAmt of -5 shows as "-¥5".
                    if (detail.paidAmt + detail.refundPaidAmt > 0)
                    {
                        SelectOrder.PaidAmtStr = $"¥{detail.paidAmt-detail.refundPaidAmt}";
                    }
                    else
                    {
                        SelectOrder.PaidAmtStr = $"¥0";
                    }

                    SelectOrder.EstimateAmtStr = $"¥{detail.receiveAmt - detail.refundPaidAmt}";
                    // RefundAmtStr is only written when there is a refund. Otherwise it keeps
                    // whatever value the item already had.
                    if (detail.refundPaidAmt > 0)
                    {
                        SelectOrder.RefundAmtStr = $"-¥{Math.Abs(detail.refundPaidAmt)}";
                    }

                    SelectOrder.RecipientName = detail.recipientName;
                    SelectOrder.RecipientPhone = detail.recipientPhone;
                    SelectOrder.RecipientAddress = detail.recipientAddress;
                    SelectOrder.RecipientPhoneDesensitization = detail.recipientPhoneDesensitization;
                    SelectOrder.DetailMemo = detail.memo;
                    SelectOrder.CashierName = detail.cashierName;
                    SelectOrder.PayTime = detail.orderTime;
                    // Payment text is only set when payFlowNo is present. pmSign "01" maps payType
                    // through EnumUtil, using -1 when payType is null; "11" uses fixed text; any
                    // other value uses payTypeName.
                    if(!string.IsNullOrEmpty(detail.payFlowNo))
                    {
                        if (detail.pmSign == "01")
                        {
                            SelectOrder.PayWayStr = Cashier.Infrastructure.Helper.EnumUtil.GetOnlinePaymentTypeDesc((detail.payType == null ? -1 : int.Parse(detail.payType)).ToString()) + "支付";
                        }
                        else if (detail.pmSign == "11")
                        {
                            SelectOrder.PayWayStr = "线上支付";
                        }
                        else
                        {
                            SelectOrder.PayWayStr = detail.payTypeName;
                        }
                    }
                    if (detail.orderDetailCashiers != null)
                    {
                        var products = new List<DetailFoodItem>();
                        detail.orderDetailCashiers.ForEach(x =>
                        {
                            // A refund line matches when its productId equals the product's id as
                            // a string; only the first match is used. Absolute refunded quantity
                            // and subtotal are subtracted, for example quantity 3 with refund -1
                            // leaves 2. Lines reduced to zero or below are dropped.
                            var refundProduct = detail?.refundDetailCashiers?.Where(y => y.productId == x.productId.ToString()).FirstOrDefault();
                            var detailFoodItem = new DetailFoodItem();
                            detailFoodItem.ProductId = x.productId;
                            detailFoodItem.ProductName = x.productName;
                            detailFoodItem.Quantity = x.quantity;
                            detailFoodItem.ProdUnitAmt = x.prodSubtotalAmt;
                            detailFoodItem.ProdPrice = x.prodPrice;
                            if (refundProduct != null)
                            {
                                detailFoodItem.Quantity = detailFoodItem.Quantity - Math.Abs(refundProduct.quantity);
                                detailFoodItem.ProdUnitAmt = detailFoodItem.ProdUnitAmt - Math.Abs(refundProduct.prodSubtotalAmt);

                            }
                            if (detailFoodItem.Quantity > 0)
                            {
                                products.Add(detailFoodItem);

                            }
                        });
                        // ProductNum is summed before the packaging and delivery fee rows are
                        // added, so fees never count as products.
                        SelectOrder.ProductNum = (int)(products?.Sum(x => x.Quantity));
                        if (detail.packagePaidAmt != 0)
                        {
                            products.Add(new DetailFoodItem() { ProductName = "打包费", Quantity = 1, ProdUnitAmt = detail.packagePaidAmt, ProdPrice = detail.packagePaidAmt });
                        }
                        if (detail.deliveryPaidAmt != 0)
                        {
                            products.Add(new DetailFoodItem() { ProductName = "配送费", Quantity = 1, ProdUnitAmt = detail.deliveryPaidAmt, ProdPrice = detail.deliveryPaidAmt });
                        }
                        SelectOrder.DetailFoodItems = products;


                    }
                    // The refund list keeps the server's signed quantities, while RefundProductNum
                    // sums their absolute values.
                    if (detail.refundDetailCashiers != null && detail.refundDetailCashiers.Count > 0)
                    {
                        var refundproducts = new List<DetailFoodItem>();
                        detail.refundDetailCashiers.ForEach(x =>
                        {
                            refundproducts.Add(new DetailFoodItem() { IsRefundEx = true, ProductName = x.productName, Quantity = x.quantity, ProdUnitAmt = x.prodSubtotalAmt, ProdPrice = x.prodPrice });
                        });

                        SelectOrder.RefundDetailFoodItems = refundproducts;
                        SelectOrder.RefundProductNum = (int)detail.refundDetailCashiers.Sum(x => Math.Abs(x.quantity));
                    }


                   
                    // Buttons are generated last, from the fully populated SelectOrder.
                    var buttons = await _itemGenerator.CreateButtonsWithPrint(SelectOrder);
                    SelectOrder.DetailButtons = new ObservableCollection<TakeOrderOperateButton>(buttons);

                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "获取订单详情出错");
            }
            finally
            {
                LoadingWindowHelper.CloseLoading();
            }
        }
        /// <summary>
        /// The Title parameter is always passed. When an OnLineTakeOut function code exists, the
        /// view navigates the MaskHost region to BuyServiceView with its productSpuCode. Otherwise
        /// it navigates MainSecondRegion to ServiceMarkMainView with the function code name.
        /// </summary>
        public void ToRenew()
        {
            NavigationParameters param = new NavigationParameters();
            param.Add("Title", Strings.SM_ServiceMark);
            if (GlobalData.FunctionCodeInfoList != null && GlobalData.FunctionCodeInfoList.Any())
            {
                var functionCodeInfo = GlobalData.FunctionCodeInfoList.FirstOrDefault(f => f.functionCode == FunctionCodeType.OnLineTakeOut.ToString());
                if (null != functionCodeInfo)
                {
                    param.Add("productSpuCode", functionCodeInfo.productSpuCode);

                    _regionManager.RequestNavigate("MaskHost", "BuyServiceView", param);
                    return;
                }
            }
            param.Add("functionCode", FunctionCodeType.OnLineTakeOut.ToString());
            _regionManager.RequestNavigate("MainSecondRegion", "ServiceMarkMainView", param);
        }
        /// <summary>
        /// Replaces any DayNoRemind row with a JSON record stamped with the current time and posNo.
        /// Single quotes are doubled so the JSON stays inside the SQL literal. The reminder hides
        /// only when the insert reports affected rows; CheckRemind reads the record back.
        /// </summary>
        public void DayNoRemind()
        {
            TakeRemindModel takeRemindModel = new TakeRemindModel();
            takeRemindModel.ExpiringDate = TakingOrderMainModel.ExpirationTime;
            takeRemindModel.IsRemind = $"1";
            takeRemindModel.SetDateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            takeRemindModel.StoreId = Global.UserInfo.user_info?.storeId;
            takeRemindModel.PosNo = Global.UserInfo.user_info?.posNo;
            _dictionaryTableDal.DeleteByWhere("Key='DayNoRemind'");
            if (_dictionaryTableDal.ExecuteNonQuery($"INSERT INTO dictionary_table (KEY, value) VALUES ('{"DayNoRemind"}', '{takeRemindModel.ToJson().Replace("'", "''")}');") > 0)
            {
                TakingOrderMainModel.IsShowRemind = false;
            }

        } 
        /// <summary>
        /// Same steps as DayNoRemind under the NoRemind key. CheckRemind treats this record as
        /// suppression without an end date for the same posNo.
        /// </summary>
        public void NoRemind()
        {
            TakeRemindModel takeRemindModel = new TakeRemindModel();
            takeRemindModel.ExpiringDate = TakingOrderMainModel.ExpirationTime;
            takeRemindModel.IsRemind = $"1";
            takeRemindModel.SetDateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            takeRemindModel.StoreId = Global.UserInfo.user_info?.storeId;
            takeRemindModel.PosNo = Global.UserInfo.user_info?.posNo;
            _dictionaryTableDal.DeleteByWhere("Key='NoRemind'");
            if (_dictionaryTableDal.ExecuteNonQuery($"INSERT INTO dictionary_table (KEY, value) VALUES ('{"NoRemind"}', '{takeRemindModel.ToJson().Replace("'", "''")}');") > 0)
            {
                TakingOrderMainModel.IsShowRemind = false;
            }

        }
        #endregion
        #region INavigationAware接口实现

        /// <summary>
        /// InitData is started without being awaited, so navigation completes while the setup
        /// requests are still running.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitData();
        }

       

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            //do nothing
        }

        #endregion

        /// <summary>
        /// The count goes to the tab whose Index matches. If OrderStatus is still null or has no
        /// such tab, the call does nothing.
        /// </summary>
        private void UpdateOrderStatusCount(int index, int count)
        {
            var orderStatus = TakingOrderMainModel.OrderStatus?.FirstOrDefault(x => x.Index == index);
            if (orderStatus != null)
            {
                orderStatus.Count = count;
            }
        }
    }
}
