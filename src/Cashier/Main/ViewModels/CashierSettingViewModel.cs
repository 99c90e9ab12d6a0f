/*
 * Backs the cashier settings page. Each time the page is navigated to, it loads the sale
 * configuration, product display settings, payment method names and camera availability into
 * bindable properties. The save command writes those properties back into PayParameter and
 * ProductShow, persists both, applies side effects such as boot autostart, touch keyboard and
 * scale unit, and publishes change events. ShowType maps the chosen business type onto
 * PayParameter's BusinessVersion and ShowAiSetting, and HandoverFailure uses it to fall back to
 * type 1 when AI setup fails. The AI command runs one of two activation flows, serialized by
 * _activationLock, which start the AI service, check or fetch a licence, fall back to manual code
 * entry, and verify the result.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Cashier.Catering.Business;
using Cashier.Common;
using Cashier.Common.Base;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using LoadingWindow = Cashier.Common.Toast.LoadingWindow;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.KeyBoard;
using Cashier.Infrastructure.Invocation;
using Cashier.Infrastructure.Model;
using Cashier.Interfaces;
using Cashier.Interfaces.AIR;
using Cashier.Main.Business.Offline;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.Goods;
using Cashier.Main.Views;
using Cashier.Main.Views.AIRecognition;
using Cashier.Model.SettingAi;
using Cashier.Service;
using Cashier.Service.AI;
using Cashier.Service.AIR;
using Cashier.Service.Sys;
using Cashier.Service.Sys.Setting;
using Cashier.UI.Controls;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using HardwareDevice;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale;
using Infrastructure.Enums;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using Scales.Share.Interface;
using Shared.Language.Helper;
using Shared.Language.Strings;
using Shared.Util.Helper;
using TKeyboard.Share;
using Toast = Cashier.UIPro.Prompt.Toast;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

#endregion

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// Prism calls OnNavigatedTo and OnNavigatedFrom on this class; all loading, event subscription
    /// and command creation happen there, not in the constructor.
    /// </summary>
    public class CashierSettingViewModel : MiveDorViewModelBase, INavigationAware
    {
        #region 服务

        /// <summary>
        /// These two services are created here, not injected; one loads and saves the SaleConfig,
        /// the other the ProductShowInfo.
        /// </summary>
        private readonly PosSettingService _posSettingService = new PosSettingService();
        private readonly ProductSettingService _productSettingService = new ProductSettingService();

        #endregion

        #region 私有属性

        /// <summary>
        /// Used only by ActiveAi, to keep an activation code under the "AiActiveCode" key when
        /// uploading the activation state fails.
        /// </summary>
        private static readonly DictionaryService _dictionaryService = new DictionaryService();

        /// <summary>
        /// Every activation step (status check, licence fetch, activation, licence upload) goes
        /// through this service.
        /// </summary>
        private readonly IAIRecognitionService _aiRecogn;
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _ea;

        private readonly NavManager _navManager;
        private readonly IRegionManager _regionManager;
        private readonly IOperationCheck _operationCheck;
        private Visibility _cbxAIModeVisibility;


        /// <summary>
        /// Loaded from PowerBoot.GetAutoStart in InitConfig rather than from PayParameter, and
        /// applied to PowerBoot on save.
        /// </summary>
        private bool _isAutoStartEnabled;
        private bool _cashSecondConfirm;
        private bool _aiMode;

        private DelegateCommand _savePaymentParaCommand;
        private ICommand _cash2thConfirmCommand;
        private ICommand _subVolumeCommond;
        private ICommand _addVolumeCommond;
        private DelegateCommand<object> _toggleNFCCommand;
        private DelegateCommand _shortcutCommand;
        private DelegateCommand _classificationCommand;
        private DelegateCommand _labelCommand;
        private DelegateCommand _weighSecondDescCmd;
        private ICommand _offlineDescCommand;
        private DelegateCommandAsync _aicommand;

        private ProductShowInfo _productShow;
        private int _showType;
        private bool _isOfflineMode;
        /// <summary>
        /// Loaded by InitConfig. ShowType's setter, the volume commands, ReloadCustomizePay and the
        /// save command all dereference it, so it must be assigned before any of them runs.
        /// </summary>
        private SaleConfig _payParameter;

        /// <summary>
        /// NFC设置下拉框，唤起模式
        /// </summary>
        private List<string> _nFCSettings = new List<string>();

        /// <summary>
        /// NFC设置选中项
        /// </summary>
        private string _nFCSelectedSetting;

        /// <summary>
        /// 麦邻接口下拉框，处理方式
        /// </summary>
        private List<string> _maLingTypeSettings = new List<string>();

        /// <summary>
        /// 麦邻接口下拉框，处理方式Dic值
        /// </summary>
        private Dictionary<int, string> _maLingTypeSettingsDic = new Dictionary<int, string>();

        /// <summary>
        /// 麦邻接口选中项
        /// </summary>
        private int _maLingSelectedSetting;

        /// <summary>
        /// 称重触发推送下拉框，推送单位
        /// </summary>
        private List<string> _weighUnitTypeSettings = new List<string>();

        /// <summary>
        /// 称重触发推送选中项
        /// </summary>
        private string _weighUnitSelectedSetting;

        /// <summary>
        /// kg/斤选中提示
        /// </summary>
        private bool _unitTipIsOpen;

        /// <summary>
        /// 现金支付下拉框
        /// </summary>
        private List<string> _cashBoxSettings = new List<string>();

        /// <summary>
        /// 现金支付方式选中项
        /// </summary>
        private string _cashBoxSelectedSetting;

        /// <summary>
        /// 支付成功停留时长秒数下拉框
        /// </summary>
        private Dictionary<double, string> _paySuccessSecondSettings
            = new Dictionary<double, string>();

        /// <summary>
        /// 商品排序方式下拉框
        /// </summary>
        private List<string> _productSortSettings = new List<string>();

        /// <summary>
        /// 商品排序方式选中项
        /// </summary>
        private string _productSortSelectedSetting;

        /// <summary>
        /// 支付方式类型下拉框
        /// </summary>
        private List<SymeDorPayMode> _payTypeSettings = new List<SymeDorPayMode>();

        /// <summary>
        /// 支付方式类型下选中项
        /// </summary>
        private SymeDorPayMode _selectedPayType;

        /// <summary>
        /// 皮重自动扣减选中项
        /// </summary>
        private bool _isAutoDeducteTare;

        /// <summary>
        /// 打印默认选中
        /// </summary>
        private bool _isDefaultPrintReceipt;

        /// <summary>
        /// 打印退货单默认选中
        /// </summary>
        private bool _isDefaultPrintReturn;

        #endregion

        /// <summary>
        /// AI类型
        /// </summary>
        private const string SFAI = "SFAI";

        #region 同步

        /// <summary>
        /// 激活互斥锁
        /// </summary>
        private readonly SemaphoreSlim _activationLock = new SemaphoreSlim(1, 1);
        #endregion

        #region 属性

        /// <summary>
        /// Handed to the AIActivation dialog in RequestActivationCode so that view can reach the
        /// same region manager.
        /// </summary>
        public IRegionManager TRegionManager => _navManager.IRegionManager;

        /// <summary>
        /// AI模型选择框的显示与隐藏
        /// </summary>
        public Visibility CbxAIModeVisibility
        {
            get => _cbxAIModeVisibility;
            set
            {
                // Setting an equal value returns without raising PropertyChanged. Most setters
                // here follow this pattern, and HandoverFailure works around it for ShowType.
                if (_cbxAIModeVisibility == value)
                {
                    return;
                }

                _cbxAIModeVisibility = value;
                OnPropertyChanged(nameof(CbxAIModeVisibility));
            }
        }

        public bool IsAutoStartEnabled
        {
            // Bound to the autostart switch; SaveSaleConfigCmdMethod copies it into PayParameter
            // and turns PowerBoot on or off from it.
            get => _isAutoStartEnabled;
            set
            {
                if (_isAutoStartEnabled == value)
                {
                    return;
                }

                _isAutoStartEnabled = value;
                OnPropertyChanged(nameof(IsAutoStartEnabled));
            }
        }

        /// <summary>
        /// 是否需要现金二次确认
        /// </summary>
        public bool CashSecondConfirm
        {
            // Loaded from PayParameter.CashSecondConfirm, but written back only on save, where a
            // change also triggers a reload of the payment method names.
            get => _cashSecondConfirm;
            set
            {
                if (_cashSecondConfirm == value)
                {
                    return;
                }

                _cashSecondConfirm = value;
                RaisePropertyChanged(nameof(CashSecondConfirm));
            }
        }

        /// <summary>
        /// Ai模式是否开启（仅UI展示状态）
        /// </summary>
        public bool AiMode
        {
            get => _aiMode;
            set
            {
                if (_aiMode == value)
                {
                    return;
                }

                // InitCamera sets this to true only when a video device is found. It is never
                // copied into PayParameter.
                _aiMode = value;
                OnPropertyChanged(nameof(AiMode));
            }
        }

        /// <summary>
        /// 保存支付参数命令
        /// </summary>
        public DelegateCommand SavePaymentParaCommand
        {
            get => _savePaymentParaCommand;
            set
            {
                // InitCommamd assigns a new instance on every navigation; the Equals check skips
                // only a reassignment of the same instance.
                if (Equals(_savePaymentParaCommand, value))
                {
                    return;
                }

                _savePaymentParaCommand = value;
                OnPropertyChanged(nameof(SavePaymentParaCommand));
            }
        }

        /// <summary>
        /// 当找零为0，提示再次确认
        /// </summary>
        public ICommand Cash2thConfirmCommand
        {
            get => _cash2thConfirmCommand;
            set
            {
                if (Equals(_cash2thConfirmCommand, value))
                {
                    return;
                }

                _cash2thConfirmCommand = value;
                OnPropertyChanged(nameof(Cash2thConfirmCommand));
            }
        }

        /// <summary>
        /// 音量减少
        /// </summary>
        public ICommand SubVolumeCommond
        {
            get => _subVolumeCommond;
            set
            {
                if (Equals(_subVolumeCommond, value))
                {
                    return;
                }

                _subVolumeCommond = value;
                OnPropertyChanged(nameof(SubVolumeCommond));
            }
        }

        /// <summary>
        /// 音量增加
        /// </summary>
        public ICommand AddVolumeCommond
        {
            get => _addVolumeCommond;
            set
            {
                if (Equals(_addVolumeCommond, value))
                {
                    return;
                }

                _addVolumeCommond = value;
                OnPropertyChanged(nameof(AddVolumeCommond));
            }
        }

        /// <summary>
        /// 开关NFC
        /// </summary>
        public DelegateCommand<object> ToggleNFCCommand
        {
            get => _toggleNFCCommand;
            set
            {
                if (Equals(_toggleNFCCommand, value))
                {
                    return;
                }

                _toggleNFCCommand = value;
                OnPropertyChanged(nameof(ToggleNFCCommand));
            }
        }

        /// <summary>
        /// 快捷键命令
        /// </summary>
        public DelegateCommand ShortcutCommand
        {
            get => _shortcutCommand;
            set
            {
                if (Equals(_shortcutCommand, value))
                {
                    return;
                }

                _shortcutCommand = value;
                OnPropertyChanged(nameof(ShortcutCommand));
            }
        }

        /// <summary>
        /// 分类管理命令
        /// </summary>
        public DelegateCommand ClassificationCommand
        {
            get => _classificationCommand;
            set
            {
                if (Equals(_classificationCommand, value))
                {
                    return;
                }

                _classificationCommand = value;
                OnPropertyChanged(nameof(ClassificationCommand));
            }
        }

        /// <summary>
        /// 标签展示命令
        /// </summary>
        public DelegateCommand LabelCommand
        {
            get => _labelCommand;
            set
            {
                if (Equals(_labelCommand, value))
                {
                    return;
                }

                _labelCommand = value;
                OnPropertyChanged(nameof(LabelCommand));
            }
        }

        /// <summary>
        /// 称重第二屏说明命令
        /// </summary>
        public DelegateCommand WeighSecondDescCmd
        {
            get => _weighSecondDescCmd;
            set
            {
                if (Equals(_weighSecondDescCmd, value))
                {
                    return;
                }

                _weighSecondDescCmd = value;
                OnPropertyChanged(nameof(WeighSecondDescCmd));
            }
        }


        /// <summary>
        /// 离线降级指南
        /// </summary>
        public ICommand OfflineDescCommand
        {
            get => _offlineDescCommand;
            set
            {
                if (Equals(_offlineDescCommand, value))
                {
                    return;
                }

                _offlineDescCommand = value;
                OnPropertyChanged(nameof(OfflineDescCommand));
            }
        }

        /// <summary>
        /// 开通AI识别
        /// </summary>
        public DelegateCommandAsync AICommand
        {
            get => _aicommand;
            set
            {
                if (Equals(_aicommand, value))
                {
                    return;
                }

                _aicommand = value;
                OnPropertyChanged(nameof(AICommand));
            }
        }

        /// <summary>
        /// AI设置
        /// </summary>
        public DelegateCommand SetAICommand => new DelegateCommand(OnSetAI);

        /// <summary>
        /// Uses the same two-region layout as the shortcut and label pages: SecondView with a title
        /// in MainSecondRegion, and the actual settings view in MainSecondWorkRegion.
        /// </summary>
        private void OnSetAI()
        {
            var param = new NavigationParameters { { "Title", "AI模式设置" } };
            _regionManager.Regions["MainSecondRegion"].RequestNavigate("SecondView", param);
            _regionManager.Regions["MainSecondWorkRegion"].RequestNavigate("AISettingsView");
        }

        /// <summary>
        /// 零食自取配置
        /// </summary>
        public ProductShowInfo ProductShow
        {
            // Loaded by InitConfig from the product setting service; the save command writes the
            // chosen sort order into it before persisting it.
            get => _productShow;
            set
            {
                if (Equals(_productShow, value))
                {
                    return;
                }

                _productShow = value;
                OnPropertyChanged(nameof(ProductShow));
            }
        }

        /// <summary>
        /// 业务类型
        /// </summary>
        public int ShowType
        {
            get => _showType;
            set
            {
                if (_showType == value)
                {
                    return;
                }

                // The backing field is updated before PayParameter is touched, so a failure below
                // still leaves the new ShowType visible to bindings.
                _showType = value;
                //业务场景
                OnPropertyChanged(nameof(ShowType));
                // ShowAiSetting is cleared first so only the default branch turns it back on. This
                // changes PayParameter in memory only; nothing is persisted until the save command
                // runs.
                PayParameter.ShowAiSetting = false;
                // Mapping: 0 gives LuShu; 1 gives VoiceHome; any other value (InitConfig uses 2)
                // gives VoiceHome with ShowAiSetting true. Example: going from 2 to 1 leaves
                // BusinessVersion at VoiceHome and turns ShowAiSetting off.
                switch (value)
                {
                    case 0:
                        PayParameter.BusinessVersion = BusinessVersion.LuShu;
                        break;
                    case 1:
                        PayParameter.BusinessVersion = BusinessVersion.VoiceHome;
                        break;
                    default:
                        PayParameter.BusinessVersion = BusinessVersion.VoiceHome;
                        PayParameter.ShowAiSetting = true;
                        break;
                }
            }
        }

        /// <summary>
        /// 是否离线模式
        /// </summary>
        public bool IsOfflineMode
        {
            get => _isOfflineMode;
            set
            {
                if (_isOfflineMode == value)
                {
                    return;
                }

                // SetProperty stores the value and raises the change notification before the side
                // effects below run.
                SetProperty(ref _isOfflineMode, value);

                // init is true while OnNavigatedTo loads values and while OfflineChange mirrors an
                // external change. In those cases only the property changes, and only a user
                // toggle reaches TriggerNetworkCheckPolicy.
                if (!init)
                {
                    TriggerNetworkCheckPolicy.Instance.SetOfflineModel(value);
                    // A toast is shown only when offline mode is entered; leaving it is silent.
                    if (value)
                    {
                        Toast.Show("已进入离线收银模式", IconTypeEnum.Success);
                    }
                }
            }
        }

        /// <summary>
        /// 收银参数
        /// </summary>
        public SaleConfig PayParameter
        {
            get => _payParameter;
            set
            {
                if (Equals(_payParameter, value))
                {
                    return;
                }

                // InitConfig replaces the whole SaleConfig object. Bindings to nested members such
                // as PayParameter.Volume refresh through this notification.
                _payParameter = value;
                OnPropertyChanged(nameof(PayParameter));
            }
        }

        /// <summary>
        /// NFC设置下拉框，唤起模式
        /// </summary>
        public List<string> NFCSettings
        {
            get => _nFCSettings;
            set
            {
                if (Equals(_nFCSettings, value))
                {
                    return;
                }

                _nFCSettings = value;
                OnPropertyChanged(nameof(NFCSettings));
            }
        }

        /// <summary>
        /// NFC设置选中值
        /// </summary>
        public string NFCSelectedSetting
        {
            get => _nFCSelectedSetting;
            set
            {
                // Uses an ordinal comparison, so values that differ only in case or culture still
                // count as a change.
                if (string.Equals(_nFCSelectedSetting, value, StringComparison.Ordinal))
                {
                    return;
                }

                _nFCSelectedSetting = value;
                OnPropertyChanged(nameof(NFCSelectedSetting));
            }
        }

        /// <summary>
        /// 麦邻接口下拉框，处理方式
        /// </summary>
        public List<string> MaLingTypeSettings
        {
            get => _maLingTypeSettings;
            set
            {
                if (Equals(_maLingTypeSettings, value))
                {
                    return;
                }

                _maLingTypeSettings = value;
                OnPropertyChanged(nameof(MaLingTypeSettings));
            }
        }

        /// <summary>
        /// 麦邻接口下拉框，处理方式Dic值
        /// </summary>
        public Dictionary<int, string> MaLingTypeSettingsDic
        {
            get => _maLingTypeSettingsDic;
            set
            {
                if (Equals(_maLingTypeSettingsDic, value))
                {
                    return;
                }

                _maLingTypeSettingsDic = value;
                OnPropertyChanged(nameof(MaLingTypeSettingsDic));
            }
        }

        /// <summary>
        /// 麦邻接口选中值
        /// </summary>
        public int MaLingSelectedSetting
        {
            // Holds a key of MaLingTypeSettingsDic (0 to 3), not a list position.
            // SaveSaleConfigCmdMethod casts it straight to RoundType.
            get => _maLingSelectedSetting;
            set
            {
                if (_maLingSelectedSetting == value)
                {
                    return;
                }

                _maLingSelectedSetting = value;
                OnPropertyChanged(nameof(MaLingSelectedSetting));
            }
        }


        /// <summary>
        /// 称重触发推送下拉框，推送单位
        /// </summary>
        public List<string> WeighUnitTypeSettings
        {
            get => _weighUnitTypeSettings;
            set
            {
                if (Equals(_weighUnitTypeSettings, value))
                {
                    return;
                }

                _weighUnitTypeSettings = value;
                OnPropertyChanged(nameof(WeighUnitTypeSettings));
            }
        }

        /// <summary>
        /// 称重触发推送选中值
        /// </summary>
        public string WeighUnitSelectedSetting
        {
            // Holds the description text of a ScaleUnit. The save command converts it back with
            // GetScaleUnit for the scale and the ScaleUnitEvent.
            get => _weighUnitSelectedSetting;
            set
            {
                if (string.Equals(_weighUnitSelectedSetting, value, StringComparison.Ordinal))
                {
                    return;
                }

                _weighUnitSelectedSetting = value;
                OnPropertyChanged(nameof(WeighUnitSelectedSetting));
            }
        }

        /// <summary>
        /// kg/斤 提示是否打开
        /// </summary>
        public bool UnitTipIsOpen
        {
            get => _unitTipIsOpen;
            set
            {
                if (_unitTipIsOpen == value)
                {
                    return;
                }

                // InitConfig resets this to false on every load so the kg/斤 tip never starts open.
                _unitTipIsOpen = value;
                OnPropertyChanged(nameof(UnitTipIsOpen));
            }
        }


        /// <summary>
        /// 现金支付下拉框
        /// </summary>
        public List<string> CashBoxSettings
        {
            get => _cashBoxSettings;
            set
            {
                if (Equals(_cashBoxSettings, value))
                {
                    return;
                }

                _cashBoxSettings = value;
                OnPropertyChanged(nameof(CashBoxSettings));
            }
        }

        /// <summary>
        /// 现金弹出选中值
        /// </summary>
        public string CashBoxSelectedSetting
        {
            // A localized string obtained through LocalizationHelper on load; the save command
            // stores this text as-is in CashBoxSelected.
            get => _cashBoxSelectedSetting;
            set
            {
                if (string.Equals(_cashBoxSelectedSetting, value, StringComparison.Ordinal))
                {
                    return;
                }

                _cashBoxSelectedSetting = value;
                OnPropertyChanged(nameof(CashBoxSelectedSetting));
            }
        }


        /// <summary>
        /// 支付成功停留时长秒数下拉框
        /// </summary>
        public Dictionary<double, string> PaySuccessSecondSettings
        {
            // Keys are the stay durations in seconds, values the labels shown, e.g. key 5 is shown
            // as "5s".
            get => _paySuccessSecondSettings;
            set
            {
                if (Equals(_paySuccessSecondSettings, value))
                {
                    return;
                }

                _paySuccessSecondSettings = value;
                OnPropertyChanged(nameof(PaySuccessSecondSettings));
            }
        }

        /// <summary>
        /// 商品排序方式下拉框
        /// </summary>
        public List<string> ProductSortSettings
        {
            get => _productSortSettings;
            set
            {
                if (Equals(_productSortSettings, value))
                {
                    return;
                }

                _productSortSettings = value;
                OnPropertyChanged(nameof(ProductSortSettings));
            }
        }

        /// <summary>
        /// 商品排序方式选中值
        /// </summary>
        public string ProductSortSelectedSetting
        {
            // Its position in ProductSortSettings is what gets stored as ProductSettingSortType,
            // so the list order and the stored numbers must stay aligned.
            get => _productSortSelectedSetting;
            set
            {
                if (string.Equals(_productSortSelectedSetting, value, StringComparison.Ordinal))
                {
                    return;
                }

                _productSortSelectedSetting = value;
                OnPropertyChanged(nameof(ProductSortSelectedSetting));
            }
        }

        /// <summary>
        /// 支付方式类型下拉框
        /// </summary>
        public List<SymeDorPayMode> PayTypeSettings
        {
            get => _payTypeSettings;
            set
            {
                if (Equals(_payTypeSettings, value))
                {
                    return;
                }

                _payTypeSettings = value;
                OnPropertyChanged(nameof(PayTypeSettings));
            }
        }

        /// <summary>
        /// 支付方式类型下选中项
        /// </summary>
        public SymeDorPayMode SelectedPayType
        {
            get => _selectedPayType;
            set
            {
                if (Equals(_selectedPayType, value))
                {
                    return;
                }

                // SetProperty stores the value and raises the notification; the Equals check above
                // already filters out equal values.
                SetProperty(ref _selectedPayType, value);
            }
        }

        /// <summary>
        /// 皮重自动扣减
        /// </summary>
        public bool IsAutoDeducteTare
        {
            get => _isAutoDeducteTare;
            set
            {
                if (_isAutoDeducteTare == value)
                {
                    return;
                }

                _isAutoDeducteTare = value;
                OnPropertyChanged(nameof(IsAutoDeducteTare));
            }
        }

        /// <summary>
        /// 打印默认选中
        /// </summary>
        public bool IsDefaultPrintReceipt
        {
            get => _isDefaultPrintReceipt;
            set
            {
                if (_isDefaultPrintReceipt == value)
                {
                    return;
                }

                _isDefaultPrintReceipt = value;
                OnPropertyChanged(nameof(IsDefaultPrintReceipt));
            }
        }

        /// <summary>
        /// 打印退货单默认选中
        /// </summary>
        public bool IsDefaultPrintReturn
        {
            get => _isDefaultPrintReturn;
            set
            {
                if (_isDefaultPrintReturn == value)
                {
                    return;
                }

                _isDefaultPrintReturn = value;
                OnPropertyChanged(nameof(IsDefaultPrintReturn));
            }
        }

        #endregion

        #region 构造方法

        /// <summary>
        /// Only stores dependencies. Nothing is loaded and no command exists until OnNavigatedTo
        /// calls InitConfig, InitCamera and InitCommamd.
        /// </summary>
        public CashierSettingViewModel(IRegionManager regionManager, IEventAggregator eventAggregator
            , NavManager navManager
            , IContainerProvider containerProvider
            , IAIRecognitionService aIRecogn
            , IOperationCheck operationCheck)
            : base(null)
        {
            _operationCheck = operationCheck;
            _regionManager = regionManager;
            _ea = eventAggregator;
            _navManager = navManager;
            _containerProvider = containerProvider;
            _aiRecogn = aIRecogn;
        }

        #endregion

        #region 初始化

        /// <summary>
        /// 初始化命令
        /// </summary>
        private void InitCommamd()
        {
            // Runs on every navigation and replaces each command; the property setters raise
            // notifications so bound controls pick up the new instances.
            SavePaymentParaCommand = new DelegateCommand(SaveSaleConfigCmdMethod);
            Cash2thConfirmCommand = new DelegateCommand(Cash2thConfirmMethod);
            ToggleNFCCommand = new DelegateCommand<object>(ToggleNFCCommandMethod);
            ShortcutCommand = new DelegateCommand(ShortcutCommandMethod);
            ClassificationCommand = new DelegateCommand(ClassificationMethod);
            LabelCommand = new DelegateCommand(LabelMethod);
            WeighSecondDescCmd = new DelegateCommand(WeighSecondMethod);
            AICommand = new DelegateCommandAsync(AIMethod);
            SubVolumeCommond = new DelegateCommand(SubVolumeMethod);
            AddVolumeCommond = new DelegateCommand(AddVolumeMethod);
            OfflineDescCommand = new DelegateCommand(OfflineDescMethod);
        }

        /// <summary>
        /// 视频减音量
        /// </summary>
        private void SubVolumeMethod()
        {
            // Steps down by 10 and clamps at 0, e.g. 35 becomes 25 and 7 becomes 0.
            if (PayParameter.Volume < 10) PayParameter.Volume = 0;
            else PayParameter.Volume -= 10;
        }

        /// <summary>
        /// 视频加音量
        /// </summary>
        private void AddVolumeMethod()
        {
            // Steps up by 10 and clamps at 100, e.g. 40 becomes 50 and 95 becomes 100.
            if (PayParameter.Volume >= 90) PayParameter.Volume = 100;
            else PayParameter.Volume += 10;
        }

        /// <summary>
        /// Re-entry guard for the async void save handler. A second click while the first save is
        /// still awaiting the scale returns at once.
        /// </summary>
        private bool _isSavingConfig;

        /// <summary>
        /// 保存收银参数配置
        /// </summary>
        private async void SaveSaleConfigCmdMethod()
        {
            if (_isSavingConfig) return;
            _isSavingConfig = true;
            try
            {
                // Page state lives in separate properties while the user edits, so each one is
                // copied into PayParameter here before it is persisted.
                PayParameter.IsOfflineMode = _isOfflineMode;
                // The drop-down key is cast directly to RoundType, e.g. key 2 becomes
                // (RoundType)2.
                PayParameter.MaLingType = (RoundType)MaLingSelectedSetting;
                PayParameter.WeighUnitTypeNew = WeighUnitSelectedSetting;
                PayParameter.CashBoxSelected = CashBoxSelectedSetting;
                PayParameter.IsAutoDeducteTare = IsAutoDeducteTare;
                PayParameter.IsAutoStartEnabled = IsAutoStartEnabled;
                PayParameter.IsDefaultPrintReceipt = IsDefaultPrintReceipt;
                PayParameter.IsDefaultPrintReturn = IsDefaultPrintReturn;
                // Relies on NFCSettings having been filled by InitConfig. Its first entry maps to
                // ConsumerPattern and any other selection maps to CashierMode.
                PayParameter.NFCType = NFCSelectedSetting == NFCSettings[0] ? NFCType.ConsumerPattern : NFCType.CashierMode;

                // Autostart is disabled first and then started again with 0, so enabling it always
                // re-registers; turning it off only calls Stop.
                if (IsAutoStartEnabled)
                {
                    PowerBoot.Disable();
                    PowerBoot.Start(0);
                }
                else
                {
                    PowerBoot.Stop();
                }

                // IndexOf returns -1 if the selected text is not in the list, and that -1 would be
                // saved as the sort type.
                ProductShow.ProductSettingSortType = ProductSortSettings.IndexOf(ProductSortSelectedSetting);

                // A KeyboardMode of "1" disables the touch keyboard. The helper is called only
                // when the mode differs from the one captured at load in _keyboardMode.
                var keyBoardMode = PayParameter.KeyboardMode == "1";
                if (PayParameter.KeyboardMode != _keyboardMode)
                {
                    //键盘模式发生变化
                    if (keyBoardMode)
                    {
                        KeyBoardHelper.SetTouchKeyBoardDisabled();
                    }
                    else
                    {
                        KeyBoardHelper.SetTouchKeyBoardEnabled();
                    }

                    _logger.Info(keyBoardMode ? "设置【触屏模式】成功" : "设置【物理键盘】成功");
                }

                var needReloadPaymentMethod = false;
                // CashSecondConfirm is copied into PayParameter only when it changed. The flag
                // makes the payment names reload after the config is saved.
                if (PayParameter.CashSecondConfirm != CashSecondConfirm)
                {
                    PayParameter.CashSecondConfirm = CashSecondConfirm;
                    needReloadPaymentMethod = true;
                    _logger.Info(CashSecondConfirm ? "设置【现金支付二次确认】成功" : "设置【现金支付】成功");
                }

                // Updated before SaveSaleConfig so the in-memory keyboard setting matches what is
                // persisted.
                KeyBoardSettings.Instance.IsKeyboardEnabled = keyBoardMode;
                _posSettingService.SaveSaleConfig(PayParameter);

                _productSettingService.SaveProductShowInfo(ProductShow);
                // Pos global data and ShareData are both pointed at the object returned by
                // AdaptClone, so other screens read the saved settings from there.
                Pos.Instance.Data.ProductShowInfo = ProductShow.AdaptClone();
                ShareData.ProductShowInfo = Pos.Instance.Data.ProductShowInfo;
                // 通知ai服务是否启动
                _ea.GetEvent<AiIsCheckedEvent>().Publish(PayParameter.ShowAiSetting);
                // Listeners are told whether AI is on, get the new sale config, learn whether the
                // scale is shown (WeightType "1"), and receive the unit description.
                _ea.GetEvent<SaleConfigChangedEvent>().Publish(PayParameter.AdaptClone());
                _ea.GetEvent<ScaleIsShowEvent>().Publish(PayParameter.WeightType == "1");
                _ea.GetEvent<ScaleUnitEvent>().Publish(
                    WeighUnitSelectedSetting.GetScaleUnit()
                        .GetDesc());

                // This runs after PayParameter.CashSecondConfirm has been updated, because
                // ReloadCustomizePay reads the cash label from PayParameter.
                if (needReloadPaymentMethod)
                {
                    ReloadCustomizePay();
                    _ea.GetEvent<ReloadPaymentEvent>().Publish();
                }

                //切换单位
                ScaleManager.Instance.SetConfig(WeighUnitSelectedSetting.GetScaleUnit());
                // Weight is published again only when a scale is connected, so listeners see
                // readings in the new unit.
                if (ScaleManager.Instance.IsConnect)
                {
                    await ScaleManager.Instance.PublishWeight();
                }

                // Flags the goods screen so it can react to a possible business version change.
                var selectGoodsViewModel = _containerProvider.Resolve<SelectGoodsViewModel>();
                selectGoodsViewModel.IsChangeVersion = true;

                Toast.Show("设置成功");
            }
            catch (Exception ex)
            {
                // Any exception is logged and shown as a toast. Changes already copied into
                // PayParameter stay in memory even if they were not persisted.
                _logger.Error(ex, "保存配置出错");
                Toast.Show("保存配置出错");
            }
            finally
            {
                // Cleared in finally so a failed save does not block later saves.
                _isSavingConfig = false;
            }
        }


        /// <summary>
        /// 离线降级指南
        /// </summary>
        private void OfflineDescMethod()
        {
            // Opens the offline guide in the MaskHost region without navigation parameters.
            _navManager.RequestNavigate<OfflineDescView>(
                "MaskHost", null);
        }

        /// <summary>
        /// 现金二次确认
        /// </summary>
        private void Cash2thConfirmMethod()
        {
            Toast.ShowDialogTopmostMask(_containerProvider.Resolve<Cash2thConfirmView>());
        }

        /// <summary>
        /// 开关NFC
        /// </summary>
        private void ToggleNFCCommandMethod(object result)
        {
            // The command parameter must be a boxed bool, because the unboxing cast throws for
            // anything else. Only PayParameter changes here; it is persisted on save.
            PayParameter.IsNFC = (bool)result;
        }

        /// <summary>
        /// 快捷键
        /// </summary>
        private void ShortcutCommandMethod()
        {
            // The same parameters go to both regions, so the work view also receives the title.
            var np = new NavigationParameters
            {
                { "Title", "前台功能快捷键设置" }
            };
            _navManager.RequestNavigate<SecondView>(
                "MainSecondRegion", np);
            _navManager.RequestNavigate<MiveDorSetHotKeyView>(
                "MainSecondWorkRegion", np);
        }

        /// <summary>
        /// 分类管理
        /// </summary>
        private void ClassificationMethod()
        {
            var np = new NavigationParameters
            {
                { "Title", "分类管理" }
            };
            // Unlike the other setting pages, only MainSecondRegion is navigated here.
            _navManager.RequestNavigate<ClassificationView>(
                "MainSecondRegion", np);
        }

        /// <summary>
        /// 标签展示
        /// </summary>
        private void LabelMethod()
        {
            // OfflineFuncCheck is called before navigating to the label page.
            _operationCheck.OfflineFuncCheck();
            var np = new NavigationParameters
            {
                { "Title", "标签展示" }
            };
            _navManager.RequestNavigate<SecondView>(
                "MainSecondRegion", np);
            _navManager.RequestNavigate<LabelView>(
                "MainSecondWorkRegion", np);
        }

        /// <summary>
        /// 称重第二屏说明
        /// </summary>
        private void WeighSecondMethod()
        {
            Toast.ShowDialogTopmostMask(GlobalContainer.Resolve<WeighSecondDescView>());
        }

        /// <summary>
        /// 变化离线模式
        /// </summary>
        public void OfflineChange(bool isOffline)
        {
            // Handler for OfflineChangeEvent. init is raised around the assignment so the setter
            // only mirrors the value and does not call the policy back or show a toast.
            if (isOffline != IsOfflineMode)
            {
                init = true;
                IsOfflineMode = isOffline;
                init = false;
            }
        }

        private string _keyboardMode = "0"; // 默认物理键盘模式，实际会通过InitConfig更新
        /// <summary>
        /// True while OnNavigatedTo and OfflineChange assign properties; IsOfflineMode checks it to
        /// skip its side effects.
        /// </summary>
        private bool init = false;

        /// <summary>
        /// 加载配置
        /// </summary>
        private void InitConfig()
        {
            try
            {
                // PayParameter must be loaded first: ShowType's setter and ReloadCustomizePay
                // below both dereference it.
                PayParameter = _posSettingService.GetSaleConfig(
                    _containerProvider.Resolve<IScaleConfigService>());
                // Kept separately so the save command can tell whether the user changed it.
                CashSecondConfirm = PayParameter.CashSecondConfirm;
                ReloadCustomizePay();

                _keyboardMode = PayParameter.KeyboardMode; // 总是更新，确保正确获取初始值
                // Runs while init is still true (set by OnNavigatedTo), so loading the stored
                // value triggers no policy call or toast.
                IsOfflineMode = PayParameter.IsOfflineMode;

                // Reverses the ShowType mapping: LuShu gives 0, otherwise ShowAiSetting false
                // gives 1 and true gives 2.
                if (PayParameter.BusinessVersion == BusinessVersion.LuShu)
                {
                    ShowType = 0;
                }
                else
                {
                    if (!PayParameter.ShowAiSetting)
                        ShowType
                            = 1;
                    else ShowType = 2;
                }

                //NFC设置下拉框，唤起模式
                NFCSettings = new List<string> { "消费者唤起模式", "收银员唤起模式" };
                // Only NFCType.ConsumerPattern selects the first entry. Every other type shows the second.
                if (PayParameter.NFCType == NFCType.ConsumerPattern)
                {
                    NFCSelectedSetting = NFCSettings[0];
                }
                else
                {
                    NFCSelectedSetting = NFCSettings[1];
                }

                //麦邻处理方式下拉框，处理方式
                MaLingTypeSettingsDic = new Dictionary<int, string>()
                {
                    { 0, "暂不启用" },
                    { 2, "自动抹分（例：￥156.89→￥156.80）" },
                    { 1, "自动抹角到元（例：￥156.89→￥156.00）" },
                    { 3, "自动抹角到 0.5 元 (例：156.89→156.50、156.49→156.00)" }
                };
                // A stored rounding type outside the four keys falls back to 0, e.g. stored 3
                // stays 3 and stored 7 becomes 0.
                int MaLingTypeInt = (int)PayParameter.MaLingType;
                if (MaLingTypeSettingsDic.ContainsKey(MaLingTypeInt))
                {
                    MaLingSelectedSetting = MaLingTypeInt;
                }
                else
                {
                    MaLingSelectedSetting = 0;
                }

                UnitTipIsOpen = false;
                // The entries are the description texts of five ScaleUnit values, with 斤 first as
                // the default.
                WeighUnitTypeSettings = new List<string>
                {
                    //默认斤
                    ScaleUnit.斤.GetDescription(), ScaleUnit.两.GetDescription(),
                    ScaleUnit.克.GetDescription(),
                    ScaleUnit.kg.GetDescription(), ScaleUnit.公斤.GetDescription()
                };

                WeighUnitSelectedSetting = PayParameter.WeighUnitTypeNew;

                CashBoxSettings = new List<string>
                {
                    Strings.确认收款弹出,
                    Strings.点击支付方式弹出
                };
                // The stored CashBoxSelected value is passed through LocalizationHelper.GetString
                // for display.
                CashBoxSelectedSetting
                    = LocalizationHelper.GetString(PayParameter.CashBoxSelected);

                PaySuccessSecondSettings = new Dictionary<double, string>()
                {
                    { 2, "2s" },
                    { 3, "3s" },
                    { 5, "5s" },
                    { 8, "8s" },
                    { 10, "10s" }
                };

                ProductShow = _productSettingService.GetProductShowInfo();
                ProductSortSettings = new List<string>
                {
                    Strings.自定义排序, Strings.创建时间升序,
                    Strings.创建时间降序, Strings.名称首字母升序,
                    Strings.名称首字母降序,
                    Strings.价格升序, Strings.价格降序
                };

                // The stored sort type is used as an index into the seven entries (0 to 6). A
                // value outside that range throws, the catch below logs it, and the autostart,
                // tare and print settings after it are then not loaded.
                ProductSortSelectedSetting
                    = ProductSortSettings[(int)ProductShow.ProductSettingSortType];

                // Read from the operating system autostart state, not from PayParameter.
                IsAutoStartEnabled = PowerBoot.GetAutoStart();
                IsAutoDeducteTare = PayParameter.IsAutoDeducteTare;
                IsDefaultPrintReceipt = PayParameter.IsDefaultPrintReceipt;
                IsDefaultPrintReturn = PayParameter.IsDefaultPrintReturn;
            }
            catch (Exception ex)
            {
                // Errors are only logged. Properties not reached keep their previous values, and
                // the page still opens.
                _logger.Error(ex, "读取收银参数出错");
            }
        }

        private void InitCamera()
        {
            // Starts false so the page shows AI as unavailable until a video device is confirmed.
            AiMode = false;
            if (!DsDeviceHelper.HasVideos())
            {
                _logger.Warn("未查询到相机设备，AI模式不可用");
                // InitCamera runs after InitConfig, so the switch applies to the PayParameter just
                // loaded. It is null only if loading failed, and the check then skips the switch.
                if (PayParameter?.ShowAiSetting == true)
                    ShowType
                        = 1; // AI识别版：切换至零食智慧标准版

                return;
            }

            // A video device is present, so the AI option is available.
            AiMode = true;
        }

        #endregion

        #region INavigationAware 接口实现

        /// <summary>
        /// Returning true lets Prism reuse this instance for every navigation to the view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
            => true;

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Unsubscribing here pairs with the subscriptions in OnNavigatedTo, so returning to
            // the page does not stack duplicate handlers.
            _ea.GetEvent<OfflineChangeEvent>().Unsubscribe(OfflineChange);

            _ea.GetEvent<ReloadPaymentEvent>().Unsubscribe(ReloadCustomizePay);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Held true for the whole load so setters such as IsOfflineMode skip their user-action
            // side effects.
            init = true;

            _ea.GetEvent<OfflineChangeEvent>().Subscribe(OfflineChange);
            _ea.GetEvent<ReloadPaymentEvent>().Subscribe(ReloadCustomizePay);
            // InitConfig must come before InitCamera, which may switch ShowType on the
            // PayParameter just loaded.
            InitConfig();
            InitCamera();
            InitCommamd();
            // From here on, property changes count as user actions.
            init = false;
        }
        #endregion

        #region 自定义支付方式

        private string _showCustomizePay;
        private ICommand openCustomizePayCmd;

        public string ShowCustomizePay
        {
            get => _showCustomizePay;
            set
            {
                if (string.Equals(_showCustomizePay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _showCustomizePay = value;
                OnPropertyChanged(nameof(ShowCustomizePay));
            }
        }

        /// <summary>
        /// Created on first read and cached, unlike SetAICommand, which builds a new command on
        /// each read.
        /// </summary>
        public ICommand OpenCustomizePayCmd =>
            openCustomizePayCmd ?? (openCustomizePayCmd = new DelegateCommand(OpenCustomizePay));

        private void OpenCustomizePay()
        {
            var np = new NavigationParameters { { "Title", "Setting_PayMentQuick" } };

            _navManager.RequestNavigate<SecondView>(
                "MainSecondRegion", np);
            _navManager.RequestNavigate<CustomizePaySettingView>(
                "MainSecondWorkRegion", np);
        }

        private void ReloadCustomizePay()
        {
            // Keeps only visible methods, ordered by their Sort value.
            var paySetting = _containerProvider.Resolve<PayInitManager>().LoadOnlinePayMethod();
            paySetting = paySetting
                .Where(x => x.IsShow).OrderBy(x => x.Sort).ToList();
            // The cash entry's label depends on the saved PayParameter.CashSecondConfirm, not the
            // page's CashSecondConfirm switch.
            var cash = paySetting.FirstOrDefault(x => x.PaymentType == PmSignType.Cash);
            if (cash != null)
            {
                if (!PayParameter.CashSecondConfirm)
                {
                    cash.Name = Strings.ShopCart_ExactChange;
                }
                else
                {
                    cash.Name = Strings.现金支付;
                }
            }

            // Names are joined with "、", e.g. three visible methods A, B and C become "A、B、C"; no
            // visible methods give an empty string.
            ShowCustomizePay = string.Join("、",
                paySetting
                    .Select(x => x.Name).ToList());
        }

        #endregion

        #region 开通AI识别

        /// <summary>
        /// 清理SFAI压缩包
        /// </summary>
        private void ClearSfAi()
        {
            try
            {
                // The path is BaseDirectory/SFAI/SFAI.zip; only that archive is removed, not the
                // folder.
                string folderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SFAI,
                    $"{SFAI}.zip");
                if (File.Exists(folderPath))
                {
                    File.Delete(folderPath);
                }
            }
            catch
            {
                // Deletion failures are swallowed with a warning so activation cleanup never
                // throws.
                _logger.Warn("SFAI压缩包清理失败");
            }
        }

        private async Task AIMethod()
        {
            // AI activation is refused while continuous weighing is on, and the business type
            // falls back through HandoverFailure.
            if (ScaleManager.Instance.IsContinuousWeight)
            {
                //若开启称重功能 禁用AI 识别
                Toast.Show("请先关闭连续称重功能");
                HandoverFailure();
                return;
            }

            // The runtime is installed silently before activation when missing. The loading window
            // is closed in finally even if the installer throws.
            if (!VcRedistHelper.IsVcRedistInstalled())
            {
                string filePath = GetVcRedistPath();
                try
                {
                    LoadingWindowHelper.ShowLoading("正在安装运行库");
                    _logger.Info("检测到vc运行库未安装，即将开始静默安装，文件路径{0}", filePath);
                    int exitCode = await VcRedistHelper.RunSilentInstallAsync(filePath);
                    // The exit code is only logged; the activation flow continues whatever its
                    // value.
                    _logger.Info("vc运行库安装完成 状态码{0}", exitCode);
                }
                finally
                {
                    LoadingWindowHelper.CloseLoading();
                }
            }

            // ObtaBex builds use their own flow; every other app type goes through
            // ActivateForNormal.
            if (GlobalData.Instance.CurAppType == AppChannelType.ObtaBex)
            {
                await ActivateForObtaBex();
            }
            else
            {
                await ActivateForNormal();
            }
        }

        /// <summary>
        /// 获取Vc++运行库路径 x64和x86
        /// </summary>
        private string GetVcRedistPath()
        {
            var fileName = string.Empty;
            // Only X86 and X64 have an installer; any other architecture, e.g. Arm64, throws. This
            // call sits outside the try block in AIMethod, so the exception leaves AIMethod.
            if (RuntimeInformation.OSArchitecture == Architecture.X86)
            {
                fileName = "VC_redist.x86.exe";
            }
            else if (RuntimeInformation.OSArchitecture == Architecture.X64)
            {
                fileName = "VC_redist.x64.exe";
            }
            else
            {
                throw new PlatformNotSupportedException($"不支持的系统架构: {RuntimeInformation.OSArchitecture}");
            }

            // The installer is looked up under Tools/Redist next to the executable.
            var filePath = Path.Combine(
                Path.GetDirectoryName(AppPathHelper.GetExecutablePath()),
                "Tools",
                "Redist",
                fileName);

            return filePath;
        }

        /// <summary>
        /// 选择AI模型失败后
        /// </summary>
        private void HandoverFailure()
        {
            // Going through 0 before 1 makes the setter run even when ShowType is already 1, so
            // BusinessVersion ends as VoiceHome, ShowAiSetting is false and bindings are notified.
            ShowType = 0;
            ShowType = 1;
        }

        /// <summary>
        /// 处理AI激活过程
        /// </summary>
        private async Task ActivateForObtaBex()
        {
            // Waits for any activation already running to finish, unlike ActivateForNormal, which
            // skips when busy.
            await _activationLock.WaitAsync();
            try
            {
                // The AI service is started only when it is not already running. The short delay
                // gives it time before the activation status is queried.
                if (!_containerProvider.Resolve<SFAIHttpHelper>().serverIsRuning())
                {
                    _logger.Info("检测到SF服务未启动，即将启动SFAI服务");
                    if (!LoadSFAI())
                    {
                        SetAiFail($"启动AI服务失败");
                        return;
                    }

                    await Task.Delay(500);
                }

                LoadingWindowHelper.ShowLoading("激活中");
                // One 180-second budget is shared by the status check, the licence request, manual
                // entry and final verification.
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(180));
                // Already activated: the AI setting is simply shown, and nothing else is consumed.
                if (await CheckActivationStatus(cts.Token))
                {
                    _logger.Info("AI服务已激活");
                    PayParameter.ShowAiSetting = true;
                    return;
                }

                // A null response, a failed response, an empty code or an unusable remaining count
                // all fall back to manual code entry in this flow.
                var res = await GetLicenceLogic(cts.Token);
                if (res == null)
                {
                    _logger.Info("获取激活码返回null，执行手动输入逻辑");
                    await InputActinveCodeActive(cts);
                    return;
                }

                if (!res.success)
                {
                    _logger.Info("接口返回失败，执行手动输入逻辑");
                    await InputActinveCodeActive(cts);
                    return;
                }

                // isBind equal to 1 asks only for a yes or no before activating; the remaining
                // count is not checked.
                if (res.DataObject.isBind == 1)
                {
                    if (!CyMessageBox.Show("AI识别开通", "您已具备开通条件，是否现在开通AI识别？", CyMessageBoxButton.OK, "现在激活"))
                    {
                        HandoverFailure();
                        return;
                    }

                    await ActiveAi(res, cts);
                    return;
                }

                if (string.IsNullOrWhiteSpace(res.DataObject.activationCode))
                {
                    _logger.Info("接口返回激活码为空，执行手动输入逻辑");
                    await InputActinveCodeActive(cts);
                    return;
                }

                // residualQuantity arrives as text, so it is parsed first; "3" passes, while "" or
                // "abc" fall back to manual entry.
                if (!int.TryParse(res.DataObject.residualQuantity, out int count))
                {
                    _logger.Info("剩余激活次数异常，执行手动输入逻辑");
                    await InputActinveCodeActive(cts);
                    return;
                }

                if (count <= 0)
                {
                    _logger.Info("剩余激活次数不足，执行手动输入逻辑");
                    await InputActinveCodeActive(cts);
                    return;
                }

                // Any other response needs a positive count and the user's consent before a code
                // is used.
                if (!ActiveConfirm(count))
                {
                    HandoverFailure();
                    return;
                }

                await ActiveAi(res, cts);
            }
            catch (OperationCanceledException ex)
            {
                HandleActivationException(ex);
            }
            catch (Exception ex)
            {
                HandleActivationException(ex);
            }
            finally
            {
                // On every exit path the SFAI archive is removed, the lock is released and the
                // loading window is closed.
                ClearSfAi();
                _activationLock.Release();
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// Starts the SFAI service synchronously. Its callbacks and the polling loop below share
        /// result, completed and errorMessage through closures, and it returns true only when the
        /// service reports success and AI recognition initializes within 30 seconds without
        /// throwing.
        /// </summary>
        public bool LoadSFAI()
        {
            OemParameters.Instance.DiagnosticSFAIUrl();

            // The window must be created on the UI thread; the callbacks below reach it only
            // through DispatchInUiThread.
            LoadingWindow loadingWindow = null;
            // 确保在UI线程中创建LoadingWindow
            InvocationHelper.DispatchInUiThread(() =>
            {
                loadingWindow = new LoadingWindow { Tip = "加载中" };
            });

            var aiService = _containerProvider.Resolve<SFAIService>();
            var result = false;
            var completed = false;
            var errorMessage = "";

            // 添加超时控制
            var cts = new CancellationTokenSource(TimeSpan.FromSeconds(300));
            try
            {
                // The first callback reports the final outcome; the second reports progress text
                // for the loading window.
                aiService.InitializeSFAIAsync(
                    async void (isSuccess, message) =>
                    {
                        try
                        {
                            // On failure the message is logged and shown, and result stays false.
                            if (!isSuccess)
                            {
                                _logger.Error($"SFAI初始化失败: {message}");
                                errorMessage = message;
                                Toast.Show(message);
                                return;
                            }

                            _logger.Info("SFAI初始化成功，开始初始化AI识别服务");
                            try
                            {
                                // Recognition is initialized for the vendor in the global AI
                                // recognize setting and raced against a 30-second delay; a timeout
                                // leaves result false.
                                var initTask = _aiRecogn.InitializeAsync(Pos.Instance.Data.AiRecognizeSetting.Vendor.ToString());
                                // 添加初始化超时处理
                                var timeoutTask = Task.Delay(30000);
                                if ((await Task.WhenAny(initTask, timeoutTask)) == timeoutTask)
                                {
                                    _logger.Warn("初始化AI识别服务超时");
                                    errorMessage = "初始化AI服务超时";
                                    result = false;
                                    return;
                                }

                                result = isSuccess;
                            }
                            catch (Exception ex)
                            {
                                _logger.Error($"初始化AI识别服务异常: {ex.Message}");
                                errorMessage = ex.Message;
                                result = false;
                            }
                        }
                        finally
                        {
                            // Set in finally so the polling loop ends on every exit path of the
                            // callback, including timeouts and exceptions.
                            completed = true;
                            // 确保在UI线程中关闭对话框
                            InvocationHelper.DispatchInUiThread(() =>
                            {
                                try
                                {
                                    loadingWindow?.Close();
                                }
                                catch
                                {
                                }
                            });
                        }
                    },
                    posses =>
                    {
                        // 确保UI更新在正确的线程中执行
                        InvocationHelper.DispatchInUiThread(() =>
                        {
                            try
                            {
                                // Each progress value replaces the window's tip text.
                                loadingWindow.Tip = posses.ToString();
                            }
                            catch
                            {
                            }
                        });
                    });

                // 在UI线程中显示对话框
                InvocationHelper.DispatchInUiThread(() => { loadingWindow.ShowDialogTopmost(); });

                // 等待初始化完成或超时
                var timeout = 0;
                // Polls every 100 ms for at most 600 rounds, about 60 seconds. The 300-second
                // token is also checked on each round.
                while (!completed && timeout < 600)
                {
                    Thread.Sleep(100);
                    timeout++;

                    if (cts.Token.IsCancellationRequested)
                    {
                        _logger.Error("SFAI加载超时");
                        Toast.Show("SFAI服务加载超时，请检查网络连接");
                        break;
                    }
                }

                // If the callback never finished, the window is closed here, and result keeps its
                // initial false.
                if (!completed)
                {
                    _logger.Warn("SFAI初始化未在规定时间内完成");

                    // 关闭加载对话框
                    InvocationHelper.DispatchInUiThread(() =>
                    {
                        try
                        {
                            loadingWindow?.Close();
                        }
                        catch
                        {
                        }
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, the window is closed, and false is returned.
                _logger.Error($"LoadSFAI异常: {ex.Message}", ex);
                // 确保在UI线程中关闭对话框
                InvocationHelper.DispatchInUiThread(() =>
                {
                    try
                    {
                        loadingWindow?.Close();
                    }
                    catch
                    {
                    }
                });
            }
            finally
            {
                cts?.Dispose();
            }

            return result;
        }

        /// <summary>
        /// 普通模式
        /// </summary>
        private async Task ActivateForNormal()
        {
            // 防止重复执行
            if (!_activationLock.Wait(0))
            {
                // Wait(0) does not block: if another activation holds the lock, this call returns
                // at once without any message.
                return; // 如果已有实例在执行，直接跳过
            }

            try
            {
                _logger.Info("开始尝试激活AI服务（普通模式）");
                // The archive is removed at the start of this flow, whereas the ObtaBex flow
                // removes it in finally.
                ClearSfAi();
                // 处理激活操作
                if (!EnsureAIServiceRunning())
                    return;
                LoadingWindowHelper.ShowLoading("激活中");
                using var cts = new CancellationTokenSource(TimeSpan.FromSeconds(180));
                // 检查是否已经激活
                if (await CheckActivationStatus(cts.Token))
                {
                    _logger.Info("AI服务已激活");
                    PayParameter.ShowAiSetting = true;
                    return;
                }
                // 获取激活码
                var res = await GetLicenceLogic(cts.Token);
                // The loading window is closed before manual entry because it would cover the
                // activation dialog.
                if (res == null)
                {
                    _logger.Error("接口获取激活码失败");
                    // 加载中toast会遮挡弹窗  所以主动关闭下
                    LoadingWindowHelper.CloseLoading();
                    await InputActinveCodeActive(cts);
                    return;
                }

                if (!res.success)
                {
                    _logger.Info(res.message);
                    LoadingWindowHelper.CloseLoading();
                    await InputActinveCodeActive(cts);
                    return;
                }
                // Reaching this point means the licence response succeeded; CheckAiActive then
                // checks the bind flag, the code and the remaining count.
                if (await CheckAiActive(res, cts))
                {
                    await ActiveAi(res, cts);
                }
            }
            catch (OperationCanceledException ex)
            {
                HandleActivationException(ex);
            }
            catch (Exception ex)
            {
                HandleActivationException(ex);
            }
            finally
            {
                // The lock is released only on paths that acquired it, since a failed Wait(0)
                // returned before the try.
                _activationLock.Release();
                LoadingWindowHelper.CloseLoading();
            }
        }

        /// <summary>
        /// 手动输入激活码
        /// </summary>
        private async Task InputActinveCodeActive(CancellationTokenSource cts)
        {
            // An empty result means RequestActivationCode already reset the business type, so
            // nothing more is done.
            string activationCode = RequestActivationCode();
            if (string.IsNullOrWhiteSpace(activationCode))
            {
                return;
            }

            // The final status is checked only after the code was accepted.
            if (await PerformActivation(activationCode, cts.Token))
            {
                await VerifyFinalActivationStatus(cts.Token);
            }
        }

        /// <summary>
        /// 请求激活码
        /// </summary>
        private string RequestActivationCode()
        {
            // The activation dialog sits on a frosted mask; a false dialog result counts as
            // cancellation.
            var activationView = GlobalContainer.Resolve<AIActivation>();
            activationView.TRegionManager = TRegionManager;

            //弹窗是毛玻璃蒙层
            if (Toast.ShowDialogTopmostMask(activationView) == false)
            {
                _logger.Info("用户取消激活");
                HandoverFailure();
                return string.Empty;
            }

            string activationCode = activationView.Activation;
            // A confirmed dialog with an empty code is treated like a cancellation, with a toast
            // explaining why.
            if (string.IsNullOrEmpty(activationCode))
            {
                _logger.Warn("激活码为空");
                Toast.Show("激活码不能为空");
                HandoverFailure();
                return string.Empty;
            }

            return activationCode;
        }

        /// <summary>
        /// 确保AI服务正在运行
        /// </summary>
        private bool EnsureAIServiceRunning()
        {
            // A running SFScalePlugin process is taken as proof the service is up, and LoadSFAI is
            // skipped.
            if (Process.GetProcessesByName("SFScalePlugin").Length != 0)
                return true;
            _logger.Info("启动食方的AI服务");
            if (!LoadSFAI())
            {
                _logger.Warn("启动服务失败");
                Toast.Show("启动服务失败");
                HandoverFailure();
                return false;
            }

            return true;
        }

        /// <summary>
        /// 检查激活状态
        /// </summary>
        private async Task<bool> CheckActivationStatus(CancellationToken token)
        {
            var isActivatedTask = _aiRecogn.IsActivated();
            // The delay is tied to the shared token, so once the 180-second budget is used up it
            // completes as cancelled and this is reported as a timeout.
            var timeoutTask = Task.Delay(5000, token);

            if (await Task.WhenAny(isActivatedTask, timeoutTask) == timeoutTask && token.IsCancellationRequested)
            {
                _logger.Warn("检查激活状态超时");
                Toast.Show("检查激活状态超时");
                HandoverFailure();
                return false;
            }

            // The status task's own result decides the outcome.
            return await isActivatedTask;
        }

        /// <summary>
        /// 执行激活
        /// </summary>
        private async Task<bool> PerformActivation(string activationCode, CancellationToken token)
        {
            _logger.Info("尝试激活");

            // Same timeout pattern as CheckActivationStatus: a 5-second delay linked to the shared
            // token.
            var activationTask = _aiRecogn.ActivateAsync(activationCode);
            var timeoutTask = Task.Delay(5000, token);

            if (await Task.WhenAny(activationTask, timeoutTask) == timeoutTask && token.IsCancellationRequested)
            {
                _logger.Warn("激活操作超时");
                Toast.Show("激活操作超时");
                HandoverFailure();
                return false;
            }

            var result = await activationTask;
            // A rejected code resets the business type; the caller then skips final verification.
            if (!result)
            {
                _logger.Warn("激活操作失败");
                HandoverFailure();
            }

            return result;
        }

        /// <summary>
        /// 验证最终激活状态
        /// </summary>
        private async Task<bool> VerifyFinalActivationStatus(CancellationToken token)
        {
            // Waits one second so the service can settle before activation is confirmed.
            await Task.Delay(1000);

            var finalCheckTask = _aiRecogn.IsActivated();
            var timeoutTask = Task.Delay(5000, token);

            if (await Task.WhenAny(finalCheckTask, timeoutTask) == timeoutTask && token.IsCancellationRequested)
            {
                _logger.Warn("最终状态检查超时");
                Toast.Show("最终状态检查超时");
                HandoverFailure();
                return false;
            }

            var finalStatus = await finalCheckTask;
            _logger.Info($"最终激活状态: {finalStatus}");
            // The toast reports the real status, and only a confirmed activation turns the AI
            // setting on.
            Toast.Show(finalStatus ? "激活成功" : "激活码错误或已失效");

            if (finalStatus)
            {
                PayParameter.ShowAiSetting = true;
            }
            else
            {
                HandoverFailure();
            }

            return true;
        }

        /// <summary>
        /// 处理激活异常
        /// </summary>
        private void HandleActivationException(Exception ex)
        {
            // The toast text is chosen by exception type: cancellation, timeout, HTTP failure, and
            // anything else as a wrong code. TaskCanceledException derives from
            // OperationCanceledException, so it gets the first message.
            _logger?.Error(ex, "AI激活过程中发生错误: " + ex.Message);
            var errorMessage = "";
            if (ex is OperationCanceledException)
            {
                errorMessage = "激活超时";
            }
            else if (ex is TimeoutException)
            {
                errorMessage = "操作超时";
            }
            else
            {
                errorMessage = ex is HttpRequestException ? "AI服务连接失败" : "激活码错误";
            }

            Toast.Show(errorMessage);
            HandoverFailure();
        }

        /// <summary>
        /// 激活AI
        /// </summary>
        /// <param name="res"></param>
        private async Task ActiveAi(BaseInternalResp res, CancellationTokenSource cts)
        {
            //云端返回的加密激活码需要自行解密
            var activationCode = res.DataObject.activationCode;
            // The cloud returns an encrypted code, which is decrypted with the POS token; the
            // decrypted text is what goes to PerformActivation.
            var encryptedCode = new CommonMethods().AESDecrypt(Common.Config.PosInfo.PosToken, activationCode);
            _logger.Info("接口返回激活码已解密");
            if (await PerformActivation(encryptedCode, cts.Token))
            {
                // The licence upload sends the original encrypted code. If it fails, that code is
                // stored under "AiActiveCode" so the state can be uploaded later.
                if (!await ApplyLicenceLogic(res.DataObject.activationCode))
                {
                    _logger.Warn("AI上传激活状态位置，激活状态将择机上传");
                    _dictionaryService.SaveConfig("AiActiveCode", res.DataObject.activationCode);
                }

                // Runs only after the service accepted the decrypted code.
                await VerifyFinalActivationStatus(cts.Token);
            }
        }

        /// <summary>
        /// 告知用户将消耗激活码去激活AI识别
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        private bool ActiveConfirm(int count)
        {
            // The remaining quota is formatted into the prompt, e.g. a count of 3 shows three
            // activations left; declining returns false.
            var result = CyMessageBox.Show(Strings.AIRecognitionActivationTitle,
                string.Format(Strings.AI识别额度提示, count),
                CyMessageBoxButton.OK,
                Strings.ActivateNowBtnText);
            return result;
        }

        /// <summary>
        /// 设置AI识别失败
        /// </summary>
        private void SetAiFail(string msg = "")
        {
            // Resets the business type before the blocking message box, so the UI already shows
            // the fallback while the box is open.
            _logger.Info(msg);
            HandoverFailure();
            CyMessageBox.Show(Strings.AIRecognitionActivationFailedTitle,
                Strings.ContactManagerTip, CyMessageBoxButton.OK, Strings.Common_GotIt);
        }

        /// <summary>
        /// 获取激活码
        /// </summary>
        /// <returns></returns>
        private async Task<BaseInternalResp> GetLicenceLogic(CancellationToken token = default)
        {
            try
            {
                // 添加超时控制
                var licenceTask = _aiRecogn.GetLicence();
                // The request is raced against 30 seconds; the delay is also linked to the
                // caller's token.
                var timeoutTask = Task.Delay(30000, token);

                // A timeout is thrown and then caught below, so callers get a failed response
                // object instead of an exception.
                if (await Task.WhenAny(licenceTask, timeoutTask) == timeoutTask)
                {
                    _logger.Warn("获取激活码超时");
                    throw new TimeoutException("获取激活码超时");
                }

                var result = await licenceTask;
                // An empty reply becomes an unsuccessful response rather than null.
                if (string.IsNullOrWhiteSpace(result))
                {
                    return new BaseInternalResp { success = false, message = "获取激活码失败" };
                }

                // The data field holds a second JSON layer, parsed into DataObject only when it is
                // non-empty.
                var res = result?.GetObject<BaseInternalResp>();
                if (!string.IsNullOrWhiteSpace(res?.data))
                {
                    res.DataObject = res.data.GetObject<AiCodeObject>();
                }

                return res;
            }
            catch (OperationCanceledException)
            {
                // Cancellation and timeout both return the same failed response message.
                _logger.Warn("获取激活码被取消");
                return new BaseInternalResp { success = false, message = "获取激活码超时" };
            }
            catch (TimeoutException ex)
            {
                _logger.Warn($"获取激活码超时: {ex.Message}");
                return new BaseInternalResp { success = false, message = "获取激活码超时" };
            }
        }

        /// <summary>
        /// 上传激活状态
        /// </summary>
        /// <param name="code"></param>
        private async Task<bool> ApplyLicenceLogic(string code)
        {
            var result1 = await _aiRecogn.ApplyLicence(code);
            // True only when the reply parses and reports success; a null or unparseable reply
            // counts as failure.
            return result1?.GetObject<AiReqBase>()?.success == true;
        }

        /// <summary>
        /// 检查AI激活状态
        /// </summary>
        /// <param name="res"></param>
        private async Task<bool> CheckAiActive(BaseInternalResp res, CancellationTokenSource cts)
        {
            // Each rejection path resets the business type, through SetAiFail (which also shows a
            // message box) or through HandoverFailure.
            if (!res.success)
            {
                SetAiFail(res.message);
                return false;
            }

            if (res.DataObject.isBind == 1)
            {
                // 提示激活
                if (!CyMessageBox.Show("AI识别开通", "您已具备开通条件，是否现在开通AI识别？", CyMessageBoxButton.OK, "现在激活"))
                {
                    HandoverFailure();
                    return false;
                }

                await ActiveAi(res, cts);
                return true;
            }

            if (string.IsNullOrWhiteSpace(res.DataObject.activationCode))
            {
                SetAiFail("激活码无效");
                return false;
            }

            // residualQuantity must parse as an integer and be above zero, e.g. "2" passes while
            // "0" or "x" fail.
            if (!int.TryParse(res.DataObject.residualQuantity, out int count))
            {
                SetAiFail("剩余激活次数异常");
                return false;
            }

            if (count <= 0)
            {
                SetAiFail("剩余激活次数不足");
                return false;
            }

            if (!ActiveConfirm(count))
            {
                HandoverFailure();
                return false;
            }

            // Reaching this point means a valid code, a positive count and the user's consent.
            return true;
        }

        #endregion
    }
}
