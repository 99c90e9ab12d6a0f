/*
 * Backs the cashier's left navigation bar. When the view raises its loaded command, it fills a
 * menu view grouped by GroupName, waits two seconds, then opens the DraveRio bubble and types its
 * prompt one character at a time on a DispatcherTimer. The constructor wires the commands, loads
 * the logo and the culture-specific AI image, and subscribes to SwitchOrderEvent; that handler
 * checks the OrderMainView menu entry and runs its command while unchecking every other entry. The
 * remaining commands collapse the bar through the event aggregator, open a Popup passed in as the
 * parameter, open the AI panel through ShellViewModel, or navigate DraveRioRegion to
 * DraveRioDrainageView with an entry_source parameter.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Main.Business.Menu;
using Cashier.Main.Business.Model;
using Cashier.Main.Business.DraveRio;
using Cashier.Main.Mask;
using Cashier.Model.OEM;
using Cashier.Service.OEM;
using Order.Core.Event;

namespace Cashier.Main.ViewModels.NavigationBar
{
    /// <summary>
    /// Most setters here return early when the value is unchanged, either through an explicit
    /// Equals check before OnPropertyChanged or before SetProperty, so bindings get no redundant
    /// notifications.
    /// </summary>
    public class MainLeftBarViewModel : MiveDorViewModelBase
    {
        #region 属性

        private readonly IEventAggregator _eventAggregator;
        private readonly IOperationCheck _operationCheck;
        private readonly NavManager _navManager;
        private readonly MenuManager _menuManager;
        private readonly IContainerProvider _containerProvider;

        private ICollectionView _menuView;

        /// <summary>
        /// Created in LoadEvent as the default collection view over Menus, with one group
        /// description on MenuModel.GroupName, so the bar can show its menus in sections.
        /// </summary>
        public ICollectionView MenuView
        {
            get => _menuView;
            set
            {
                if (Equals(_menuView, value))
                {
                    return;
                }

                _menuView = value;
                this.OnPropertyChanged(nameof(MenuView));
            }
        }

        private ObservableCollection<MenuModel> _menus;

        /// <summary>
        /// Filled from MenuManager.GetDefaultMenus in LoadEvent. OnSwitchOrderReceived walks this
        /// collection to move the checked state between entries.
        /// </summary>
        public ObservableCollection<MenuModel> Menus
        {
            get => _menus;
            set
            {
                if (Equals(_menus, value))
                {
                    return;
                }

                _menus = value;
                this.OnPropertyChanged(nameof(Menus));
            }
        }
        
        /// <summary>
        /// Exposed through TipTextList. The typewriter animates _fullText, not the entries of this
        /// list.
        /// </summary>
        private ObservableCollection<string> _tipTextList=new ObservableCollection<string>()
        {
            "找客服 搜功能 提疑问",
            "Hi，有什么可以帮你的吗？",
            "点击这里查看更多",
            "新功能已上线，快来体验吧"
        };
        

        /// <summary>
        /// 收起按钮
        /// </summary>
        private ICommand _retractCommand;

        public ICommand RetractCommand
        {
            get => _retractCommand;
            private set
            {
                if (Equals(_retractCommand, value))
                {
                    return;
                }

                _retractCommand = value;
                this.OnPropertyChanged(nameof(RetractCommand));
            }
        }

        private ICommand _loadedCmd;

        public ICommand LoadedCmd
        {
            get => _loadedCmd;
            private set
            {
                if (Equals(_loadedCmd, value))
                {
                    return;
                }

                _loadedCmd = value;
                this.OnPropertyChanged(nameof(LoadedCmd));
            }
        }

        private ICommand _showMoreCmd;

        public ICommand ShowMoreCmd
        {
            get => _showMoreCmd;
            private set
            {
                if (Equals(_showMoreCmd, value))
                {
                    return;
                }

                _showMoreCmd = value;
                this.OnPropertyChanged(nameof(ShowMoreCmd));
            }
        }

        /// <summary>
        /// 弹窗
        /// </summary>
        private ICommand _popPanelCmd;

        public ICommand PopPanelCmd
        {
            get => _popPanelCmd;
            private set
            {
                if (Equals(_popPanelCmd, value))
                {
                    return;
                }

                _popPanelCmd = value;
                this.OnPropertyChanged(nameof(PopPanelCmd));
            }
        }

        /// <summary>
        /// AI助手菜单项
        /// </summary>
        private ICommand _aiAssisCmd;

        public ICommand AiAssisCmd
        {
            get => _aiAssisCmd;
            private set
            {
                if (Equals(_aiAssisCmd, value))
                {
                    return;
                }

                _aiAssisCmd = value;
                this.OnPropertyChanged(nameof(AiAssisCmd));
            }
        }

        /// <summary>
        /// 小兰命令
        /// </summary>
        private ICommand _draveRioCmd;

        public ICommand DraveRioCmd
        {
            get => _draveRioCmd;
            private set
            {
                if (Equals(_draveRioCmd, value))
                {
                    return;
                }

                _draveRioCmd = value;
                this.OnPropertyChanged(nameof(DraveRioCmd));
            }
        }
        
        /// <summary>
        /// 小兰按钮导流小泡泡
        /// </summary>
        private ICommand _itemClickCmd;

        public ICommand ItemClickCmd
        {
            get => _itemClickCmd;
            private set
            {
                if (Equals(_itemClickCmd, value))
                {
                    return;
                }

                _itemClickCmd = value;
                this.OnPropertyChanged(nameof(ItemClickCmd));
            }
        }

        public ObservableCollection<string> TipTextList
        {
            get => _tipTextList;
            set
            {
                if (Equals(_tipTextList, value)) return;
                _tipTextList = value;
                this.OnPropertyChanged(nameof(TipTextList));
            }
        }
        
        /// <summary>
        /// 小兰关闭泡泡按钮
        /// </summary>
        private ICommand _draveRioPopCloseCmd;

        public ICommand DraveRioPopCloseCmd
        {
            get => _draveRioPopCloseCmd;
            private set
            {
                if (Equals(_draveRioPopCloseCmd, value))
                {
                    return;
                }

                _draveRioPopCloseCmd = value;
                this.OnPropertyChanged(nameof(DraveRioPopCloseCmd));
            }
        }

        /// <summary>
        /// OpenDraveRio sets this to true before it navigates. Nothing in this class sets it back
        /// to false.
        /// </summary>
        private bool _draveRioIsChecked;
        public bool DraveRioIsChecked
        {
            get => _draveRioIsChecked;
            set
            {
                if (_draveRioIsChecked == value)
                    return;
                SetProperty(ref _draveRioIsChecked, value);
            }
        }

        /// <summary>
        /// Set to true two seconds after load. DraveRioPopClose sets it to false, and both the
        /// close command and RetractCommandMethod call that method.
        /// </summary>
        private bool _draveRioPopIsOpen;
        public bool DraveRioPopIsOpen
        {
            get => _draveRioPopIsOpen;
            set
            {
                if (_draveRioPopIsOpen == value)
                    return;
                SetProperty(ref _draveRioPopIsOpen, value);
            }
        }

        private string _draveRioText = "";
        /// <summary>
        /// Starts empty until StartTypewriter writes the first character. The ordinal comparison
        /// skips a notification when a tick produces the same text.
        /// </summary>
        public string DraveRioText
        {
            get => _draveRioText;
            set
            {
                if (string.Equals(_draveRioText, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _draveRioText, value, nameof(DraveRioText));
            }
        }

        /// <summary>
        /// 打字机效果的定时器
        /// </summary>
        private DispatcherTimer _typewriterTimer;

        /// <summary>
        /// 打字机效果的当前字符索引
        /// </summary>
        private int _charIndex;

        /// <summary>
        /// 模拟要展示的完整提示文案
        /// </summary>
        private string _fullText = "找客服 搜功能 提疑问";
        /// <summary>
        /// AI客服图片资源
        /// </summary>
        private BitmapImage _aiKefuImage;
        /// <summary>
        /// Set once in the constructor by LoadAIKefuImage, either to the culture's image or to the
        /// default AIkefu.png.
        /// </summary>
        public BitmapImage AIKefuImage
        {
            get => _aiKefuImage;
            set
            {
                if (Equals(_aiKefuImage, value))
                {
                    return;
                }
                SetProperty(ref _aiKefuImage, value);
            }
        }
        
        /// <summary>
        /// 初始化语言图片
        /// </summary>
        private void LoadAIKefuImage()
        {
            // Only the exact names listed in GetAIKefuImageName get their own file. For example,
            // "en-US" does not match "en", so it falls through to AIkefu.png.
            string currentCulture = WPFLocalizeExtension.Engine.LocalizeDictionary.CurrentCulture.Name;
            string imageName = GetAIKefuImageName(currentCulture);
            
            try
            {
                // The image is looked up by culture in this assembly. If loading fails,
                // the catch falls back to AIkefu.png.
                string imageUrl = $"pack://application:,,,/Cashier;component/Images/AI/{imageName}";
                AIKefuImage = new BitmapImage(new Uri(imageUrl));
            }
            catch (Exception ex)
            {
                // 记录错误并使用默认中文图片作为fallback
                Console.WriteLine($"Failed to load AI kefu image for culture {currentCulture}: {ex.Message}");
                // The fallback is built outside any try block, so a failure to load the default
                // image propagates out of the constructor.
                string defaultImageUrl = "pack://application:,,,/Cashier;component/Images/AI/AIkefu.png";
                AIKefuImage = new BitmapImage(new Uri(defaultImageUrl));
            }
        }
        
        /// <summary>
        /// logo图片资源
        /// </summary>
        private BitmapImage _logoUrl;
        public BitmapImage LogoUrl
        {
            get => _logoUrl;
            set
            {
                if (Equals(_logoUrl, value))
                {
                    return;
                }
        
                SetProperty(ref _logoUrl, value);
            }
        }
        /// <summary>
        /// 加载logo图片资源
        /// </summary>
        private void LoadLogoUrlImage()
        {
            try
            {
                // OEM builds take their logo from the locally stored OEM info. Every other channel
                // uses the logo bundled in the Cashier assembly.
                if (GlobalData.Instance.CurAppType == global::Infrastructure.Enums.AppChannelType.Oem)
                {
                    OemService service = new OemService();
                    OemInfo oemInfo = service.GetLocalOemInfo();
                    // The null-conditional chain passes null to CreateUrl when any level of the
                    // OEM info is missing. If the built URL equals
                    // ResourceUtil.DefaultProductImagePack, the method returns and LogoUrl keeps
                    // its current value, which is null on the constructor's call.
                    var logoUrl = ResourceUtil.BuildOssmapImageUrl(UrlHelper.CreateUrl(OemParameters.Instance.ImageOSSPath, oemInfo?.data?.config?.logoUrl), true);
                    if (logoUrl == ResourceUtil.DefaultProductImagePack)
                    {
                        return;
                    }
                    LogoUrl = new BitmapImage(new Uri(logoUrl));
                }
                else
                {
                    // Any exception in either branch, including a malformed URI, is swallowed by
                    // the catch below and leaves LogoUrl unchanged.
                    string logoUrl = $"pack://application:,,,/Cashier;component/Images/Main/logo.png";
                    LogoUrl = new BitmapImage(new Uri(logoUrl));
                }
            
            }
            catch (Exception)
            {
                // ignored
            
            }
        }
        
        /// <summary>
        /// Maps a culture name to an image file. zh-CN, zh-HK and any unlisted name give
        /// AIkefu.png; for example, "ms-MY" gives AIkefu_ms-MY.png.
        /// </summary>
        private string GetAIKefuImageName(string cultureName)
        {
            return cultureName switch
            {
                "zh-CN" => "AIkefu.png",
                "zh-HK" => "AIkefu.png",
                "en" => "AIkefu_en.png",
                "ms-MY" => "AIkefu_ms-MY.png",
                "id" => "AIkefu_id.png",
                _ => "AIkefu.png"
            };
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// Passes null to the base constructor. The commands are created first, then both images
        /// are loaded. Menus are not built here but in LoadEvent, once the view raises LoadedCmd.
        /// </summary>
        public MainLeftBarViewModel(IContainerProvider containerProvider,
            IEventAggregator eaAggregator, IOperationCheck operationCheck,
            MenuManager menuManager,NavManager navManager) : base(null)
        {
            _operationCheck = operationCheck;
            _containerProvider = containerProvider;
            _eventAggregator = eaAggregator;
            _menuManager = menuManager;
            _navManager = navManager;
            RetractCommand = new DelegateCommand(RetractCommandMethod);
            ShowMoreCmd = new DelegateCommand<object>(ShowMoreCmdMethod);
            LoadedCmd = new DelegateCommand(LoadEvent);
            AiAssisCmd = new DelegateCommand(AiAssisMethod);
            DraveRioCmd = new DelegateCommand(DraveRioClick);
            ItemClickCmd = new DelegateCommand(ItemClick);
            DraveRioPopCloseCmd = new DelegateCommand(DraveRioPopClose);
            LoadLogoUrlImage();
            LoadAIKefuImage();
            // From this point each published SwitchOrderEvent runs OnSwitchOrderReceived, which
            // reads Menus.
            _eventAggregator.GetEvent<SwitchOrderEvent>().Subscribe(OnSwitchOrderReceived);
        }
        /// <summary>
        /// 小兰泡泡关闭
        /// </summary>
        private void DraveRioPopClose()
        {
            // Only hides the bubble. The typewriter timer is not stopped here.
            DraveRioPopIsOpen = false;
        }

        private void ItemClick()
        {
            // Closes the drainage view through the DraveRioManager singleton, passing it the
            // container provider.
            DraveRioManager.Instance.CloseDraveRioDrainageView(_containerProvider);
        }

        /// <summary>
        /// 小兰按钮点击
        /// </summary>
        private void DraveRioClick()
        {
            // Unlike OpenDraveRio, this path leaves DraveRioIsChecked as it is.
            NavigationParameters navigationParameters = new NavigationParameters();
            // A click on the button always reports entry source 0. Other entry points go through
            // OpenDraveRio with their own value.
            navigationParameters.Add("entry_source", 0);
            _navManager.RequestNavigate("DraveRioRegion", "DraveRioDrainageView", navigationParameters,
                true);
        }

        /// <summary>
        /// 打开小兰
        /// </summary>
        /// <param name="entry_source">入口来源</param>
        public void OpenDraveRio(int entry_source)
        {
            // The button is checked first, then the view navigates with the caller's value. For
            // example, OpenDraveRio(2) sends entry_source 2 where a button click sends 0.
            DraveRioIsChecked = true;
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("entry_source", entry_source);
            _navManager.RequestNavigate("DraveRioRegion", "DraveRioDrainageView", navigationParameters,
                true);
        }

        /// <summary>
        /// This is async void because it runs as a command handler. The menus are bound before the
        /// delay, so they appear at once and only the bubble waits the two seconds.
        /// </summary>
        private async void LoadEvent()
        {
            Menus = _menuManager.GetDefaultMenus();
            MenuView = CollectionViewSource.GetDefaultView(Menus);
            MenuView.GroupDescriptions.Add(new PropertyGroupDescription(nameof(MenuModel.GroupName)));
            // Resumption is captured on the UI context this command runs on, so opening the bubble
            // and creating the DispatcherTimer both happen on the dispatcher thread.
            await Task.Delay(2000);
            DraveRioPopIsOpen = true;
            StartTypewriter();
        }
        
        /// <summary>
        /// 开始打字机效果展示，可根据需要重复调用
        /// </summary>
        public void StartTypewriter()
        {
            // The index starts at 1 because the first character is shown immediately. For a
            // 10-character text, ticks at indices 1 through 9 grow the text to 10 characters in
            // about 540 ms, and the tick at index 10 stops the timer.
            _charIndex = 1;
            DraveRioText = _fullText[0].ToString();
            // The old timer is stopped before it is replaced, so a repeated call never leaves two
            // timers writing to DraveRioText at once.
            _typewriterTimer?.Stop();
            // Each call builds a new timer and attaches the tick handler only to that timer, so
            // handlers never pile up on one instance. Render priority lets the ticks run ahead of
            // lower-priority dispatcher work.
            _typewriterTimer = new DispatcherTimer(DispatcherPriority.Render)
            {
                Interval = TimeSpan.FromMilliseconds(60)
            };
            _typewriterTimer.Tick += OnTypewriterTick;
            _typewriterTimer.Start();
        }
        
        private void OnTypewriterTick(object sender, EventArgs e)
        {
            if (_charIndex < _fullText.Length)
            {
                // Substring always starts at 0 and has length _charIndex + 1, so the shown text is
                // the full prefix rather than an appended character.
                DraveRioText = _fullText.Substring(0, _charIndex + 1);
                _charIndex++;
            }
            else
            {
                // The timer is stopped but kept in the field. The next StartTypewriter call stops
                // it again and then replaces it.
                _typewriterTimer.Stop();
            }
        }
        
        private void RetractCommandMethod()
        {
            // Publishes HideLeftNav with the value true to the subscribers of
            // HideLeftNavMessageEvent, and then closes the bubble as well.
            _eventAggregator.GetEvent<HideLeftNavMessageEvent>().Publish
                (new MessageBase(MessageOpType.HideLeftNav, true));
            DraveRioPopClose();
            //设置称重布局
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.SystemIdle,
                new Action(() =>
                    {
                        // SystemIdle priority holds back republishing
                        // Pos.Instance.Data.ProductShowInfo until higher-priority dispatcher work,
                        // such as the layout pass caused by hiding the bar, has run.
                        _eventAggregator.GetEvent<ProductShowConfigChangedEvent>().Publish(Pos.Instance.Data.ProductShowInfo);
                    }));
        }

        private void ShowMoreCmdMethod(object obj)
        {
            // Only a Popup parameter has any effect. Any other object, including null, is ignored.
            Popup popup = obj as Popup;
            if (popup != null)
            {
                popup.IsOpen = true;
            }
        }

        /// <summary>
        /// AI助手
        /// </summary>
        private void AiAssisMethod()
        {
            // OfflineFuncCheck runs before ShellViewModel is resolved, and the AI panel opens
            // after it returns.
            _operationCheck.OfflineFuncCheck();
            ShellViewModel shellViewModel = _containerProvider.Resolve<ShellViewModel>();
            // The panel's margin places it 80 px from the left, with its top 447 px above the main
            // window's bottom edge. For example, a window 900 px tall gives a top margin of 453.
            shellViewModel.OpenAI(null,new Thickness(
                80,
                Application.Current.MainWindow.ActualHeight-447,
                0,
                0));
        }

        /// <summary>
        /// 切单事件
        /// </summary>
        /// <param name="payload">切单信息</param>
        private void OnSwitchOrderReceived((int, string, string) payload)
        {
            (int OrderSource, string ReportSourceQueryModel,string OrderNo) = payload;
            
                // Every menu whose ViewName is OrderMainView becomes checked and takes the order
                // source and number from the payload. Every other menu is unchecked.
                foreach (var menu in Menus)
                {
                    if (menu.ViewName == "OrderMainView")
                    {
                        // 设置选中状态
                        menu.OrderSource = OrderSource;
                        menu.OrderNo = OrderNo;
                        menu.IsChecked = true;
                        // A null or empty report query keeps the value the menu already has
                        // instead of clearing it.
                        if (!string.IsNullOrEmpty(ReportSourceQueryModel))
                        {
                            menu.ReportSourceQueryModel = ReportSourceQueryModel;
                        }
                        // Runs the matching menu's own command with the menu as the parameter. A
                        // menu without a command is only marked as checked.
                        menu.Command?.Execute(menu);
                    }
                    else
                    {
                        menu.IsChecked = false;
                    }
                }
        }
        
        #endregion
    }
}
