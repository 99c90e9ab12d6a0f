/*
 * Runs the cloud printer page: the user enters a printer serial number, optionally with a print
 * key, and the page verifies it online and then opens the printer edit view. Every change to
 * CloudSn starts a debounced Search. After 200 ms, Search runs ParseCloudPrinterInput on the UI
 * thread and splits input like "SN:KEY" into CloudSn and CloudKey. Pressing Enter or
 * NextStepCommand runs NextStepMethod, which checks the serial, queries the cloud, checks the
 * terminal binding and navigates to EditPrinterView in PrinterMainRegion. OnNavigatedTo stores the
 * navigation journal that Back and ReturnMethod use, resets the input and loads the images for the
 * current culture.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Printer.Service;
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using Printer.Model;
using System.Threading.Tasks;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.UIPro.Windows;
using Printer.Main.Views;
using Prism.Services.Dialogs;
using DialogResult = Prism.Services.Dialogs.DialogResult;
using Printer.Main.Service;
using Printer.Model.Other;
using System.Linq;
using Infrastructure.Interfaces;
using Cashier.Common.Toast; // 添加Toast组件引用
using Cashier.Common.Util;
using Spire.Barcode;
using QRCoder;
using WPFLocalizeExtension.Engine;
using Point = System.Windows.Point;
using Application = System.Windows.Application;
using Color = System.Windows.Media.Color;

namespace Printer.Main.ViewModels
{
    /// <summary>
    /// 添加小票打印机页面
    /// </summary>
    public class AddCloudPrinterViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// 当前导航的历史记录
        /// </summary>
        private IRegionNavigationJournal navigationJournal;

        /// <summary>
        /// Supplies the two remote calls NextStepMethod awaits: QueryCloudBySn for the printer
        /// details and QueryCloudDeviceBind for the terminal it is bound to.
        /// </summary>
        private readonly PrinterService _printerService;

        /// <summary>
        /// Command setters skip equal values and raise PropertyChanged, so a bound button picks up
        /// a command replaced later, as CheckPrinter does with CancelCommand.
        /// </summary>
        public DelegateCommand CheckPrinterCommand
        {
            get => _checkPrinterCommand;
            set
            {
                if (Equals(_checkPrinterCommand, value)) return;
                _checkPrinterCommand = value;
                OnPropertyChanged(nameof(CheckPrinterCommand));
            }
        }
        public DelegateCommand ReturnCommand
        {
            get => _returnCommand;
            set
            {
                if (Equals(_returnCommand, value)) return;
                _returnCommand = value;
                OnPropertyChanged(nameof(ReturnCommand));
            }
        }
        public DelegateCommand CancelCommand
        {
            get => _cancelCommand;
            set
            {
                if (Equals(_cancelCommand, value)) return;
                _cancelCommand = value;
                OnPropertyChanged(nameof(CancelCommand));
            }
        }
        public DelegateCommand NextStepCommand
        {
            get => _nextStepCommand;
            set
            {
                if (Equals(_nextStepCommand, value)) return;
                _nextStepCommand = value;
                OnPropertyChanged(nameof(NextStepCommand));
            }
        }

        private DelegateCommand _checkPrinterCommand;
        private DelegateCommand _returnCommand;
        private DelegateCommand _cancelCommand;
        private DelegateCommand _nextStepCommand;
        private BitmapImage _backgroundImage;
        /// <summary>
        /// Set only by UpdateBackgroundImage, from a culture-specific pack resource or the default
        /// image.
        /// </summary>
        public BitmapImage BackgroundImage
        {
            get => _backgroundImage;
            set
            {
                if (Equals(_backgroundImage, value)) return;
                SetProperty(ref _backgroundImage, value, nameof(BackgroundImage));
            }
        }
        private BitmapImage _snmaImage;
        public BitmapImage SnmaImage
        {
            get => _snmaImage;
            set
            {
                if (Equals(_snmaImage, value)) return;
                SetProperty(ref _snmaImage, value, nameof(SnmaImage));
            }
        }
        private ICommand backCommand;

        /// <summary>
        /// Created lazily on first read; Back only steps back when the stored journal allows it.
        /// </summary>
        public ICommand BackCommand
        {
            get
            {
                if (backCommand == null)
                {
                    backCommand = new DelegateCommand(Back);
                }
                return backCommand;
            }
        }
        
        private DelegateCommand<KeyEventArgs> _textBoxKeyDownCommand;

        /// <summary>
        /// Created lazily on first read; the view passes its raw key events here.
        /// </summary>
        public DelegateCommand<KeyEventArgs> TextBoxKeyDownCommand
        {
            get
            {
                if (_textBoxKeyDownCommand == null)
                    _textBoxKeyDownCommand = new DelegateCommand<KeyEventArgs>(OnTextBoxKeyDown);
                return _textBoxKeyDownCommand;
            }
        }
        /// <summary>
        /// Only Enter acts, and Handled stops the default newline. An empty or whitespace CloudSn
        /// does nothing. Exceptions thrown after the offline check are caught inside
        /// NextStepMethod, so this async void handler does not surface them.
        /// </summary>
        private async void OnTextBoxKeyDown(KeyEventArgs e)
        {
            // 检查是否按下了 Enter 键
            if (e.Key == Key.Enter || e.Key == Key.Return)
            {
                // 取消默认的 Enter 键换行行为
                e.Handled = true;
            
                // 检查条件是否满足（例如，不为空）
                if (!string.IsNullOrWhiteSpace(this.CloudSn))
                {
                    await this.NextStepMethod();
                }
            }
        }
        
        /// <summary>
        /// Private and never bound. A null or empty value makes NextStepMethod try to parse the key
        /// out of CloudSn itself.
        /// </summary>
        private string CloudKey
        {
            get => _cloudKey;
            set
            {
                if (string.Equals(_cloudKey, value, StringComparison.Ordinal)) return;
                _cloudKey = value;
                OnPropertyChanged(nameof(CloudKey));
            }
        }

        private bool _autoFocus;
        /// <summary>
        /// True on load and when navigated to, false when navigated away, so the input box takes
        /// focus each time the page becomes active.
        /// </summary>
        public bool AutoFocus
        {
            get => _autoFocus;
            set
            {
                if (_autoFocus == value) return;
                _autoFocus = value;
                OnPropertyChanged(nameof(AutoFocus));
            }
        }

        private string _cloudSn;
        private string _cloudKey;

        /// <summary>
        /// Any real change, including the programmatic ones in NextStepMethod and OnNavigatedTo,
        /// stores the value and then starts Search. Search returns at once for an empty string.
        /// </summary>
        public string CloudSn
        {
            get => _cloudSn;
            set
            {
                if (string.Equals(_cloudSn, value, StringComparison.Ordinal)) return;
                SetProperty(ref _cloudSn, value);
                this.Search(value);
            }
        }
        
        
        /// <summary>
        /// Shared between successive Search calls; each new value cancels the previous source, so
        /// only the most recent typing pause leads to a parse.
        /// </summary>
        private System.Threading.CancellationTokenSource cts;
        /// <summary>
        /// Debounce wait in milliseconds before input is parsed.
        /// </summary>
        private const int Delay = 200;
        /// <summary>
        /// Set while the UI-thread parse block runs, so a second queued block returns without
        /// touching CloudSn or CloudKey.
        /// </summary>
        private bool _isParsing;

        /// <summary>
        /// Whitespace-only input neither cancels pending work nor clears CloudKey.
        /// </summary>
        private void Search(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                return;
            }
            if (cts != null)
            {
                cts.Cancel();
            }
            cts = new System.Threading.CancellationTokenSource();
            Task.Run(async () =>
            {
                var token = cts.Token;
                await Task.Delay(Delay);
                // If another value arrived within the 200 ms, this throws and the task ends as
                // cancelled, so no parse runs for the stale text.
                token.ThrowIfCancellationRequested();

                // CloudSn and CloudKey are bound properties, so they are updated on the UI thread.
                UIThreadHelper.BeginInvoke(new Action(() =>
                {
                    if (_isParsing) return;
                    _isParsing = true;

                    try
                    {
                        // 1. 先尝试解析为 “SN:KEY”
                        if (ParseCloudPrinterInput(code, out var sn, out var key))
                        {
                            // ✅ 解析成功：SN 用 _cloudSn 避免重新触发
                            if (sn != CloudSn)
                            {
                                // Going through the CloudSn setter would call Search again with
                                // the shortened SN; writing the field and raising the notification
                                // updates the view without that extra round.
                                _cloudSn = sn; // 直接改字段，不触发 PropertyChanged
                                RaisePropertyChanged(nameof(CloudSn)); // 手动通知
                            }

                            // ✅ 必须提取 KEY
                            CloudKey = key;
                        }
                        else
                        {
                            // Unrecognised input, such as a lone separator part or mixed text
                            // without a separator, leaves CloudSn as typed and drops any previous
                            // key.
                            CloudKey = null;
                        }
                    }
                    finally
                    {
                        _isParsing = false;
                    }
                }));
            },cts.Token);
        }

        
        /// <summary>
        /// 判断字符串是否包含特殊字符（非字母、非数字）
        /// </summary>
        public bool ContainsSpecialCharacters(string str)
        {
            // 匹配任何非数字和非字母的字符
            return System.Text.RegularExpressions.Regex.IsMatch(str, @"[^a-zA-Z0-9]");
        }
        
        /// <summary>
        /// Used both to move between views of PrinterMainRegion and, through Cancel, to leave the
        /// page.
        /// </summary>
        private IRegionManager _regionManager;
        /// <summary>
        /// 区域导航的Manager
        /// </summary>
        public IRegionManager TRegionManager => _regionManager;
        
        private PrinterVisualService _printerVisualService;
        private IDialogService _dialogService;
        
        // 简化的构造函数，只传入必要的服务
        public AddCloudPrinterViewModel(IRegionManager regionManager, PrinterService printerService, 
            PrinterVisualService printerVisualService, IDialogService dialogService, IToast toast) : base(toast)
        {
            // 设置标题
            Title = Shared.Language.Strings.Strings.AddPrinter+" / "+Shared.Language.Strings.Strings.CloudConnectPrinter;
            
            _printerService = printerService;
            _printerVisualService = printerVisualService;
            _dialogService = dialogService;
            // ReturnCommand and CancelCommand run the same ReturnMethod.
            ReturnCommand = new DelegateCommand(ReturnMethod);
            // 导航菜单
            _regionManager = regionManager;
            // Wraps the async method so the button and the Enter key run the same steps.
            NextStepCommand = new DelegateCommand(async () => { await NextStepMethod(); });
            CancelCommand = new DelegateCommand(ReturnMethod);
            CheckPrinterCommand = new DelegateCommand(CheckPrinter);
        }

        public override Task LoadCmdMthod()
        {
            // Set before the base load runs, so focus is requested on the first load as well as on
            // later navigation.
            AutoFocus = true;
            
            return base.LoadCmdMthod();
        }
        

        private void CheckPrinter()
        {
            // Passes PrinterType "3" to CheckPrinterView, then swaps in a new CancelCommand with
            // the same handler, which raises PropertyChanged for the binding.
            _regionManager.RequestNavigate("PrinterMainRegion", "CheckPrinterView",new NavigationParameters{{"PrinterType","3"}} );
            CancelCommand =new DelegateCommand(ReturnMethod);
        }

        // 添加返回方法
        private void ReturnMethod()
        {
            // 清空导航历史，确保每次进入都是全新界面
            navigationJournal.Clear();
            
            // 导航回添加打印机首页
            _regionManager.Cancel();
        }
        

        /// <summary>
        /// Both images are chosen by the current culture name. If building an image throws, the
        /// default image from the same folder is used. Example: culture "en" loads dn_en.png and
        /// snma_en.png.
        /// </summary>
        private void UpdateBackgroundImage()
        {
            var currentLang = LocalizeDictionary.CurrentCulture.Name;
            string imgBgName = GetBackgroundImageName(currentLang);
            string imgSnmaName = GetSnmaImageName(currentLang);

            try
            {
                string uriString = $"pack://application:,,,/Cashier;component/Images/Printer/{imgBgName}";
                BackgroundImage = new BitmapImage(new Uri(uriString));
            }
            catch (Exception)
            {
                string uriStringDefault = "pack://application:,,,/Cashier;component/Images/Printer/dn.png";
                BackgroundImage = new BitmapImage(new Uri(uriStringDefault));
            }
            
            try
            {
                string img = $"pack://application:,,,/Cashier;component/Resources/Images/{imgSnmaName}";
                SnmaImage = new BitmapImage(new Uri(img));
            }
            catch (Exception)
            {
                string imgDefault =
                    "pack://application:,,,/Cashier;component/Resources/Images/snma.png";
                SnmaImage = new BitmapImage(new Uri(imgDefault));
            }
        }

        /// <summary>
        /// Names are matched exactly, so "en-US" or "id-ID" fall to the default snma.png; only "en"
        /// and "id" pick the localized files.
        /// </summary>
        private string GetSnmaImageName(string cultureName)
        {
            return cultureName switch
            {
                "zh-CN" => "snma.png",
                "zh-HK" => "snma_zh-HK.png",
                "en" => "snma_en.png",
                "ms-MY" => "snma_ms-MY.png",
                "id" => "snma_id.png",
                _ => "snma.png" // 默认图片
            };
        }
        
        /// <summary>
        /// Same exact matching as GetSnmaImageName, with dn.png as the default.
        /// </summary>
        private string GetBackgroundImageName(string cultureName)
        {
            return cultureName switch
            {
                "zh-CN" => "dn.png",
                "zh-HK" => "dn_zh-HK.png",
                "en" => "dn_en.png",
                "ms-MY" => "dn_ms-MY.png",
                "id" => "dn_id.png",
                _ => "dn.png" // 默认图片
            };
        }

        // 新增返回方法
        private void Back()
        {
            // A null journal, before any OnNavigatedTo, or an empty history makes this a no-op.
            if (navigationJournal?.CanGoBack == true)
            {
                navigationJournal.GoBack();
            }
        }

        /// <summary>
        /// 解析联网事业部云打印机输入内容
        /// 支持格式：
        /// - "SN:KEY"
        /// - "SN:打印KEY"
        /// - "SN\n打印KEY"
        /// - "SN KEY"
        /// 返回：true=解析出 SN+KEY，false=未解析出（可能纯 SN）
        /// </summary>
        private bool ParseCloudPrinterInput(string input, out string sn, out string key)
        {
            // Both outputs start empty, so a false result from an empty or single-part input
            // yields empty strings, not null.
            sn = string.Empty;
            key = string.Empty;

            if (string.IsNullOrWhiteSpace(input))
                return false;

            // Every parse writes the full raw input, including any key, to the debug log.
            _logger.Debug($"解析输入内容: {input}");

            // 定义可能的分隔符
            var separators = new[] { ":", "：", ";", "；", " ", "\n", "\r\n", "-", "_" };

            // Separators are tried in array order and the first one found decides. Example:
            // "ABC-123 KEY" splits on the space, giving SN "ABC-123". Likewise "SN\r\nKEY" splits
            // on "\n" first and Trim removes the trailing "\r".
            foreach (var separator in separators)
            {
                if (input.Contains(separator))
                {
                    // RemoveEmptyEntries drops empty pieces, so "SN::KEY" still yields two parts.
                    // Pieces after the second are ignored: "A:B:C" gives SN "A", KEY "B".
                    var parts = input.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length >= 2)
                    {
                        sn = parts[0].Trim();
                        key = parts[1].Trim();
                        _logger.Debug($"通过分隔符 '{separator}' 解析成功: SN={sn}, Key={key}");
                        return true; // ✅ 解析出 SN + KEY
                    }
                    else
                    {
                        _logger.Debug($"包含分隔符 '{separator}' 但分割后部分数不足: {parts.Length}");
                        // Example: "123:" contains ":" but leaves one part, so parsing stops here
                        // even if a later separator could split it.
                        return false; // ⚠️ 有分隔符但格式不对
                    }
                }
            }

            // 2. 未包含分隔符，可能是纯 SN 或无法识别内容（不要伪装成解析成功）
            if (System.Text.RegularExpressions.Regex.IsMatch(input, @"^\d+$"))
            {
                // Digits only with no separator counts as complete: true with a null key, so
                // Search sets CloudKey to null.
                sn = input;
                key = null;
                _logger.Debug($"纯数字输入，作为 SN: {sn}");
                return true; // ✅ 纯 SN，认为输入阶段已经完成
            }

            // 3. 无法识别为已知格式，保持输入状态（整个作为 SN）
            sn = input;
            // Any other text is kept whole as the SN, but false is returned so callers treat it as
            // unparsed.
            key = null;
            _logger.Debug($"无法自动识别分隔，整体作为 SN: {sn}");
            return false; // ⚠️ 不确定格式（可能是 SN 的前缀，等待第二段输入）
        }


        private async Task NextStepMethod()
        {
            // In offline mode nothing is queried and the user only sees a toast.
            if (!GlobalData.Instance.IsOnline)
            {
                Toast.Show("当前处于离线模式", Infrastructure.Enums.IconTypeEnum.InfoExclamationMark);
                return;
            }
            
            try
            {
                
                // 【终极兜底防护】
                string actualSn = CloudSn;
                // Covers Enter pressed before the 200 ms debounce has split the input. Assigning
                // CloudSn below schedules another Search, but the local actualSn and actualKey
                // already hold the parsed values used for the rest of this method.
                string actualKey = CloudKey;

                if (string.IsNullOrEmpty(actualKey) && !string.IsNullOrEmpty(CloudSn))
                {
                    if (ParseCloudPrinterInput(CloudSn, out var parsedSn, out var parsedKey))
                    {
                        actualSn = parsedSn;
                        actualKey = parsedKey;

                        // 同时更新前端显示，防止用户看到的还是长字符串
                        CloudSn = parsedSn;
                        CloudKey = parsedKey;
                    }
                }

                // Reached when CloudSn is empty or a parse produced an empty SN.
                if (string.IsNullOrEmpty(actualSn))
                {
                    Toast.Show("请输入云打印机序列号");

                    return;
                }
                
                // Stops before any network call if this serial is already configured locally.
                if (_printerVisualService.IsExitCloudPrinter(actualSn))
                {
                    Toast.Show("无法重复添加");
                    return;
                }
                
                // The loading window is closed on every return path below and in the catch block.
                LoadingWindowHelper.ShowLoading("数据加载中");
                // 调用云打印机验证接口
                var queryCloudBySn = await _printerService.QueryCloudBySn(actualSn);
                
                // A null result is reported as a network failure. Item1 false means the cloud
                // knows no such printer and shows the NotInfoView dialog instead.
                if (queryCloudBySn == null)
                {
                    LoadingWindowHelper.CloseLoading();
                    Toast.Show("网络异常,请检查网络");
                    return;
                }
                
                if (!queryCloudBySn.Item1)
                {
                    LoadingWindowHelper.CloseLoading();
                    ShowNotInfoDialog();
                    return;
                }
                
                // Item2 is passed on as dynamic, so a missing member only fails at run time and
                // ends up in the catch below.
                var printerBaseModel = CreatePrinterModel(actualSn, queryCloudBySn.Item2);
                
                // 兜底：确保打印KEY被赋值
                if (printerBaseModel.ConnectionType==5&&!string.IsNullOrEmpty(actualKey))
                {
                    printerBaseModel.PrintKey = actualKey;
                }
                
                var response = await _printerService.QueryCloudDeviceBind(actualSn);
                
                LoadingWindowHelper.CloseLoading();
                
                // 添加有效性检查
                if (!IsValidTerminalId(response) && response!=string.Empty)
                {
                    Toast.Show(response);
                    return;
                }
                
                // 检查终端号是否匹配
                if (IsTerminalIdMismatch(response))
                {
                    if (ConfirmRebind(response))
                    {
                        NavigateToPrinterEditView(printerBaseModel, true);
                    }
                }
                else
                {
                    NavigateToPrinterEditView(printerBaseModel, true);
                }
            }
            catch (Exception ex)
            {
                LoadingWindowHelper.CloseLoading();
                // Failures are only logged; the user gets no message beyond the closed loading
                // window.
                _logger.Error("【云打印机添加失败】", ex);
            }
        }

        /// <summary>
        /// 显示未找到云打印机信息的提示
        /// </summary>
        private void ShowNotInfoDialog()
        {
            // Modal, so NextStepMethod returns only after it is closed.
            var infoView = new NotInfoView();
            infoView.ShowDialog();
        }

        /// <summary>
        /// 创建打印机模型
        /// </summary>
        private CloudReceiptPrinter CreatePrinterModel(string cloudSn, dynamic result)
        {
            // BrandId comes from matching BrandName against the supported brands and falls back to
            // 14 when none matches; the other fields are copied from the cloud result.
            var printerModel = new CloudReceiptPrinter("")
            {
                CloudSn = cloudSn,
                Description = cloudSn,
                BrandId = _printerVisualService.GetSupportedBrands().FirstOrDefault(x => x.Name == result.BrandName)
                    ?.BrandId ?? 14L,
                BrandName = result.BrandName,
                ModelId = result.ModelId,
                ModelName = result.ModelName,
                ConnectionType = result.ConnectionType,
                IsPrintKey = result.IsPrintKey, //是否打印打印KEY
            };
            return printerModel;
        }

        /// <summary>
        /// 验证终端号有效性
        /// </summary>
        private bool IsValidTerminalId(string terminalId)
        {
            // Example: "0012" is valid, while "12a" and "" are not.
            return int.TryParse(terminalId, out _);
        }


        /// <summary>
        /// 检查终端号是否不匹配
        /// </summary>
        private bool IsTerminalIdMismatch(string terminalId)
        {
            // An empty response counts as unbound, never as a mismatch.
            return !string.IsNullOrEmpty(terminalId) && terminalId != Global.UserInfo.terminalNo;
        }

        /// <summary>
        /// 确认是否重新绑定
        /// </summary>
        private bool ConfirmRebind(string terminalId)
        {
            string message =
                $"检测到该云打印机已绑定在收银机 (终端号:{terminalId})上，是否解绑重新绑定在当前收银机 (终端号:{Global.UserInfo.terminalNo})上?";
            // The bool returned by the message box decides whether NextStepMethod opens the edit
            // view.
            return CyMessageBox.Show("提示", message, CyMessageBoxButton.OkCancel, "确定", "取消");
        }

        /// <summary>
        /// 导航到打印机详情编辑界面
        /// </summary>
        private void NavigateToPrinterEditView(CloudReceiptPrinter printerModel, bool isAddCloud)
        {
            // PrintKey is passed both inside the model and as its own parameter.
            var parameters = new NavigationParameters
            {
                { "PrinterBase", printerModel },
                { "IsAddCloud", isAddCloud },
                { "PrintKey", printerModel.PrintKey }
            };
            
            _regionManager.RequestNavigate("PrinterMainRegion", "EditPrinterView", parameters);
        }



        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism build a new view instance for each navigation here
            // rather than reuse an existing one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Drops the focus request so the input does not grab focus while another view is
            // shown.
            AutoFocus = false;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // 保存导航日志服务，用于后续返回操作
            // 确保无论从什么路径进入，都保存正确的导航服务
            navigationJournal = navigationContext.NavigationService.Journal;
            
            // 设置自动聚焦
            AutoFocus = true;
            
            // 清空输入框并更新图片
            CloudSn = "";
            // CloudSn is set to "" first, which Search ignores, then the key is cleared so no
            // earlier key survives re-entry.
            CloudKey = null;
            // Reloaded on every visit so the images follow a culture change made while away.
            UpdateBackgroundImage();
        }
    }
}
