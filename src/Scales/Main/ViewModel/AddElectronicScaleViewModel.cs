/*
 * Runs the page where an electronic scale is chosen, found on a serial port, checked with a live
 * weight reading and then saved as the active configuration. On entry, OnNavigatedTo loads any
 * saved configuration into SaveEScaleData and shows its detail view. The brand template feeds
 * SelectedBrand and SelectedModel into InternalTestConnect, which runs TryScaleConnect off the UI
 * thread to try each port and model pair until one returns a positive, non-error reading. A found
 * scale is left running, and its OnWeightReceived events update Weight while the verify view is
 * open; VerifyMethod accepts the reading and SaveScaleConfiguration restarts the scale and stores
 * it. ScaleManager.Instance is one shared object, so probing, saving and deleting each stop
 * whatever scale it holds before going on. A separate chain of storyboards plays an intro
 * animation on the host control while no test has succeeded and no connection status is set.
 */
using HardwareDevice;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using HardwareDevice.Helper;
using NLog;
using Printer.HardwareDevice.Helper;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Cashier.Common.Share;
using Scales.Main.Common;
using Scales.Main.View;
using Scales.Main.Enums;
using Scales.Main.Model;
using Scales.Share.Enums;
using Scales.Share.Interface;
using Scales.Share.Share;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using static HardwareDevice.Core.WaringNotice;
using ScaleUnit = HardwareDevice.Common.Enums.ScaleUnit;


namespace Scales.Main.ViewModel
{
    /// <summary>
    /// Save, delete, close and unit navigation each end by closing AddElectronicScaleView in
    /// MainSecondRegion through NavigationTools.ClosePage with this class's region manager and
    /// event aggregator.
    /// </summary>
    public class AddElectronicScaleViewModel : BindableBase, INavigationAware
    {

        #region 字段



        /// <summary>
        /// Starts true, so the intro animation is shown until PlayIntroAnimation finds an earlier
        /// test success or a connection status other than None.
        /// </summary>
        private bool _showInitialAnimation = true;
        private readonly IRegionManager _regionManager;
        private readonly IEventAggregator _ea;
        private readonly IScaleOperate _scaleOperate;
        private readonly IScaleConfigService _scaleConfigService;
        private readonly IScaleCommunication _scaleCommunication;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Control whose Resources hold the HandFlash, HandFadeOut and BananaAppear storyboards.
        /// PlayIntroAnimation sets it, and every animation handler reads it.
        /// </summary>
        private UserControl _currentUserControl;
        /// <summary>
        /// PlayIntroAnimation's guard returns early while this is between 1 and MaxPlayCount - 1
        /// and a host control is already stored.
        /// </summary>
        private int _playCount = 0; // 当前动画播放次数
        private const int MaxPlayCount = 3; // 最大播放次数
        private bool _isTestSuccess;

        /// <summary>
        /// Key and label pairs from BaudRateHelper for the baud rate picker. SelectedBaudRate holds
        /// the key that goes into every EScaleConfig built on this page.
        /// </summary>
        private List<KeyValuePair<int, string>> _baudRateList = BaudRateHelper.GetBaudRateList();
        /// <summary>
        /// 9600 is used for probing and saving until OnNavigatedTo copies a saved BaudRate over it.
        /// </summary>
        private int _selectedBaudRate = 9600;
        private EScaleConfig _saveScaleConfig;
        private double _dynamicFontsize;
        private string _scene;
        private int _row = 1;
        private string _title;
        private ConnectStatus _scalesConnectStatus;
        private bool isSelectBrandTemplateVisible;
        private bool isShowVerifyWeighView;
        private bool _isConnectFailVisible;
        private bool _isEscaleDetailVisible;
        private EScaleBrand selectedBrand;
        private EScaleModel selectedModel;
        /// <summary>
        /// Working copy of brand, model, port and continuous flag for the scale being set up. Null
        /// means nothing has been chosen yet, and the SaveEScaleData getter creates an empty one on
        /// first read.
        /// </summary>
        private EScaleInfo _saveEScaleData;
        /// <summary>
        /// Snapshot of the configuration found when the page opened, filled by SaveOriData.
        /// </summary>
        private EScaleInfo _oriSaveEScaleData;
        private string _seletedBrandModelTxt;
        private string _selectedUnit;
        private bool isContinuousWeight;
        private ScaleUnit _oldUnit;
        private IReadOnlyList<EScaleModel> _selectScaleModels = Array.Empty<EScaleModel>();
        private bool _isSpecialLang;
        private string _connectText = string.Empty;
        private string _weight;
        private bool isPopOpen;
        /// <summary>
        /// Re-entry guard for SaveScaleConfiguration, which is async void and can be invoked again
        /// while it awaits StartAsync.
        /// </summary>
        private bool _isSaving;
        private DispatcherTimer _delayTimer; // 延迟计时器
        #endregion



        #region 属性

        public bool ShowInitialAnimation
        {
            get => _showInitialAnimation;
            set
            {
                if (_showInitialAnimation == value)
                {
                    return;
                }
                SetProperty(ref _showInitialAnimation, value);
            }
        }

        /// <summary>
        /// Private property that stores the animation host. Raising change for LoadDataCommand and
        /// EditCommand makes bindings read those getters again, and each read builds a new
        /// DelegateCommand.
        /// </summary>
        private UserControl _userControl
        {
            get => _currentUserControl;
            set
            {
                if (Equals(_currentUserControl, value))
                    return;

                _currentUserControl = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LoadDataCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EditCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(_userControl)));
            }
        }
        /// <summary>
        /// 测试是否成功
        /// </summary>
        public bool IsTestSuccess
        {
            get => _isTestSuccess;
            set
            {
                if (_isTestSuccess == value)
                    return;

                // Set true only by VerifyMethod after a positive weight. EditMethod and
                // OnNavFormScaleCheck reset it, and while it is true PlayIntroAnimation skips the
                // animation.
                SetProperty(ref _isTestSuccess, value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LoadDataCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EditCommand)));
            }
        }
        /// <summary>
        /// 波特率列表
        /// </summary>
        public List<KeyValuePair<int, string>> BaudRateList
        {
            get => _baudRateList;
            set
            {
                if (Equals(_baudRateList, value))
                    return;

                _baudRateList = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(BaudRateList)));
            }
        }

        public int SelectedBaudRate
        {
            get => _selectedBaudRate;
            set
            {
                if (_selectedBaudRate == value)
                    return;
                SetProperty(ref _selectedBaudRate, value);
            }
        }

        /// <summary>
        /// SaveScaleConfiguration and ContinuousWeightMethod write the backing field directly, so
        /// this setter's notifications are not raised on those paths.
        /// </summary>
        public EScaleConfig SaveScaleConfig
        {
            get => _saveScaleConfig;
            private set
            {
                if (Equals(_saveScaleConfig, value))
                    return;
                _saveScaleConfig = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContinuousWeightCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveScaleConfig)));
            }
        }

        public double DynamicFontsize
        {
            get
            {
                return _dynamicFontsize;
            }
            set
            {
                if (_dynamicFontsize == value) return;

                _dynamicFontsize = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(DynamicFontsize)));
            }
        }

        /// <summary>
        /// Scene and Row move the animation through its stages: an empty string and 1 at the start,
        /// "Scene1" after the hand fades, then "Scene2" and 2 after the banana appears.
        /// </summary>
        public string Scene
        {
            get => _scene;
            set
            {
                if (string.Equals(_scene, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _scene, value);
            }
        }

        public int Row
        {
            get => _row;
            set
            {
                if (_row == value)
                    return;
                SetProperty(ref _row, value);
            }
        }

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal))
                    return;
                _title = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Title)));
            }
        }

        /// <summary>
        /// None means not yet tested. OnNavigatedTo sets ConnectSuccess or ConnectFail from
        /// ScaleManager.Instance.IsConnect when a saved configuration exists, and EditMethod and
        /// DeleteScaleMethod set it back to None.
        /// </summary>
        public ConnectStatus ScalesConnectStatus
        {
            get => _scalesConnectStatus;
            set
            {
                if (_scalesConnectStatus == value)
                    return;
                SetProperty(ref _scalesConnectStatus, value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LoadDataCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(EditCommand)));
            }
        }

        public bool IsSelectBrandTemplateVisible
        {
            get => isSelectBrandTemplateVisible;
            set
            {
                if (isSelectBrandTemplateVisible == value)
                    return;
                SetProperty(ref isSelectBrandTemplateVisible, value);
            }
        }

        public bool IsShowVerifyWeighView
        {
            get => isShowVerifyWeighView;
            set
            {
                if (isShowVerifyWeighView == value)
                    return;
                SetProperty(ref isShowVerifyWeighView, value);
            }
        }

        public bool IsConnectFailVisible
        {
            get => _isConnectFailVisible;
            set
            {
                if (_isConnectFailVisible == value)
                    return;
                SetProperty(ref _isConnectFailVisible, value);
            }
        }

        public bool IsEscaleDetailVisible
        {
            get => _isEscaleDetailVisible;
            set
            {
                if (_isEscaleDetailVisible == value)
                    return;
                SetProperty(ref _isEscaleDetailVisible, value);
            }
        }

        /// <summary>
        /// Every brand mapped to its models. OpenSelectBrandTemp falls back to the first key when
        /// no scale has been chosen.
        /// </summary>
        public ReadOnlyDictionary<EScaleBrand, IReadOnlyList<EScaleModel>> BrandModelDict { get; }

        public IReadOnlyList<EScaleModel> SelectScaleModels
        {
            get => _selectScaleModels;
            private set
            {
                if (Equals(_selectScaleModels, value))
                    return;
                _selectScaleModels = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowBrandSelectCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectScaleModels)));
            }
        }

        /// <summary>
        /// Changing the brand refreshes SelectScaleModels and selects that brand's first model
        /// through OnSelectBrandChanged, so a specific model must be assigned after the brand, not
        /// before.
        /// </summary>
        public EScaleBrand SelectedBrand
        {
            get => selectedBrand;
            set
            {
                if (selectedBrand == value)
                    return;

                selectedBrand = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowBrandSelectCommand)));
                OnSelectBrandChanged();
                this.RaisePropertyChanged();
            }
        }

        public EScaleModel SelectedModel
        {
            get => selectedModel;
            set
            {
                if (selectedModel == value)
                    return;

                SetProperty(ref selectedModel, value);
            }
        }

        public EScaleInfo SaveEScaleData
        {
            get
            {
                // The getter creates an empty EScaleInfo on demand, so it never returns null. Code
                // that needs to know whether a scale was chosen checks _saveEScaleData instead, as
                // OpenSelectBrandTemp and SaveScaleConfiguration do.
                if (_saveEScaleData == null)
                {
                    _saveEScaleData = new EScaleInfo();
                }
                return _saveEScaleData;
            }
            set
            {
                if (Equals(_saveEScaleData, value))
                    return;
                _saveEScaleData = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowBrandSelectCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContinuousWeightCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SaveEScaleData)));
            }
        }

        public EScaleInfo OriSaveEScaleData
        {
            get => _oriSaveEScaleData;
            set
            {
                if (Equals(_oriSaveEScaleData, value))
                    return;
                _oriSaveEScaleData = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(OriSaveEScaleData)));
            }
        }

        /// <summary>
        /// Text in the form brand/model, set by SetSelectBrandModelTxt. A null or empty value tells
        /// CloseSelectBrandTemplate that nothing was chosen.
        /// </summary>
        public string SeletedBrandModelTxt
        {
            get => _seletedBrandModelTxt;
            set
            {
                if (string.Equals(_seletedBrandModelTxt, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _seletedBrandModelTxt, value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(CloseSelectBrandTemplateCommand)));
            }
        }

        /// <summary>
        /// Unit description from GetDesc. ScaleManager_OnWeightReceived uses it to convert each
        /// incoming reading.
        /// </summary>
        public string SelectedUnit
        {
            get => _selectedUnit;
            set
            {
                if (string.Equals(_selectedUnit, value, StringComparison.Ordinal))
                    return;
                SetProperty(ref _selectedUnit, value);
            }
        }

        public bool IsContinuousWeight
        {
            get
            {
                return isContinuousWeight;
            }
            set
            {
                if (isContinuousWeight == value) return;

                //判断是否能开启连续秤重
                if (value && !Validate())
                {
                    // When enabling is refused, the field stays unchanged, but a change
                    // notification is still raised so a bound toggle goes back to the stored
                    // value.
                    this.RaisePropertyChanged();
                    ScaleToast.Show("连续称重无法与AI识别同时开启", ToastImageType.Warning);

                }
                else
                {
                    // Turning the flag off is always accepted, because only a true value goes
                    // through Validate.
                    isContinuousWeight = value;
                    OnPropertyChanged(new PropertyChangedEventArgs(nameof(ContinuousWeightCommand)));
                    //直接触发属性通知，
                    this.RaisePropertyChanged();
                }
            }
        }

        public ScaleUnit OldUnit
        {
            get => _oldUnit;
            set
            {
                if (_oldUnit == value)
                    return;
                _oldUnit = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(OldUnit)));
            }
        }

        //判断是否能开启连续秤重
        private bool Validate()
        {
            // Returns false while AI recognition is open on _scaleCommunication and true
            // otherwise, which blocks turning on continuous weighing at the same time.
            return _scaleCommunication.IsOpenAi ? false : true;
        }

        public string ConnectText
        {
            get
            {
                return _connectText;
            }
            set
            {
                if (string.Equals(_connectText, value, StringComparison.Ordinal)) return;
                SetProperty(ref _connectText, value);
            }
        }

        public bool IsSpecialLang
        {
            get
            {
                return _isSpecialLang;
            }
            set
            {
                if (_isSpecialLang == value)
                    return;
                _isSpecialLang = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(IsSpecialLang)));
            }
        }

        public string Weight
        {
            get => _weight;
            set
            {
                if (string.Equals(_weight, value, StringComparison.Ordinal)) return;
                SetProperty(ref _weight, value);
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(GoToUseCommand)));
            }
        }

        public bool IsPopOpen
        {
            get => isPopOpen;
            set
            {
                if (isPopOpen == value)
                    return;
                SetProperty(ref isPopOpen, value);
            }
        }

        #endregion


        #region 命令

        /// <summary>
        /// Like every command in this class, this getter builds a new DelegateCommand on each read,
        /// which is why the property setters raise change notifications for command names.
        /// </summary>
        public ICommand ShowBrandSelectCommand => new DelegateCommand(OpenSelectBrandTemp);

        public ICommand DeleteCommand => new DelegateCommand(DeleteScaleMethod);

        public ICommand CloseSelectBrandTemplateCommand => new DelegateCommand(CloseSelectBrandTemplate);

        public ICommand CloseVerifyTemplateCommand => new DelegateCommand(CloseVerify);

        public ICommand ToNavigateUnitCommand => new DelegateCommand(ToNavigateUnit);

        private void ToNavigateUnit()
        {
            // Closes this page in MainSecondRegion first, then publishes ToNavigateUnit with no
            // payload.
            NavigationTools.ClosePage(RegionNames.MainSecondRegion, nameof(AddElectronicScaleView), _regionManager, _ea);
            _ea.GetEvent<ToNavigateUnit>().Publish();
        }

        public ICommand LoadDataCommand => new DelegateCommand<UserControl>(PlayIntroAnimation);

        public ICommand CloseCommand => new DelegateCommand(() =>
                                                {
                                                    // UpdateScaleStatusEvent is published, with no
                                                    // payload, before the page closes.
                                                    _ea.GetEvent<UpdateScaleStatusEvent>().Publish();
                                                    NavigationTools.ClosePage(RegionNames.MainSecondRegion, nameof(AddElectronicScaleView), _regionManager, _ea);
                                                });

        public ICommand SaveCommand => new DelegateCommand(SaveScaleConfiguration);

        public ICommand TryConnectCmd => new DelegateCommand(async () =>
                                                                {
                                                                    // The async lambda runs as async void inside
                                                                    // DelegateCommand. Failures are handled by the catch
                                                                    // in InternalTestConnect.
                                                                    await TestScaleConnectionAsync();
                                                                });

        public ICommand CloseConnectFailCmd => new DelegateCommand(() =>
                                                                    {
                                                                        IsConnectFailVisible = false;
                                                                    });
        public ICommand CloseConnectFailToMainViewCmd => new DelegateCommand(() =>
                                                                                {
                                                                                    // Hides both the failure dialog and the brand
                                                                                    // template, leaving only the main view of this page.
                                                                                    IsConnectFailVisible = false;
                                                                                    IsSelectBrandTemplateVisible = false;
                                                                                });

        public ICommand RetryConnectCmd => new DelegateCommand(async () =>
                                                                {
                                                                    await RetryConnect();
                                                                });
        public ICommand RetryGetWeighCommand => new DelegateCommand(async () =>
                                                                    {
                                                                        // Moves to the next model of the current brand and
                                                                        // probes again.
                                                                        await RetryGetWeightMethodAsync();
                                                                    });

        public ICommand EditCommand => new DelegateCommand(EditMethod);

        public ICommand GoToUseCommand => new DelegateCommand(VerifyMethod);
        public ICommand ContinuousWeightCommand => new DelegateCommand(ContinuousWeightMethod);
        #endregion





        public AddElectronicScaleViewModel(IRegionManager regionManager, IScaleConfigService ScaleConfigService, IEventAggregator eventAggregator, IScaleCommunication scaleCommunication, IScaleOperate scaleOperate)
        {
            _ea = eventAggregator;
            _regionManager = regionManager;
            _scaleOperate = scaleOperate;
            _scaleCommunication = scaleCommunication;
            _scaleConfigService = ScaleConfigService;
            // Built once per instance. Because IsNavigationTarget returns false, Prism does not
            // reuse an existing view for this navigation.
            BrandModelDict = EScaleBrandEScaleModelMapper.GetAllBrandToModelsMapping();
            IsSpecialLang = LocalizationHelper.IsSpecialLanguage();
            // Font size is 14 for special languages and 18 otherwise, set only here.
            DynamicFontsize = LocalizationHelper.IsSpecialLanguage() ? 14 : 18;
        }

        private void OnSelectBrandChanged()
        {
            // Any brand change lands here, so the model list and the first model always match the
            // brand that is now selected.
            SelectScaleModels = EScaleBrandEScaleModelMapper.GetEScaleModelsByEScaleBrand(SelectedBrand);
            SelectedModel = SelectScaleModels.FirstOrDefault();
        }

        /// <summary>
        /// 变更值
        /// </summary>
        private void EditMethod()
        {
            // Returns to the untested state and then restarts the intro animation on the stored
            // control. PlayIntroAnimation plays it because IsTestSuccess is now false and the
            // status is None.
            IsEscaleDetailVisible = false;
            IsTestSuccess = false;
            ScalesConnectStatus = ConnectStatus.None;
            PlayIntroAnimation(_userControl);
        }

        /// <summary>
        /// 重新连接
        /// </summary>
        /// <returns></returns>
        private async Task RetryConnect()
        {
            await TestScaleConnectionAsync();
        }

        /// <summary>
        /// 打开品牌选择模板
        /// </summary>
        private void OpenSelectBrandTemp()
        {
            // Checks the field rather than SaveEScaleData, whose getter would create an empty
            // instance and make this branch unreachable.
            if (_saveEScaleData == null)
            {
                // With no chosen scale, the first brand in the mapping and its first model are
                // selected.
                SelectedBrand = BrandModelDict.First().Key;
                SelectScaleModels = EScaleBrandEScaleModelMapper.GetEScaleModelsByEScaleBrand(SelectedBrand);
                SelectedModel = SelectScaleModels.FirstOrDefault();
            }
            else
            {
                if (EScaleBrandEScaleModelMapper.IsOther(SaveEScaleData.Brand))
                {
                    // 当品牌属于特殊类别 强制设为 Other + ZN_D2008A
                    SelectedBrand = EScaleBrand.Other;
                    // SelectedModel is assigned after SelectedBrand because the brand setter has
                    // already selected the brand's first model.
                    SelectScaleModels = EScaleBrandEScaleModelMapper.GetEScaleModelsByEScaleBrand(SelectedBrand);
                    SelectedModel = EScaleModel.ZN_D2008A;
                }
                else
                {
                    SelectedBrand = _saveEScaleData.Brand;
                    SelectScaleModels = EScaleBrandEScaleModelMapper.GetEScaleModelsByEScaleBrand(SelectedBrand);
                    // Restores the saved model after the brand setter has picked that brand's
                    // first model.
                    SelectedModel = _saveEScaleData.Model;
                }
            }

            // Shows the template and closes the popup. CloseSelectBrandTemplate reopens the popup
            // if no brand/model text is set when the template closes.
            IsSelectBrandTemplateVisible = true;
            IsPopOpen = false;
        }

        /// <summary>
        /// 关闭品牌选择模板
        /// </summary>
        private void CloseSelectBrandTemplate()
        {
            IsSelectBrandTemplateVisible = false;
            if (string.IsNullOrEmpty(SeletedBrandModelTxt))
            {
                //返回选择模板的时候如果没有选择展开
                IsPopOpen = true;
            }
        }

        /// <summary>
        /// 获取当前电子秤型号的下一个信号
        /// </summary>
        /// <param name="models"></param>
        /// <param name="currentModel"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException"></exception>
        private EScaleModel GetNextModel(IReadOnlyList<EScaleModel> models, EScaleModel currentModel)
        {
            // An empty or null list throws, and RetryGetWeightMethodAsync does not catch this.
            if (models == null || models.Count == 0)
                throw new InvalidOperationException("集合不能为空");
            // Checks SelectScaleModels, the same list RetryGetWeightMethodAsync passes in as
            // models, so a brand with a single model retries that same model.
            if (SelectScaleModels.Count == 1)
            {
                return currentModel;
            }
            // 查找当前型号的索引
            var currentIndex = models.Select((model, index) => new { model, index }).FirstOrDefault(x => EqualityComparer<EScaleModel>.Default.Equals(x.model, currentModel))?.index ?? -1;

            // 如果未找到，返回第一个
            if (currentIndex == -1)
                return models[0];

            // 计算下一个索引（循环）
            var nextIndex = (currentIndex + 1) % models.Count;

            // Wraps around. For models [A, B, C] and current C, index 2 gives (2 + 1) % 3 = 0 and
            // returns A. A current model that is not in the list also returns A.
            return models[nextIndex];
        }


        private async Task RetryGetWeightMethodAsync()
        {
            // 获取下一个型号
            EScaleModel nextModel = GetNextModel(SelectScaleModels, SaveEScaleData.Model);
            // The new model is stored before testing so a further retry continues from it. Passing
            // true to InternalTestConnect suppresses the connected toast, and a failed probe there
            // sets SaveEScaleData to null.
            SaveEScaleData.Model = nextModel;
            // 使用下一个型号进行测试连接
            await InternalTestConnect(SaveEScaleData.Brand, SaveEScaleData.Model, true);
        }
        /// <summary>
        /// 删除电子秤
        /// </summary>
        private void DeleteScaleMethod()
        {
            // 弹出二次确认框
            var isConfirmed = _scaleOperate.ShowTip(LocalizationHelper.GetString("Scale_ConfirmDeleteScale"),
            "",
                LocalizationHelper.GetString("Common_Cancel"),
                LocalizationHelper.GetString("Scale_ConfirmDelete"));

            // A false result from ShowTip leaves the stored configuration and every field
            // untouched.
            if (!isConfirmed)
            {
                return; // 用户取消删除
            }
            // Deletes the stored configuration, then clears each in-memory trace of it: status,
            // working and original data, display text, detail view and the continuous flag.
            _scaleConfigService.DeleteEScaleConfig();
            ScalesConnectStatus = ConnectStatus.None;
            SaveEScaleData = null;
            OriSaveEScaleData = null;
            SeletedBrandModelTxt = null;
            IsEscaleDetailVisible = false;
            // Setting false does not go through Validate, so this always takes effect even while
            // AI recognition is open.
            IsContinuousWeight = false;
            // 关闭电子秤连续秤重配置
            ScaleManager.Instance.SetConfig(false);
            //发送电子秤停用事件
            _ea.GetEvent<StopScaleEvent>().Publish();
            // Continuous weighing is switched off and StopScaleEvent is published before the page
            // closes.
            NavigationTools.ClosePage(RegionNames.MainSecondRegion, nameof(AddElectronicScaleView), _regionManager, _ea);
        }

        /// <summary>
        /// 保存配置
        /// </summary>
        private async void SaveScaleConfiguration()
        {
            // A second invocation while a save is still awaiting returns at once, so a double
            // click cannot start two scales.
            if (_isSaving)
            {
                return;
            }

            _isSaving = true;

            try
            {
                // Checks the field so a scale that was never chosen gets a warning instead of an
                // empty EScaleInfo being saved.
                if (_saveEScaleData == null)
                {
                    ScaleToast.Show(LocalizationHelper.GetString("Scale_SelectBrand"), ToastImageType.Warning);
                    return;
                }

                // Writes the backing field directly, so SaveScaleConfig raises no change
                // notifications here. The baud rate comes from the page, not from SaveEScaleData.
                _saveScaleConfig = new EScaleConfig()
                {
                    Brand = SaveEScaleData.Brand,
                    Model = SaveEScaleData.Model,
                    IsEnableContinuousWeighing = IsContinuousWeight,
                    PortName = SaveEScaleData.PortName,
                    BaudRate = SelectedBaudRate
                };


                //先停用当前连接的电子秤
                ScaleManager.Instance.Stop();
                // Restarts with the unit saved in the config service, the same unit
                // TryScaleConnect probes with.
                var unit = _scaleConfigService.GetSavedUnit();
                ScaleManager.Instance.CreateScale(_saveScaleConfig);
                // Nothing is stored unless StartAsync completes and IsConnect is true afterwards.
                // On failure, the configuration saved earlier stays as it was.
                await ScaleManager.Instance.StartAsync(unit);

                // ✅ 连接失败就提示失败
                if (!ScaleManager.Instance.IsConnect)
                {
                    ScaleToast.Show("电子秤连接失败", ToastImageType.Error);
                    return;
                }

                // The flag is copied to the working data and applied to ScaleManager before
                // saving, so the running scale and the stored configuration agree.
                SaveEScaleData.IsContinuousWeight = IsContinuousWeight;
                // 启用电子秤连续秤重配置
                ScaleManager.Instance.SetConfig(IsContinuousWeight);
                _scaleConfigService.SaveScaleConfigurations(_saveScaleConfig);

                // 发送电子秤连接事件
                ScaleToast.Show("电子秤连接并保存", ToastImageType.Success);
                // StartScaleEvent is published only after a successful save, and then the page
                // closes.
                _ea.GetEvent<StartScaleEvent>().Publish();
                NavigationTools.ClosePage(RegionNames.MainSecondRegion, nameof(AddElectronicScaleView), _regionManager, _ea);
            }
            catch (Exception ex)
            {
                // Any exception from stopping, creating, starting or saving ends here with an
                // error toast, and no event is published.
                _logger.Error($"保存电子秤配置失败{ex}");
                ScaleToast.Show("电子秤连接失败", ToastImageType.Error);
            }
            finally
            {
                // Cleared in finally so that early returns and exceptions both release the guard.
                _isSaving = false;
            }

        }
        #region 进入手推车动画
        private void PlayIntroAnimation(UserControl uc)
        {

            // 防止快速切换导致动画冲突
            if (_userControl != null && _playCount > 0 && _playCount < MaxPlayCount)
            {
                return;
            }

            // Storing the control raises command notifications through the _userControl setter
            // before the count is reset.
            _userControl = uc;
            _playCount = 0; // 重置计数

            //如果已经连接过或者已经测试成功了 不要展示动画
            if (IsTestSuccess || ScalesConnectStatus != ConnectStatus.None)
            {
                ShowInitialAnimation = false;
                return;
            }
            // Reached only for an untested page with status None. The cycle plays once per call,
            // because OnBananaCompleted ends it.
            ShowInitialAnimation = true;
            StartAnimationCycle();
        }

        private void StartAnimationCycle()
        {
            // With no host control there are no storyboards to look up, so the cycle is skipped.
            if (_userControl == null)
            {
                return;
            }

            // 获取动画资源
            var handFlash = (Storyboard)_userControl.Resources["HandFlash"];
            var handFadeOut = (Storyboard)_userControl.Resources["HandFadeOut"];
            var bananaAppear = (Storyboard)_userControl.Resources["BananaAppear"];

            // 解除旧的订阅，避免重复订阅
            handFlash.Completed -= OnHandCompleted;
            handFadeOut.Completed -= OnHandFadeOutCompleted;
            bananaAppear.Completed -= OnBananaCompleted;

            // 重新订阅事件
            handFlash.Completed += OnHandCompleted;
            handFadeOut.Completed += OnHandFadeOutCompleted;
            bananaAppear.Completed += OnBananaCompleted;

            // 重置场景
            Row = 1;
            Scene = "";

            // 启动手部闪动动画
            handFlash.Begin();
        }

        /// <summary>
        /// 手部闪动动画完成 → 准备开始淡出
        /// </summary>
        private void OnHandCompleted(object sender, EventArgs e)
        {
            // 这里直接执行淡出动画
            ((Storyboard)_userControl.Resources["HandFadeOut"]).Begin();
        }

        /// <summary>
        /// 手部淡出动画完成 → 香蕉出现
        /// </summary>
        private void OnHandFadeOutCompleted(object sender, EventArgs e)
        {
            // Second link of the chain started by StartAnimationCycle: the HandFlash completion
            // starts HandFadeOut, and the HandFadeOut completion arrives here.
            Scene = "Scene1";

            // 开始播放香蕉出现动画
            ((Storyboard)_userControl.Resources["BananaAppear"]).Begin();
        }

        /// <summary>
        /// 香蕉动画完成 → 结束循环
        /// </summary>
        private void OnBananaCompleted(object sender, EventArgs e)
        {
            // 创建延迟计时器，并保存到字段变量
            _delayTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromSeconds(0.8)
            };
            _delayTimer.Start();

            // Final stage values. Scene2 and Row 2 stay until StartAnimationCycle sets them back
            // to an empty string and 1.
            Scene = "Scene2";
            Row = 2;
            _playCount++;

            CleanupAnimation();
        }

        private void CleanupAnimation()
        {
            // Stops and drops any delay timer and sets the play count back to zero, so
            // PlayIntroAnimation's guard lets the next call through.
            _delayTimer?.Stop();
            _delayTimer = null;
            _playCount = 0; //重置计数
        }
        #endregion

        /// <summary>
        /// 测试电子秤连接
        /// </summary>
        private async Task TestScaleConnectionAsync()
        {
            // Probes with the brand and model currently selected in the template, not with
            // SaveEScaleData.
            await InternalTestConnect(SelectedBrand, SelectedModel);
        }
        /// <summary>
        /// 核心连接逻辑
        /// </summary>
        /// <param name="EscaleBrand">电子秤品牌</param>
        /// <param name="EscaleModel">电子秤型号</param>
        /// <param name="isReTryConnect">是否是重连操作</param>
        /// <returns></returns>
        private async Task InternalTestConnect(EScaleBrand EscaleBrand, EScaleModel EscaleModel, bool isReTryConnect = false)
        {
            // A loading toast covers the whole probe, which can take several seconds per
            // candidate.
            ScaleToast.ShowLoading(LocalizationHelper.GetString("Scale_ConnectLoading"));
            try
            {
                // TryScaleConnect runs on the thread pool so that port probing and its delays do
                // not block the UI. The bound properties below are set after the await.
                var (success, com, weight, connectedBrand, connectedModel) = await Task.Run(() => TryScaleConnect(EscaleBrand, EscaleModel));
                ScaleToast.CloseLoading();

                if (!success)
                {
                    // On failure, the working data and display text are cleared, the verify view
                    // hides and the failure dialog opens. The brand and model in the tuple are not
                    // read on this path.
                    SaveEScaleData = null;
                    SeletedBrandModelTxt = null;
                    IsShowVerifyWeighView = false;
                    IsConnectFailVisible = true;
                    return;
                }

                // On success, brand and model come from the candidate that answered. These can
                // differ from the requested pair when Other made TryScaleConnect try several
                // brands.
                SaveEScaleData.Brand = connectedBrand;
                SaveEScaleData.Model = connectedModel;
                SaveEScaleData.PortName = com;

                // 如果是 "其他" 品牌，更新显示
                SetSelectBrandModelTxt(connectedBrand, connectedModel);

                // Retries from RetryGetWeightMethodAsync pass true and skip this toast.
                if (!isReTryConnect)
                {
                    ScaleToast.Show(LocalizationHelper.GetString("Scale_EScaleConnected"), ToastImageType.Success);
                }

                // The found scale is still running, so OnNavToScaleCheck can show the first weight
                // and subscribe to live readings.
                OnNavToScaleCheck(com, weight);
                IsConnectFailVisible = false;
            }
            catch (Exception ex)
            {
                // Exceptions are reported through NoticeMSgAsync rather than the failure dialog.
                // The finally block closes the loading toast on every path.
                NoticeMSgAsync("Scale connect error..." + ex.Message);
            }
            finally
            {
                ScaleToast.CloseLoading();
            }
        }

        /// <summary>
        /// 核心处理逻辑
        /// </summary>
        /// <param name="EscaleBrand">电子秤品牌</param>
        /// <param name="EscaleModel">电子秤型号</param>
        /// <returns></returns>
        private async Task<(bool Success, string Com, decimal Weight, EScaleBrand ConnectBrand, EScaleModel ConnectModel)> TryScaleConnect(EScaleBrand EscaleBrand, EScaleModel EscaleModel)
        {
            // Probing uses the unit saved in the config service, the same one
            // SaveScaleConfiguration starts with.
            var weightUnit = _scaleConfigService.GetSavedUnit();
            var allCom = SerialPortHelper.GetAllComPorts();
            // With no ports there is nothing to try. The failure tuple carries Other and ZN_D2008A
            // in the brand and model slots.
            if (allCom == null || !allCom.Any())
            {
                return (false, string.Empty, 0m, EScaleBrand.Other, EScaleModel.ZN_D2008A);
            }
            _logger.Info($"检测到COM数量{allCom.Count()}");
            bool isConnected = false;
            //在测试之前停用电子秤
            ScaleManager.Instance.Stop();
            // Stays empty unless the requested brand is Other. In that case BuildComBrandModelList
            // expands each port into every pair this dictionary lists.
            Dictionary<EScaleBrand, List<EScaleModel>> otherDic = new Dictionary<EScaleBrand, List<EScaleModel>>();
            //如果是Other，直接获取全部支持的电子秤品牌
            if (EscaleBrand == EScaleBrand.Other)
            {
                otherDic = EScaleBrandEScaleModelMapper.GetOtherAllScales();
            }
            // Candidates are tried in list order, so every pair for the first port is tried before
            // the second port.
            var comBrandModelList = BuildComBrandModelList(allCom, EscaleBrand, EscaleModel, otherDic);
            foreach (var comBrandModel in comBrandModelList)
            {
                try
                {
                    // Each candidate gets its own config with the page's SelectedBaudRate. Probing
                    // never varies the baud rate.
                    var scaleConfig = new EScaleConfig()
                    {
                        Brand = comBrandModel.Brand,
                        Model = comBrandModel.Model,
                        PortName = comBrandModel.Com,
                        BaudRate = SelectedBaudRate
                    };

                    ScaleManager.Instance.CreateScale(scaleConfig);
                    bool isConnect = await ScaleManager.Instance.StartAsync(weightUnit);
                    if (!isConnect)
                    {
                        //如果连接失败就释放资源 包括串口资源
                        ScaleManager.Instance.Stop();
                        // When StartAsync reports no connection, the candidate is stopped and
                        // skipped without the warm-up or the read.
                        continue;
                    }
                    _logger.Info($"电子秤：{comBrandModel.Brand}/{comBrandModel.Model}创建成功");
                    // 给电子秤预热 ，否则买到的数据可能为0
                    await Task.Delay(1500);
                    var ScaleWeightData = await ScaleManager.Instance.GetWeightAsync();
                    _logger.Info($"{comBrandModel.Com}读到串口数据NetWeight={ScaleWeightData.NetWeight},Status={ScaleWeightData.Status},TWeight=,{ScaleWeightData.TWeight}");
                    // A candidate counts as found only when a reading came back, its net weight is
                    // above zero and its status is not Error. An empty scale reads zero and
                    // is rejected, so an item must be on the scale while probing.
                    if (ScaleWeightData != null && ScaleWeightData.NetWeight > 0 && !ScaleWeightData.Status.Equals(WeightStatusNew.Error))
                    {
                        // The flag is set before returning so the finally block does not stop the
                        // scale that was just found.
                        isConnected = true;
                        return (true, comBrandModel.Com, ScaleWeightData.NetWeight, comBrandModel.Brand, comBrandModel.Model);
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "电子秤尝试连接COM口" + comBrandModel.Com + "失败");
                }
                finally
                {
                    // Every candidate that is not accepted is stopped before the next one is
                    // tried: no connection, a zero or error reading, or an exception.
                    if (!isConnected)
                    {
                        ScaleManager.Instance.Stop();
                    }
                }
                // A pause between candidates, which a match skips because that path returns. With
                // three ports and one pair each, a connected but empty scale costs about 1.5 s of
                // warm-up per port plus 0.5 s between ports.
                await Task.Delay(500);
            }
            // Reached only when every candidate was rejected or threw.
            _logger.Warn("所有COM口都无法打开成功");
            return (false, string.Empty, 0m, EScaleBrand.Other, EScaleModel.ZN_D2008A);
        }


        /// <summary>
        /// One probing candidate: a port name together with the brand and model to try on it.
        /// </summary>
        public record ComBrandModel
        {
            public string Com { get; set; }
            public EScaleBrand Brand { get; set; }
            public EScaleModel Model { get; set; }
        }

        /// <summary>
        /// Builds the ordered candidate list that TryScaleConnect walks, either one entry per port
        /// or a full expansion per port for Other.
        /// </summary>
        private List<ComBrandModel> BuildComBrandModelList(IEnumerable<string> allCom, EScaleBrand EscaleBrand, EScaleModel EscaleModel,
                Dictionary<EScaleBrand, List<EScaleModel>> otherDic)
        {
            List<ComBrandModel> comBrandModelList = new List<ComBrandModel>();
            foreach (var com in allCom)
            {
                //如果是Other 那么把以上三种的模型循环放入连接
                if (otherDic.Any() && EscaleBrand == EScaleBrand.Other)
                {
                    // For Other, each port gets every brand and model in otherDic. For example,
                    // two ports and a dictionary of one brand with 3 models and one brand with 1
                    // model give 2 × 4 = 8 candidates, with the first port's four first.
                    foreach (var item in otherDic)
                    {
                        foreach (var model in item.Value)
                        {
                            var comBrandModel = new ComBrandModel();
                            comBrandModel.Com = com;
                            comBrandModel.Brand = item.Key;
                            comBrandModel.Model = model;
                            comBrandModelList.Add(comBrandModel);
                        }
                    }
                }
                else
                {
                    // Also used when the brand is Other but otherDic is empty, which gives one
                    // Other candidate with EscaleModel per port.
                    var comBrandModel = new ComBrandModel();
                    comBrandModel.Com = com;
                    comBrandModel.Brand = EscaleBrand;
                    comBrandModel.Model = EscaleModel;
                    comBrandModelList.Add(comBrandModel);
                }
            }
            return comBrandModelList;
        }


        private void SaveOriData(EScaleConfig config)
        {
            // The brand is derived from the model through the mapper rather than read from
            // config.Brand, the same way OnNavigatedTo fills SaveEScaleData.
            OriSaveEScaleData = new EScaleInfo()
            {
                Model = config.Model,
                Brand = EScaleBrandEScaleModelMapper.GetEScaleBrandByEScaleModel(config.Model),
                PortName = config.PortName,
                IsContinuousWeight = config.IsEnableContinuousWeighing,
            };
        }
        private void OnNavToScaleCheck(string ComInfo, decimal Weight)
        {
            // Shows the reading from the probe right away. Later values arrive through
            // ScaleManager_OnWeightReceived.
            this.Weight = Weight.ToString();
            IsShowVerifyWeighView = true;
            // Removing the handler before adding it keeps a single subscription when the verify
            // view is opened more than once.
            ScaleManager.Instance.OnWeightReceived -= ScaleManager_OnWeightReceived;
            ScaleManager.Instance.OnWeightReceived += ScaleManager_OnWeightReceived;

        }
        private void ScaleManager_OnWeightReceived(ScaleWeightData data)
        {
            // 在UI线程执行界面更新
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // 处理净重数据
                var NetWeight = data.NetWeight * SelectedUnit.GetRatio(ScaleUnit.kg.GetDesc());
                // The net weight is multiplied by the ratio GetRatio gives for SelectedUnit
                // against kg's description, so Weight follows the page's unit. The Weight setter
                // also refreshes GoToUseCommand.
                Weight = NetWeight.ToString();
            }), DispatcherPriority.ContextIdle);
        }
        private void CloseVerify()
        {
            // Closing the verify view without accepting discards the chosen scale and stops it.
            OnNavFormScaleCheck(true);
        }

        private void VerifyMethod()
        {
            // Accepts only a positive decimal. "0.35" passes, while null, blank, "abc", "0" or
            // "-1" show the put-on-scale message and keep the verify view open.
            if (string.IsNullOrWhiteSpace(Weight) || !decimal.TryParse(Weight, out decimal weight) || weight <= 0)
            {
                ScaleToast.Show(LocalizationHelper.GetString("Scale_SetOnScale"), ToastImageType.Error);
                return;
            }
            // OnNavFormScaleCheck unsubscribes and sets IsTestSuccess to false, so the success
            // flag must be set after this call.
            OnNavFormScaleCheck();
            // 设置为已成功
            IsTestSuccess = true;
            IsSelectBrandTemplateVisible = false;
            IsPopOpen = false;
        }

        private void OnNavFormScaleCheck(bool isClose = false)
        {
            // Unsubscribing first keeps live readings from writing Weight again after it is
            // cleared below.
            ScaleManager.Instance.OnWeightReceived -= ScaleManager_OnWeightReceived;
            if (isClose)
            {
                // Only the close path discards the working data and stops the scale. Acceptance
                // keeps both for SaveScaleConfiguration.
                SaveEScaleData = null;
                SeletedBrandModelTxt = null;
                //此时电子秤一定是非连接状态 停止电子秤的连接
                ScaleManager.Instance.Stop();
            }
            IsShowVerifyWeighView = false;
            IsTestSuccess = false;
            Weight = null;
        }

        private void ContinuousWeightMethod()
        {
            // Applies the toggle at once: it copies the flag to the working data, tells
            // ScaleManager and stores a config rebuilt from SaveEScaleData with the page's baud
            // rate, without restarting the scale.
            SaveEScaleData.IsContinuousWeight = IsContinuousWeight;
            // 启用电子秤连续秤重配置
            ScaleManager.Instance.SetConfig(IsContinuousWeight);
            _saveScaleConfig = new EScaleConfig()
            {
                Brand = SaveEScaleData.Brand,
                Model = SaveEScaleData.Model,
                IsEnableContinuousWeighing = SaveEScaleData.IsContinuousWeight,
                PortName = SaveEScaleData.PortName,
                BaudRate = SelectedBaudRate
            };
            _scaleConfigService.SaveScaleConfigurations(_saveScaleConfig);
        }
        #region 进出页面赋值与清空

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Unit and title are set on every entry, whether or not a scale is configured.
            var unit = _scaleConfigService.GetSavedUnit();
            SelectedUnit = unit.GetDesc();//默认值
            Title = LocalizationHelper.GetString("Scale_EleScale");//默认标题
            // 获取并设置默认配置
            var config = _scaleConfigService.GetScaleConfig();
            // A model value of 0 counts as no saved configuration. Then only the unit, the title
            // and the popup are set.
            if (config != null && config.Model != (EScaleModel)0)
            {
                SaveEScaleData.Model = config.Model;
                // The brand is derived from the model, not read from config.Brand, so the mapper
                // decides which brand is shown.
                SaveEScaleData.Brand = EScaleBrandEScaleModelMapper.GetEScaleBrandByEScaleModel(config.Model);
                SaveEScaleData.PortName = config.PortName;
                SetSelectBrandModelTxt(SaveEScaleData.Brand, SaveEScaleData.Model);
                // This goes through the IsContinuousWeight setter, so a saved true is refused,
                // with a warning toast, while AI recognition is open.
                IsContinuousWeight = config.IsEnableContinuousWeighing;
                SelectedBaudRate = config.BaudRate;
                //每次进来就自动检测电子秤是否连接
                ScalesConnectStatus = ScaleManager.Instance.IsConnect ? ConnectStatus.ConnectSuccess : ConnectStatus.ConnectFail;
                // The detail view appears only for a saved configuration. ConnectText then
                // describes whether continuous weighing is on.
                IsEscaleDetailVisible = true;
                ConnectText = config.IsEnableContinuousWeighing ? LocalizationHelper.GetString("Scale_ConnectAndContinuous") : LocalizationHelper.GetString("Scale_ConnectNotContinuous");
                // Snapshot taken after the working data is filled, kept in OriSaveEScaleData.
                SaveOriData(config);
            }
            // The popup opens on every entry, with or without a saved configuration.
            IsPopOpen = true;
        }

        private void SetSelectBrandModelTxt(EScaleBrand brand, EScaleModel model)
        {
            var shownBrand = brand;
            var shownModel = model;
            // Brands the mapper classes as Other are shown as Other/ZN_D2008A, matching what
            // OpenSelectBrandTemp selects for them.
            if (EScaleBrandEScaleModelMapper.IsOther(brand))
            {
                shownBrand = EScaleBrand.Other;
                shownModel = EScaleModel.ZN_D2008A;
            }
            // The text is the name from GetContainBrandName, a slash, then the model enum's name.
            SeletedBrandModelTxt = $"{shownBrand.GetContainBrandName()}/{shownModel}";
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view instead of reusing an existing one, so
            // each visit starts with fresh fields.
            return false;
        }
        #endregion

    }
}
