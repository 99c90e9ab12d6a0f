/*
 * Drives the customer-facing second display. Messages from the event aggregator switch which panel
 * is shown, scale events update the weight and unit, and SetShoppingCartDataView copies the cart
 * totals from ShoppingCartViewModel. It also plays a slide carousel on a background loop, built
 * from adverts in local storage. LoadAdvertisementsAsync reads, uploads or refreshes those
 * adverts, caches their images and starts the loop. After each full pass the loop counts one play
 * per advert, and once a count reaches its target it calls LoadAdvertisementsAsync again. The
 * constructor subscribes to three events, and UnInitEvent undoes them and stops the loop.
 */
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Util;
using Cashier.Infrastructure.Global;
using Cashier.Main.Extens;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.ViewModels.Member;
using Cashier.Main.Views;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Cashier.Model.Pay;
using Cashier.Model.Pay.Item;
using Cashier.Model.ViceScreen;
using Cashier.Model.ViewBindable;
using Cashier.Service.Sys.Setting;
using Infrastructure.Enums;
using OEM.Themes.Resources.Strings;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Shared.Language.Strings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Cashier.Core.Event;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// View model for the second screen, built with a null argument to the base constructor; the
    /// _logger used in DoActivated comes from that base.
    /// </summary>
    public class SecondaryScreenViewModel : MiveDorViewModelBase
    {
        #region 参数
        private readonly MemberViewModel _memberViewModel;
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Created directly rather than resolved from the container; both the carousel loop and
        /// LoadAdvertisementsAsync use it to read local adverts, save play counts and call the
        /// advert upload and fetch methods.
        /// </summary>
        private readonly ViceScreenService _viceScreenService = new ViceScreenService();
        private string _currentImageUrl;
        private string _currentminImageUrl;
        /// <summary>
        /// Resource keys for the fallback banners; ShowDefaultImage maps them to pack URIs whenever
        /// there is no advert to show.
        /// </summary>
        private string DefaultBannder = OEM.Themes.Resources.Strings.Strings.Image_DefaultBannder;
        private string DefaultMinBannder = OEM.Themes.Resources.Strings.Strings.Image_DefaultMinBannder;
        private PosViceScreenAd viceAdvertising;
        /// <summary>
        /// Replaced as a whole by LoadAdvertisementsAsync, and enumerated by the carousel loop
        /// after every full pass to update play counts.
        /// </summary>
        private List<PosViceScreenAd> _viceAdvertisingList = new List<PosViceScreenAd>();
        /// <summary>
        /// Flat slide list built by InitImagePaths; the carousel loop reads Count and indexes it on
        /// every step, so a list assigned during a reload is picked up at the loop's next step.
        /// </summary>
        private List<ImageItem> imageItems = new List<ImageItem>();
        private string _memberBackImageUrl = ResourceUtil.MapResourcePackUri(Shared.Language.Strings.Strings.Image_MemberBack);
        private string _memberJifenImageUrl = ResourceUtil.MapResourcePackUri(Shared.Language.Strings.Strings.Image_MemberJifen);
        private ObservableCollection<ShoppingCartItem> _shoppCartOrders;
        private bool _isCartEmpty = true;
        private string _storeName;
        private decimal _totalQuantity;
        private bool _isShowOriAmount;
        private string _totalOriAmount;
        private decimal _recivableAmount;
        private Visibility _weightVisibility;
        /// <summary>
        /// Starts at zero in the same three-decimal form that OnWeighMessage writes, so the display
        /// width does not jump at the first reading.
        /// </summary>
        private string _rightWeight = "0.000";
        private string _unitName;
        private BitmapImage _imageMemberUrl;
        private SecondaryScreenType _currentSecondaryScreenType;
        private string _couponChannel;
        private ObservableCollection<ImageSource> _couponIconSources;
        private ObservableCollection<PayResultItem> _payItems;
        private decimal _receivableMoney;
        private bool _isShowPayResultItems;
        private ICommand _activatedCommand;
        /// <summary>
        /// At most one hide timer is kept; StartHideTimer stops the previous one before replacing
        /// it.
        /// </summary>
        private DispatcherTimer _hideTimer = null;
        /// <summary>
        /// The three tokens are kept only so UnInitEvent can unsubscribe each handler.
        /// </summary>
        private SubscriptionToken _viceScreenMessageToken;
        private SubscriptionToken _scaleWeightDataToken;
        private SubscriptionToken _scaleUnitToken;
        #endregion

        #region 一般属性


        /// <summary>
        /// 运行上下文，它只能在通知响应中使用
        /// </summary>
        public MemberViewModel MemberContext => _memberViewModel;
        public ShoppingCartViewModel ShoppingCartViewModel
        {
            // Resolved from the container on every read and never cached here;
            // SetShoppingCartDataView reads it several times per call.
            get { return _containerProvider.Resolve<ShoppingCartViewModel>(); }
        }

        public List<PosViceScreenAd> ViceAdvertisingList
        {
            get { return _viceAdvertisingList; }
            set
            {
                // List<T> does not override Equals, so this is a reference check: assigning a
                // freshly loaded list always raises the notification, even with identical
                // contents.
                if (Equals(_viceAdvertisingList, value))
                    return;
                _viceAdvertisingList = value;
                OnPropertyChanged(nameof(ViceAdvertisingList));
            }
        }
        /// <summary>
        /// 会员信息卡片背景
        /// </summary>
        public string MemberBackImageUrl
        {
            get => _memberBackImageUrl;
            set
            {
                if (_memberBackImageUrl == value)
                {
                    return;
                }

                SetProperty(ref _memberBackImageUrl, value);
            }
        }
        /// <summary>
        /// 会员信息卡片积分副标
        /// </summary>
        public string MemberJifenImageUrl
        {
            get => _memberJifenImageUrl;
            set
            {
                if (_memberJifenImageUrl == value)
                {
                    return;
                }

                SetProperty(ref _memberJifenImageUrl, value);
            }
        }
        /// <summary>
        /// 当前显示的广告url
        /// </summary>
        public string CurrentImageUrl
        {
            get => _currentImageUrl;
            set
            {
                if (_currentImageUrl == value)
                {
                    return;
                }

                SetProperty(ref _currentImageUrl, value);
            }
        }
        /// <summary>
        /// 当前显示的广告最小
        /// </summary>
        public string CurrentMinImageUrl
        {
            get => _currentminImageUrl;
            set
            {
                if (_currentminImageUrl == value)
                {
                    return;
                }

                SetProperty(ref _currentminImageUrl, value);
            }
        }
        /// <summary>
        /// 当前显示的广告
        /// </summary>
        public PosViceScreenAd ViceAdvertising
        {
            get { return viceAdvertising; }
            set
            {
                if (Equals(viceAdvertising, value))
                    return;
                viceAdvertising = value;
                OnPropertyChanged(nameof(ViceAdvertising));
            }
        }

        public ObservableCollection<ShoppingCartItem> ShoppCartOrders
        {
            get
            {
                return _shoppCartOrders;
            }
            set
            {
                if (Equals(_shoppCartOrders, value))
                    return;
                _shoppCartOrders = value;
                OnPropertyChanged(nameof(ShoppCartOrders));
            }
        }

        public bool IsCartEmpty
        {
            get => _isCartEmpty;
            set
            {
                if (_isCartEmpty == value) return;
                _isCartEmpty = value;
                OnPropertyChanged(nameof(IsCartEmpty));
            }
        }

        public string StoreName
        {
            get => _storeName;
            set
            {
                if (string.Equals(_storeName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _storeName = value;
                OnPropertyChanged(nameof(StoreName));
            }
        }

        public decimal TotalQuantity
        {
            get => _totalQuantity;
            set
            {
                if (decimal.Equals(_totalQuantity, value))
                {
                    return;
                }

                _totalQuantity = value;
                OnPropertyChanged(nameof(TotalQuantity));
            }
        }

        public bool IsShowOriAmount
        {
            get => _isShowOriAmount;
            set
            {
                if (_isShowOriAmount == value) return;
                _isShowOriAmount = value;
                OnPropertyChanged(nameof(IsShowOriAmount));
            }
        }

        public string TotalOriAmount
        {
            get => _totalOriAmount;
            set
            {
                if (string.Equals(_totalOriAmount, value, StringComparison.Ordinal))
                {
                    return;
                }

                _totalOriAmount = value;
                OnPropertyChanged(nameof(TotalOriAmount));
            }
        }

        public decimal RecivableAmount
        {
            get => _recivableAmount;
            set
            {
                if (decimal.Equals(_recivableAmount, value))
                {
                    return;
                }

                _recivableAmount = value;
                OnPropertyChanged(nameof(RecivableAmount));
            }
        }

        public Visibility WeightVisibility
        {
            get => _weightVisibility;
            set
            {
                if (_weightVisibility == value) return;
                _weightVisibility = value;
                OnPropertyChanged(nameof(WeightVisibility));
            }
        }

        public string RightWeight
        {
            get => _rightWeight;
            set
            {
                if (string.Equals(_rightWeight, value, StringComparison.Ordinal))
                {
                    return;
                }

                _rightWeight = value;
                OnPropertyChanged(nameof(RightWeight));
            }
        }

        public string UnitName
        {
            get => _unitName;
            set
            {
                if (string.Equals(_unitName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _unitName = value;
                OnPropertyChanged(nameof(UnitName));
            }
        }

        /// <summary>
        /// Only changed by messages whose flag is true; a false flag leaves the previous image in
        /// place.
        /// </summary>
        public BitmapImage ImageMemberUrl
        {
            get => _imageMemberUrl;
            set
            {
                if (Equals(_imageMemberUrl, value))
                    return;
                _imageMemberUrl = value;
                OnPropertyChanged(nameof(ImageMemberUrl));
            }
        }

        /// <summary>
        /// Selects the panel the view shows; every handled message sets it, with Ad as the fallback
        /// whenever a message's flag is false.
        /// </summary>
        public SecondaryScreenType CurrentSecondaryScreenType
        {
            get => _currentSecondaryScreenType;
            set
            {
                if (_currentSecondaryScreenType == value) return;
                SetProperty(ref _currentSecondaryScreenType, value);
            }
        }

        public string CouponChannel
        {
            get => _couponChannel;
            set
            {
                if (string.Equals(_couponChannel, value, StringComparison.Ordinal))
                {
                    return;
                }

                _couponChannel = value;
                OnPropertyChanged(nameof(CouponChannel));
            }
        }

        public ObservableCollection<ImageSource> CouponIconSources
        {
            get
            {
                return _couponIconSources;
            }
            set
            {
                if (Equals(_couponIconSources, value))
                    return;
                _couponIconSources = value;
                OnPropertyChanged(nameof(CouponIconSources));
            }
        }

        public ObservableCollection<PayResultItem> PayItems
        {
            get { return _payItems; }
            set
            {
                if (Equals(_payItems, value))
                    return;
                _payItems = value;
                OnPropertyChanged(nameof(PayItems));
            }
        }

        public decimal ReceivableMoney
        {
            get => _receivableMoney;
            set
            {
                if (decimal.Equals(_receivableMoney, value))
                {
                    return;
                }

                _receivableMoney = value;
                OnPropertyChanged(nameof(ReceivableMoney));
            }
        }

        public bool IsShowPayResultItems
        {
            get => _isShowPayResultItems;
            set
            {
                if (_isShowPayResultItems == value) return;
                _isShowPayResultItems = value;
                OnPropertyChanged(nameof(IsShowPayResultItems));
            }
        }

        public ICommand ActivatedCommand
        {
            get { return _activatedCommand; }
            set
            {
                if (Equals(_activatedCommand, value))
                    return;
                _activatedCommand = value;
                OnPropertyChanged(nameof(ActivatedCommand));
            }
        }
        #endregion

        #region 构造方法
        public SecondaryScreenViewModel(MemberViewModel memberViewModel, IContainerProvider containerProvider, IEventAggregator eventAggregator) : base(null)
        {
            _memberViewModel = memberViewModel;
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            // The null-conditional chain leaves the store name null when no user info is loaded
            // yet.
            StoreName = Global.UserInfo?.user_info?.storeName;
            UnitName = GlobalObject.SaleConfig.WeighUnitTypeNew;
            // With Prism's default Subscribe overload the handlers run on the publisher's thread,
            // so a DispatcherTimer started from them belongs to that thread's dispatcher.
            _viceScreenMessageToken = _eventAggregator.GetEvent<ViceScreenMessageEvent>().Subscribe(OnSecondaryScreenMessage);
            _scaleWeightDataToken = _eventAggregator.GetEvent<ScaleWeightDataEvent>().Subscribe(OnWeighMessage);
            _scaleUnitToken = _eventAggregator.GetEvent<ScaleUnitEvent>().Subscribe(OnScaleChangeEvent);
            // Zeroed after subscribing so the totals start at zero and "0" before the first
            // SetShoppingCartDataView call.
            RecivableAmount = decimal.Zero;
            TotalOriAmount = "0";
            TotalQuantity = decimal.Zero;
            InitCommand();
        }
        #endregion

        private void InitCommand()
        {
            ActivatedCommand = new DelegateCommand(DoActivated);
        }

        private void DoActivated()
        {
            // The main window is resolved and raised on the UI thread, because the command may run
            // while a different window is active.
            UIThreadHelper.Invoke(() =>
            {
                var window = _containerProvider.Resolve<MainView>();
                _logger.Info("副屏Activated事件置顶主窗体");
                window.BringMainWindowToForeground();
            });
        }

        /// <summary>
        /// Unsubscribes the three handlers, stops any pending hide timer and cancels the carousel.
        /// A later LoadAdvertisementsAsync call can still start a new carousel, because it calls
        /// StartCarouselTask itself.
        /// </summary>
        public void UnInitEvent()
        {
            if (_viceScreenMessageToken != null)
                _eventAggregator.GetEvent<ViceScreenMessageEvent>().Unsubscribe(_viceScreenMessageToken);
            if (_scaleWeightDataToken != null)
                _eventAggregator.GetEvent<ScaleWeightDataEvent>().Unsubscribe(_scaleWeightDataToken);
            if (_scaleUnitToken != null)
                _eventAggregator.GetEvent<ScaleUnitEvent>().Unsubscribe(_scaleUnitToken);
            _hideTimer?.Stop();
            StopCarouselTask();
        }

        private void StartHideTimer()
        {
            _hideTimer?.Stop();
            // A new timer with a 3-second interval is made on each call; the tick stops it first,
            // so it fires once.
            _hideTimer = new DispatcherTimer() { Interval = TimeSpan.FromSeconds(3) };
            _hideTimer.Tick += (sender, e) =>
            {
                _hideTimer.Stop();
                // The tick returns to Ad whatever panel is current then; a message at t=0 shows
                // its panel until t=3 s, unless another StartHideTimer call restarts the wait.
                CurrentSecondaryScreenType = SecondaryScreenType.Ad;
                // 隐藏界面或切换状态
            };
            _hideTimer.Start(); // 启动计时器
        }

        /// <summary>
        /// 所有需要应用显示器进行操作的，通过此消息传递事件
        /// </summary>
        /// <param name="message">MessageBase</param>
        private void OnSecondaryScreenMessage(MessageBase message)
        {
            // Every case expects Params[0] to be a flag; a wrong parameter count returns without
            // changing the screen.
            if (message == null) return;
            switch (message.OpType)
            {
                case MessageOpType.ShowWelcomeMember:
                {
                    // The property pattern is also false when Params is null, so a missing array
                    // is treated like a wrong count.
                    if (!(message.Params is { Length: 2 })) return;
                    // The flag is matched by lower-casing its text and comparing it with "true",
                    // so a bool true or the strings "True" and "TRUE" all count; anything else,
                    // such as "1", selects Ad.
                    var isShowWelcomeMember = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    if (isShowWelcomeMember)
                        ImageMemberUrl = message.Params[1] as BitmapImage;
                    CurrentSecondaryScreenType = isShowWelcomeMember ? SecondaryScreenType.WelcomeMember : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.ShowInputMemberPhone:
                {
                    if (!(message.Params is { Length: 2 })) return;
                    var isShowInputMemberCard = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    if (isShowInputMemberCard)
                        ImageMemberUrl = message.Params[1] as BitmapImage;
                    CurrentSecondaryScreenType = isShowInputMemberCard ? SecondaryScreenType.InputMemberPhone : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.ShowMemberResult:
                {
                    if (!(message.Params is { Length: 1 })) return;
                    var isShowMemberInfo = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    CurrentSecondaryScreenType = isShowMemberInfo ? SecondaryScreenType.MemberInfo : SecondaryScreenType.Ad;
                    if (isShowMemberInfo)
                    {
                        // The member info panel is shown for 3 seconds, then the hide timer
                        // returns the screen to Ad.
                        StartHideTimer();
                    }

                    break;
                }
                // Both operations share one panel, ScanCode, and take the same flag-plus-image
                // parameters.
                case MessageOpType.ScanCode:
                case MessageOpType.ShowSelectMember:
                {
                    if (!(message.Params is { Length: 2 })) return;
                    var isShowScanCode = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    if (isShowScanCode)
                        ImageMemberUrl = message.Params[1] as BitmapImage;
                    CurrentSecondaryScreenType = isShowScanCode ? SecondaryScreenType.ScanCode : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.ShowPayFinish:
                {
                    if (!(message.Params is { Length: 1 })) return;
                    var isShowPayFinish = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    CurrentSecondaryScreenType = isShowPayFinish ? SecondaryScreenType.PayFinish : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.ShowScaleSetMenu:
                {
                    if (!(message.Params is { Length: 1 })) return;
                    var isShowScaleSetMenu = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    CurrentSecondaryScreenType = isShowScaleSetMenu ? SecondaryScreenType.WeightSetMenu : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.ShowPayChoose:
                {
                    if (!(message.Params is { Length: 1 })) return;
                    var isShowPayChoose = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    CurrentSecondaryScreenType = isShowPayChoose ? SecondaryScreenType.PayChoose : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.ShowScaleNotReady:
                {
                    if (!(message.Params is { Length: 1 })) return;
                    var isShowScaleNotReady = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    CurrentSecondaryScreenType = isShowScaleNotReady ? SecondaryScreenType.WeightNotReady : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.ShowCoupon:
                {
                    if (!(message.Params is { Length: 1 })) return;
                    var isShowScaleNotReady = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    // Company names are joined with this separator; companies A and B give the
                    // channel text "A、B".
                    var photoLogoListSplitChar = "、";
                    if (isShowScaleNotReady)
                    {
                        // A new collection is assigned instead of clearing the old one, and logos
                        // are added in the same order as the joined names.
                        CouponIconSources = new ObservableCollection<ImageSource>();
                        if (LocalCouponInfo.CouponCompanyInfos is
                            { Count: > 0 })
                        {
                            var photoLogoNameList = LocalCouponInfo.CouponCompanyInfos.Select(item => item.CompanyName).ToList();
                            CouponChannel = string.Join(photoLogoListSplitChar, photoLogoNameList);
                            foreach (var item in LocalCouponInfo.CouponCompanyInfos)
                            {
                                CouponIconSources.Add(item.Logo);
                            }
                        }
                        else
                        {
                            // With no companies the channel text is empty and the icon collection
                            // stays empty. When the flag is false, neither value is touched.
                            CouponChannel = "";
                        }
                    }
                    CurrentSecondaryScreenType = isShowScaleNotReady ? SecondaryScreenType.Coupon : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.PayResult:
                {
                    // PayResult carries three parameters: the flag, the item collection and the
                    // receivable amount.
                    if (!(message.Params is { Length: 3 }))
                    {
                        return;
                    }

                    var isShowPayResult = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    if (isShowPayResult)
                    {
                        PayItems = message.Params[1] as ObservableCollection<PayResultItem>;
                        foreach (var item in PayItems)
                        {
                            // Items are changed in place, so the publisher's PayResultItem objects
                            // lose their trailing colons too; TrimEnd removes every trailing ':',
                            // for example "Cash::" becomes "Cash".
                            item.Title = item.Title.TrimEnd(':');
                        }
                        // The third parameter goes through the ToDecimal helper with zero and
                        // NumberStyles.Currency as its arguments.
                        ReceivableMoney = message.Params[2].ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency);
                    }
                    CurrentSecondaryScreenType = isShowPayResult ? SecondaryScreenType.PayResult : SecondaryScreenType.Ad;
                    break;
                }
                // Same parameters and handling as PayResult, with a different panel and no hide
                // timer, so it stays up until another message arrives.
                case MessageOpType.ShowOtherWayPayResult:
                {
                    if (!(message.Params is { Length: 3 }))
                    {
                        return;
                    }

                    var isShowPayResult = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    if (isShowPayResult)
                    {
                        PayItems = message.Params[1] as ObservableCollection<PayResultItem>;
                        foreach (var item in PayItems)
                        {
                            item.Title = item.Title.TrimEnd(':');
                        }
                        ReceivableMoney = message.Params[2].ToDecimal(decimal.Zero, System.Globalization.NumberStyles.Currency);
                    }
                    CurrentSecondaryScreenType = isShowPayResult ? SecondaryScreenType.OtherWayPayResult : SecondaryScreenType.Ad;
                    break;
                }
                case MessageOpType.ShowOnlinePayResult:
                    {
                        if (!(message.Params is { Length: 2 }))
                        {
                            return;
                        }

                        var isShowPayResult = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                        if (isShowPayResult)
                        {
                            // Online results come as a single PayResultObject in the second
                            // parameter instead of a separate collection and amount.
                            var payResultObject = message.Params[1] as PayResultObject;
                            PayItems = payResultObject.PayResultItems;
                            foreach (var item in PayItems)
                            {
                                item.Title = item.Title.TrimEnd(':');
                            }
                            // The item breakdown is shown only for split payments; items of 30.00
                            // and 20.50 show both lines and a ReceivableMoney of 50.50, while a
                            // single item hides the list.
                            IsShowPayResultItems = PayItems.Count > 1;
                            ReceivableMoney = PayItems.Sum(x => x.Amount);
                        }
                        CurrentSecondaryScreenType = isShowPayResult ? SecondaryScreenType.OnlinePayResult : SecondaryScreenType.Ad;
                        if (isShowPayResult)
                        {
                            // Started after the panel is set, so the online result stays up for 3
                            // seconds.
                            StartHideTimer();
                        }

                        break;
                    }
                case MessageOpType.ShowNoSaleOrder:
                {
                    if (!(message.Params is { Length: 1 })) return;
                    var IsShowNoSaleOrder = message.Params[0].ToString().ToLower() == bool.TrueString.ToLower();
                    CurrentSecondaryScreenType = IsShowNoSaleOrder ? SecondaryScreenType.IsNoSaleOrder : SecondaryScreenType.Ad;
                    if (IsShowNoSaleOrder)
                    {
                        // The no-sale panel also returns to Ad after 3 seconds.
                        StartHideTimer();
                    }

                    break;
                }
                    

            }
        }

        private void OnScaleChangeEvent(string UnitName)
        {
            // The global sale config is updated first, so other readers of WeighUnitTypeNew see
            // the new unit. The parameter hides the property, which is why the property is reached
            // through this.
            GlobalObject.SaleConfig.WeighUnitTypeNew = UnitName;
            this.UnitName = UnitName;
        }

        private void OnWeighMessage(Cashier.Core.Event.ScaleWeight scaleWeight)
        {
            // Always three decimals, for example 1.5 becomes "1.500"; the decimal separator
            // follows the current culture.
            RightWeight = scaleWeight.NetWeight.ToString("0.000");
        }

        private bool _isStop;
        /// <summary>
        /// Pauses the carousel without ending its loop. StopCarouselTask and an empty advert load
        /// set it; ReSetTask and a successful load clear it.
        /// </summary>
        public bool IsStop
        {
            get => _isStop;
            private set
            {
                if (_isStop == value) return;
                _isStop = value;
                OnPropertyChanged(nameof(IsStop));
            }
        }
        /// <summary>
        /// Replaced on each StartCarouselTask call; StopCarouselTask sets it to null and disposes
        /// the old source once its loop has ended.
        /// </summary>
        public CancellationTokenSource cancelToken;
        Task tasks;
        /// <summary>
        /// Volatile because the carousel loop reads it on a thread-pool thread while
        /// LoadAdvertisementsAsync writes it. While true, reaching a play target does not start
        /// another reload.
        /// </summary>
        private volatile bool IsUploaded;


        public void StartCarouselTask()
        {
            // A new loop starts only when none is running; StopCarouselTask clears the field, so a
            // start right after a stop is not blocked by the loop that is still winding down.
            if (tasks != null && !tasks.IsCompleted)
                return;

            cancelToken = new CancellationTokenSource();
            var token = cancelToken.Token;
            tasks = Task.Run(async () =>
            {
                while (!token.IsCancellationRequested)
                {
                    // With no slides the loop rechecks every 5 seconds; a cancel ends the wait
                    // early, and the while condition then exits.
                    if (imageItems.Count == 0)
                    {
                        try { await Task.Delay(5000, token); }
                        catch (TaskCanceledException) { }
                        continue;
                    }
                    bool stopped = false;
                    for (int i = 0; i < imageItems.Count; i++)
                    {
                        if (token.IsCancellationRequested) break;
                        // While stopped, the loop idles in 5-second waits and restarts the pass
                        // from the first slide. No play is counted for the slides it skips, and
                        // the pass skips the counting step below.
                        if (IsStop)
                        {
                            try { await Task.Delay(5000, token); }
                            catch (TaskCanceledException) { }
                            stopped = true;
                            break;
                        }
                        // Each slide URL is resolved through MediaCache before display.
                        var url = MediaCache.GetCacheUrl(imageItems[i].Url);
                        // 切图在 UI 线程
                        Application.Current.Dispatcher.BeginInvoke(() => { CurrentImageUrl = url; });
                        // RemainTime is parsed as milliseconds with double.Parse under the current
                        // culture; a remainTime of 8000 keeps each of that advert's slides up for
                        // 8 seconds.
                        try { await Task.Delay(TimeSpan.FromMilliseconds(double.Parse(imageItems[i].RemainTime)), token); }
                        catch (TaskCanceledException) { break; }
                    }
                    if (stopped)
                        continue;
                    // Each completed pass adds one play to every advert with OperateType 0,
                    // however many slides it has, and saves it. With preQuantity 10, the tenth
                    // pass sets loadAd unless counts were already uploaded.
                    bool loadAd = false;
                    foreach (var item in ViceAdvertisingList)
                    {
                        if (item.OperateType == 0)
                        {
                            item.playQuantity += 1;
                            _viceScreenService.SaveAdvertisingData(item);
                            if (item.playQuantity >= item.preQuantity && !IsUploaded)
                            {
                                loadAd = true;
                            }
                        }
                    }
                    if (loadAd)
                    {
                        // The forced reload waits for any running load. Its StartCarouselTask call
                        // sees this loop still running and returns at once, so this same loop
                        // carries on with the refreshed slides.
                        await LoadAdvertisementsAsync(true);
                    }
                }
            }, token);

            tasks.ContinueWith(t =>
            {
            });
            
        }

        /// <summary>
        /// 停掉广告任务
        /// </summary>
        public void StopCarouselTask()
        {
            // The pause is set first, then the fields are swapped to locals and cleared, so a new
            // StartCarouselTask can create its own source while the old loop finishes.
            IsStop = true;
            var cts = cancelToken;
            var task = tasks;
            cancelToken = null;
            tasks = null;

            cts?.Cancel();

            if (task != null)
            {
                // The source is disposed only after the old loop has ended, because that loop
                // still waits on its token.
                _ = task.ContinueWith(t =>
                {
                    // Reading Exception marks a fault as observed, so it is not raised later as an
                    // unobserved task exception.
                    if (t.IsFaulted)
                    {
                        var ex = t.Exception;
                    }
                    // CancellationToken.None makes sure this continuation always runs, so the
                    // source is always disposed.
                    cts?.Dispose();
                }, CancellationToken.None,
                TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
                return;
            }
            // With no loop started there is nothing still using the source, so it is disposed
            // right away.
            cts?.Dispose();
        }

        /// <summary>
        /// 排队结束后重置部分状态，准备开始新一轮排队
        /// </summary>
        public void ReSetTask()
        {
            // Only lifts the pause. A loop that is still running goes back to the first slide
            // within 5 seconds, but after StopCarouselTask the loop has ended and needs
            // StartCarouselTask or a load.
            IsStop = false;
        }
        /// <summary>
        /// Lets at most one advert load run at a time.
        /// </summary>
        private readonly SemaphoreSlim _adLoadLock = new SemaphoreSlim(1, 1);
        /// <summary>
        /// 从本地获取要播放的广告
        /// </summary>
        public async Task LoadAdvertisementsAsync(bool force = false)
        {
            // A forced load waits its turn. A normal load tries with zero timeout and returns at
            // once if another load holds the lock, so duplicate calls are dropped.
            if (force)
                await _adLoadLock.WaitAsync();
            else if (!await _adLoadLock.WaitAsync(0))
                return;
            try
            {
                // When no adverts are in memory yet, the default banner is shown for at least 3
                // seconds before the local store is read.
                if (ViceAdvertisingList.IsNullOrEmpty())
                {
                    ShowDefaultImage();
                    await Task.Delay(3000);
                }
                ViceAdvertisingList = _viceScreenService.GetViceAdvertisingLocal();
                var newList = ViceAdvertisingList.Where(item => item.OperateType == 0).ToList();
                // Rows with OperateType 0 carry play counts. With none, fresh adverts are
                // requested; otherwise the counts are uploaded, except on the MiveDorDaQiang
                // channel, where they are neither uploaded nor refreshed.
                if (!newList.Any())
                    await _viceScreenService.GetAdvertisementsAsync();
                else if (GlobalData.Instance.CurAppType != AppChannelType.MiveDorDaQiang)
                {
                    await _viceScreenService.UploadAdvertisementsAsync(newList);
                    IsUploaded = true;
                }
                
                // The list is read from local storage a second time, after the service calls, and
                // the slide list is rebuilt from that second read.
                ViceAdvertisingList = _viceScreenService.GetViceAdvertisingLocal();
                imageItems = InitImagePaths();
                // Waits up to 30 seconds for the images to be cached. The returned paths are not
                // used, because the carousel resolves each URL again through MediaCache.
                await DownloadImagesWithTimeoutAsync();
                if (ViceAdvertisingList.Any())
                {
                    _currentAdIndex = 0;
                    // The field is set directly, so no ViceAdvertising change notification is
                    // raised; _currentAdIndex is only ever set to 0.
                    viceAdvertising = ViceAdvertisingList[_currentAdIndex];
                    IsStop = false;
                    // Clearing IsUploaded lets the next play target trigger a reload again.
                    IsUploaded = false;
                    StartCarouselTask();
                }
                else
                {
                    // With no adverts the pause is set and the default banner shown. Because
                    // imageItems is then empty, any running loop waits in its 5-second empty
                    // branch.
                    IsStop = true;
                    ShowDefaultImage();
                }
            }
            finally
            {
                _adLoadLock.Release();
            }
        }

        /// <summary>
        /// 初始化图片路径
        /// </summary>
        private List<ImageItem> InitImagePaths()
        {
            // Each advert's images field is split on commas into one slide per URL, each taking
            // that advert's remainTime: "a.jpg,b.jpg" with remainTime 5000 gives two slides of
            // "5000".
            List<ImageItem> newList = new List<ImageItem>();
            if (!ViceAdvertisingList.Any())
                return newList;
            foreach (var item in ViceAdvertisingList)
            {
                // Adverts without images add no slides but still take part in play counting.
                if (item.images.IsNullOrEmpty())
                    continue;
                string[] slides = item.images.Split(',');
                for (int i = 0; i < slides.Length; i++)
                {
                    newList.Add(new ImageItem()
                    {
                        Url = slides[i],
                        RemainTime = item.remainTime.ToString()
                    });
                }
            }
            return newList;
        }
        /// <summary>
        /// 显示默认广告图
        /// </summary>
        public void ShowDefaultImage()
        {
            CurrentImageUrl = GetDefaultImage();
            CurrentMinImageUrl = ResourceUtil.MapResourcePackUri(DefaultMinBannder);
        }

        /// <summary>
        /// 获取默认广告图
        /// </summary>
        private string GetDefaultImage()
        {
            return ResourceUtil.MapResourcePackUri(DefaultBannder);
        }
        /// <summary>
        /// 下载图片
        /// </summary>
        public async Task<List<string>> DownloadImagesWithTimeoutAsync()
        {
            // One 30-second limit covers the whole batch, not each image.
            int timeoutMilliseconds = 30000; // 设定超时时间为30秒
            // Built from ViceAdvertisingList again, so it holds the same URLs as imageItems after
            // a load.
            var imageUrls = InitImagePaths();
            if (imageUrls.Count == 0)
                return new List<string>();
            const int maxConcurrency = 4;
            // At most four GetCacheWaiting calls run at once, each on a thread-pool thread so the
            // blocking wait does not hold the caller.
            var gate = new SemaphoreSlim(maxConcurrency, maxConcurrency);
            // ToArray starts every download at once; the gate then queues all but four.
            var downloadTasks = imageUrls.Select(async url =>
            {
                await gate.WaitAsync();
                try
                {
                    return await Task.Run(() => MediaCache.GetCacheWaiting(url.Url));
                }
                finally { gate.Release(); }
            }).ToArray();

            // The timeout starts after all downloads have been started.
            var timeoutTask = Task.Delay(timeoutMilliseconds);

            // 等待任务完成或者等待超时
            var completed = await Task.WhenAny(Task.WhenAll(downloadTasks), timeoutTask);

            // 检查是否因为超时而返回
            if (completed == timeoutTask)
            {
                // 之后查询各个下载任务的状态，收集已完成任务的结果
                return downloadTasks.Where(t => t.Status == TaskStatus.RanToCompletion).Select(t => t.Result).ToList();
            }
            // Every download has finished by now, so this just gathers the results; if any
            // download threw, awaiting WhenAll rethrows that exception to the caller.
            return (await Task.WhenAll(downloadTasks)).ToList();
        }

        private int _currentAdIndex;
        /// <summary>
        /// Copies the current cart state into the display properties; call it whenever the cart
        /// changes.
        /// </summary>
        public void SetShoppingCartDataView()
        {
            // A missing view, or a source that is not an ICollection, counts as an empty cart.
            if (ShoppingCartViewModel.ShoppingCartDataView?.SourceCollection is ICollection cartItems)
            {
                IsCartEmpty = cartItems.Count == 0;
            }
            else
            {
                IsCartEmpty = true;
            }
            StoreName = Global.UserInfo?.user_info?.storeName;
            RecivableAmount = ShoppingCartViewModel.ShopCartOrder.CurOrderFinalAmount;
            TotalQuantity = ShoppingCartViewModel.ShopCartOrder.CurOrderQuatity;
            // The discount line shows only for a positive DisAmt. TotalOriAmount holds DisAmt in
            // F2 form, for example 12.5 becomes "12.50".
            IsShowOriAmount = ShoppingCartViewModel.ShopCartOrder.DisAmt > decimal.Zero;
            TotalOriAmount = ShoppingCartViewModel.ShopCartOrder.DisAmt.ToString("F2");
        }
    }
}
