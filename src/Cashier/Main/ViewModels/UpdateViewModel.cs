/*
 * Dialog view model for the application update prompt. OnDialogOpened reads the update info passed
 * by the dialog service and fills in the version, the forced flag and the release notes; the
 * header image is picked by the current UI culture at construction. Upgrade checks free space on C
 * and downloads the package into an upgrade folder, with progress bound to the dialog. It then
 * unpacks the package, stops any running Updater process and starts Updater.exe with the package
 * and main executable paths. CancelDownLoad cancels the running download's token, and Close asks
 * the dialog service to close with a Cancel result.
 */
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Media.Imaging;
using Cashier.Common.Toast;
using Cashier.Model.CheckUpdate;
using Infrastructure.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using System.Windows.Input;
using NLog;
using Cashier.Common.Http;
using System.Diagnostics;
using Cashier.Common.Extens;
using System;
using Cashier.Common.Model;
using Cashier.Service.Common.Upgrade;
using WPFLocalizeExtension.Engine;

namespace Cashier.Main.ViewModels
{
    public class UpdateViewModel : BindableBase, IDialogAware
    {
        #region 数据定义
        private BitmapImage _headImage;
        private static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger(); // 当前日志对象

        private string _updateContent;

        private bool _isDownLoad;

        private int _totalSize;

        private int _currentDownSize;

        /// <summary>
        /// 下载进度文本
        /// </summary>
        public string UpdateProcess
        {
            get => _updateProcess;
            set
            {
                if (string.Equals(_updateProcess, value, StringComparison.Ordinal))
                {
                    return;
                }
                // SetProperty repeats the equality check and raises PropertyChanged only on
                // change.
                SetProperty(ref _updateProcess, value);
            }
        }
        private double _downLoadProgress;
        private UpdateInfoModel _updateInfoModel;
        private bool _forceUpload;
        private string _versionNum;
        /// <summary>
        /// 用于取消下载最新包
        /// </summary>
        private CancellationTokenSource _downloadCts;
        private string _updateProcess;

        /// <summary>
        /// 下载进度
        /// </summary>
        public double DownLoadProgress
        {
            get => _downLoadProgress;
            set
            {
                if (_downLoadProgress == value)
                {
                    return;
                }
                _downLoadProgress = value;
                RaisePropertyChanged(nameof(DownLoadProgress));
            }
        }

        /// <summary>
        /// 更新版本相关的数据模型
        /// </summary>
        public UpdateInfoModel UpdateInfoModel
        {
            get => _updateInfoModel;
            set
            {
                if (Equals(_updateInfoModel, value))
                {
                    return;
                }
                _updateInfoModel = value;
                RaisePropertyChanged(nameof(UpdateInfoModel));
            }
        }

        /// <summary>
        /// 强制升级
        /// </summary>
        public bool ForceUpload
        {
            get => _forceUpload;
            set
            {
                if (_forceUpload == value)
                {
                    return;
                }
                SetProperty(ref _forceUpload, value);
            }
        }

        /// <summary>
        /// 当前要升级到的版本
        /// </summary>
        public string VersionNum
        {
            get => _versionNum;
            set
            {
                if (string.Equals(_versionNum, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _versionNum, value);
            }
        }

        /// <summary>
        /// 图片
        /// </summary>
        public BitmapImage HeadImage
        {
            get => _headImage;
            set
            {
                if (Equals(_headImage, value))
                {
                    return;
                }
                SetProperty(ref _headImage, value);
            }
        }



        /// <summary>
        /// 更新信息
        /// </summary>
        public string UpdateContent
        {
            get => _updateContent;
            set
            {
                if (string.Equals(_updateContent, value, StringComparison.Ordinal))
                {
                    return;
                }
                SetProperty(ref _updateContent, value);
            }
        }


        /// <summary>
        /// 是否下载
        /// </summary>
        public bool IsDownLoad
        {
            get => _isDownLoad;
            set
            {
                if (_isDownLoad == value)
                {
                    return;
                }
                SetProperty(ref _isDownLoad, value);
            }
        }

        /// <summary>
        /// 总大小
        /// </summary>
        public int TotalSize
        {
            get => _totalSize;
            set
            {
                if (_totalSize == value)
                {
                    return;
                }
                SetProperty(ref _totalSize, value);
            }
        }

        /// <summary>
        /// 当前下载大小
        /// </summary>
        public int CurrentDownSize
        {
            get => _currentDownSize;
            set
            {
                if (_currentDownSize == value)
                {
                    return;
                }
                SetProperty(ref _currentDownSize, value);
            }
        }


        /// <summary>
        /// File name of the downloaded package; Upgrade saves it as upgrade\cash.zip under the
        /// application base directory and passes that path to the updater.
        /// </summary>
        public readonly string app_name = "cash.zip";
        private readonly IWaringNotice _waringNotice;
        #endregion

        #region 构造方法

        /// <summary>
        /// 构造
        /// </summary>
        public UpdateViewModel(IWaringNotice waringNotice)
        {
            _waringNotice = waringNotice;
            // Starts in the not-downloading state; Upgrade sets it true once the download begins.
            IsDownLoad = false;
            // The header image is chosen once here from the culture current at construction; a
            // later culture change does not reload it.
            LoadClassicalImage();
        }
        #endregion

        #region 命令定义


        /// <summary>
        /// Each read of these command properties builds a new DelegateCommand; they hold no state,
        /// so any instance runs the same method.
        /// </summary>
        public ICommand OkCommand => new DelegateCommand(Upgrade);

        public ICommand CloseCmd => new DelegateCommand(Close);

        /// <summary>
        /// 取消下载按钮
        /// </summary>
        public ICommand CancelDownLoadCmd => new DelegateCommand(CancelDownLoad);
        #endregion

        #region 页面和命令行为

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; }


        public event Action<IDialogResult> RequestClose;


        #endregion

        #region 方法
        /// <summary>
        /// 加载对应语言的招牌画
        /// </summary>
        private void LoadClassicalImage()
        {
            // The culture name, such as "zh-CN", selects the image file through
            // GetClassicalImageName.
            string cultureName = LocalizeDictionary.CurrentCulture.Name;
            string imageName = GetClassicalImageName(cultureName);

            try
            {
                string uri = $"pack://application:,,,/Cashier;component/Images/Update/{imageName}";
                // If building the BitmapImage from the pack URI throws, the catch loads the
                // default image instead, which has no further fallback.
                HeadImage = new BitmapImage(new Uri(uri));
            }
            catch (Exception ex)
            {
                // 如果指定语言的图片不存在，加载默认图片
                System.Console.WriteLine($"Failed to load classical image for culture {cultureName}: {ex.Message}");
                string defaultUri = $"pack://application:,,,/Cashier;component/Images/Update/update_head.png";
                HeadImage = new BitmapImage(new Uri(defaultUri));
            }
        }

        /// <summary>
        /// 获取对应语言的图片名字
        /// </summary>
        private string GetClassicalImageName(string cultureName)
        {
            // Only exact culture names match: "en" maps to the English image, but "en-US" or
            // "zh-TW" fall through to update_head.png, the same file used for "zh-CN".
            return cultureName switch
            {
                "zh-CN" => "update_head.png",
                "zh-HK" => "update_head_zh-HK.png",
                "en" => "update_head_en.png",
                "ms-MY" => "update_head_ms-MY.png",
                "id" => "update_head_id.png",
                _ => "update_head.png"
            };
        }
        /// <summary>
        /// 用户自已取消文件下载
        /// </summary>
        private void CancelDownLoad()
        {
            // Does nothing before the first Upgrade, when no token source exists; otherwise it
            // signals the token passed to DownloadAsync.
            _downloadCts?.Cancel();
        }


        /// <summary>
        /// 开始升级
        /// </summary>
        private async void Upgrade()
        {

            #region — 检查 C 盘剩余空间，如果小于 800 MB，则不允许升级 —
            // The free space is cast to whole MB and -1 bypasses the check: for example, 500
            // blocks the upgrade with a notice and a toast, while -1 or 900 continue.
            int freeMb = (int)LocalInfo.GetDriveCFreeSpaceMB();
            if (freeMb != -1 && freeMb < 800)
            {
                _waringNotice.NoticeMSgAsync($"磁盘空间不足，无法完成升级，当前系统C盘空间={freeMb}MB", false);
                Toast.Show($"系统磁盘空间不足，请先清理磁盘再尝试更新", MessageBoxImage.None);

                return;
            }
            #endregion

            // A fresh token source for each upgrade attempt, so CancelDownLoad targets only the
            // download started here.
            _downloadCts = new CancellationTokenSource();

            string updateFolder = AppDomain.CurrentDomain.BaseDirectory + "upgrade";

            if (!Directory.Exists(updateFolder))
            {
                Directory.CreateDirectory(updateFolder);
            }
            // Set before the download starts and not reset in this method, whether the download
            // succeeds or not.
            IsDownLoad = true;

            // Progress<T> captures the synchronization context current when it is created, here
            // the one Upgrade runs on, and posts each report there, so these property updates
            // happen on that context.
            var progress = new Progress<DownloadProgressInfo>(args =>
            {
                // 更新进度条和文本
                CurrentDownSize = (int)args.ReceivedMB;       // 或者换算成 MB: args.ReceivedBytes / (1024 * 1024)
                // The int casts drop any fractional part, so if ReceivedMB is 12.7,
                // CurrentDownSize shows 12.
                TotalSize = (int)args.TotalMB;               // 总 MB 大小
                DownLoadProgress = args.Percentage;           // 绑定到进度条的值（0~1 或者 0~100）
                // The text is the raw Percentage followed by a percent sign, with no rounding
                // here.
                UpdateProcess = $"{args.Percentage}%";    // 绑定到一个字符串，显示“xx%”之类
            });

            // The package goes to a fixed path inside the upgrade folder; the download gets a
            // five-minute timeout span, the cancellation token and the progress reporter.
            string savePath = Path.Combine(updateFolder, app_name);
            // 3. 调用 MiveDorHttpClient.DownloadAsync，传入上述进度
            bool ok = await MiveDorHttpClient.DownloadAsync(
                UpdateInfoModel.url,
                savePath,
                TimeSpan.FromMinutes(5),
                _downloadCts.Token,
                progress  // 传入我们定义好的进度报告器
            );
            // When DownloadAsync reports false the dialog is closed through Close; only a true
            // result goes on to unpack and launch.
            if (ok)
            {
                _logger.Info("准备更新升级程序");
                var upgradeDecompression = new UpgradeDecompression();
                bool res = upgradeDecompression.DecompressUpdate(savePath);
                // Only success is logged; the kill and launch steps below run whether or not
                // DecompressUpdate returned true.
                if (res)
                {
                    _logger.Info("升级程序更新成功");
                }
                // ——先杀掉已经在跑的“旧”升级程序，确保没有文件锁——
                foreach (var p in Process.GetProcessesByName("Updater"))
                {
                    // Each Updater process is killed on its own; an exception for one is logged as
                    // a warning and the loop goes on to the next.
                    try
                    {
                        p.Kill();
                        _logger.Info($"发现升级程序[pid={p.Id}]正在运行，启动时间：{p.StartTime.ToDateTimeString()}, 已结束该进程。");
                    }
                    catch (Exception ex)
                    {
                        _logger.Warn(ex, $"结束升级程序[pid={p.Id}]时出现异常");
                    }
                }


                // 新增：直接使用 Process.Start 运行 Updater.exe
                string baseDir = AppDomain.CurrentDomain.BaseDirectory;
                string updaterPath = Path.Combine(baseDir, "Updater", "Updater.exe");
                // 拿当前进程自己的可执行文件名
                string appProcessName = Process.GetCurrentProcess().ProcessName;
                // 再拼回 .exe
                string appExePath = Path.Combine(baseDir, $"{appProcessName}.exe");
                // 传入 ZIP 路径 和 主程序可执行文件路径
                string updaterArgs = $"\"{savePath}\" \"{appExePath}\"";

                // 启动 Updater
                var proc = Process.Start(updaterPath, updaterArgs);
                _logger.Info($"升级程序已启动，PID={proc.Id}");
            }
            else
            {
                this.Close();
            }
        }


        /// <summary>
        /// 关闭
        /// </summary>
        private void Close()
        {
            // Cancel is the only result this dialog reports; nothing happens if no handler is
            // attached to RequestClose.
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }


        /// <summary>
        /// try some tasks before system close, eg OK task,Cancle task
        /// </summary>
        /// <returns></returns>
        public bool CanCloseDialog()
        {
            // Closing is never vetoed, even when ForceUpload is true.
            return true;
        }

        /// <summary>
        /// 点击关闭事件监听
        /// </summary>
        public void OnDialogClosed()
        {
        }

        /// <summary>
        /// 对话框打开事件监听
        /// </summary>
        public void OnDialogOpened(IDialogParameters parameters)
        {
            var updateInfoModel = parameters.GetValue<UpdateInfoModel>("UpdateInfo");

            // Any must_update other than "0", including null, marks the upgrade as forced: "1"
            // gives true, "0" gives false.
            ForceUpload = updateInfoModel.must_update != "0";
            VersionNum = updateInfoModel.update_version;
            // The release notes below are split on the full-width semicolon and joined with line
            // breaks, so "a；b" shows as two lines; null notes give an empty string.
            UpdateInfoModel = updateInfoModel;
            // 分割文本
            string[] words = updateInfoModel.update_note?.Split('；') ?? Array.Empty<string>();

            // 拼接并换行
            UpdateContent = string.Join(Environment.NewLine, words);
        }

        #endregion
    }
}
