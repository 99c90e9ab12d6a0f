/*
 * Serves both as the inline advertisement area and as the detail dialog. Inline use calls
 * LoadAsync to fetch a module's advertisement, OpenGuideAsync on click and CloseAsync to dismiss
 * it. OpenGuideAsync records the click and opens the dialog named DialogName, whose own instance
 * receives the advertisement in OnDialogOpened. The _isDialogOpen flag, set through Interlocked,
 * allows one detail dialog per host until its close callback runs. CanOpenGuide and
 * HasActionButton are computed from Advertisement, so its setter raises change notifications for
 * them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Cashier.Interfaces.Advertisement;
using Infrastructure.Enums;
using Infrastructure.Interfaces;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Shared.Util.Helper;

namespace Cashier.UIPro.Controls.Advertisement;

/// <summary>
/// 广告控件承载视图模型。
/// </summary>
public sealed class AdvertisementHostViewModel : BindableBase, IDialogAware
{
    /// <summary>
    /// 广告详情弹窗名称。
    /// </summary>
    public const string DialogName = "AdvertisementGuide";

    /// <summary>
    /// 广告详情弹窗读取广告的参数名称。
    /// </summary>
    public const string DialogAdvertisementParameter = "Advertisement";

    /// <summary>
    /// 广告服务。
    /// </summary>
    private readonly IAdvertisementService _advertisementService;

    /// <summary>
    /// 弹窗服务。
    /// </summary>
    private readonly IDialogService _dialogService;

    /// <summary>
    /// 日志记录器。
    /// </summary>
    private readonly ILsLogger _logger;

    /// <summary>
    /// 当前展示的广告。
    /// </summary>
    private AdvertisementInfo? _advertisement;

    /// <summary>
    /// 当前是否为通知广告。
    /// </summary>
    private bool _isNotification;

    /// <summary>
    /// 当前是否以广告详情弹窗模式展示。
    /// </summary>
    private bool _isDialogMode;

    /// <summary>
    /// 0 表示未打开广告详情；1 表示已请求打开。
    /// </summary>
    private int _isDialogOpen;

    /// <summary>
    /// 广告点击节流工具。
    /// </summary>
    private readonly ThrottleHelper _clickThrottle = new();

    /// <summary>
    /// 初始化广告承载视图模型。
    /// </summary>
    /// <param name="advertisementService">广告服务。</param>
    /// <param name="dialogService">弹窗服务。</param>
    /// <param name="logger">日志记录器。</param>
    /// <exception cref="ArgumentNullException">依赖项为空时抛出。</exception>
    public AdvertisementHostViewModel(
        IAdvertisementService advertisementService,
        IDialogService dialogService,
        ILsLogger logger)
    {
        // All three dependencies are required; a null one throws before the command is created.
        _advertisementService = advertisementService ?? throw new ArgumentNullException(nameof(advertisementService));
        _dialogService = dialogService ?? throw new ArgumentNullException(nameof(dialogService));
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        CloseDialogCommand = new DelegateCommand(CloseDialog);
    }

    /// <summary>
    /// 弹窗标题，始终为空。
    /// </summary>
    public string? Title => string.Empty;

    /// <summary>
    /// 当前展示的广告。
    /// </summary>
    public AdvertisementInfo? Advertisement
    {
        get => _advertisement;
        private set
        {
            // An unchanged value raises nothing; only a real change refreshes the two derived
            // properties.
            if (!SetProperty(ref _advertisement, value))
            {
                return;
            }

            RaisePropertyChanged(nameof(CanOpenGuide));
            RaisePropertyChanged(nameof(HasActionButton));
        }
    }

    /// <summary>
    /// 是否为通知类型广告。
    /// </summary>
    public bool IsNotification
    {
        get => _isNotification;
        private set => SetProperty(ref _isNotification, value);
    }

    /// <summary>
    /// 是否以广告详情弹窗模式展示。
    /// </summary>
    public bool IsDialogMode
    {
        get => _isDialogMode;
        private set => SetProperty(ref _isDialogMode, value);
    }

    /// <summary>
    /// 当前广告点击后是否应打开广告详情。
    /// </summary>
    public bool CanOpenGuide
    {
        get
        {
            var advertisement = Advertisement;
            // All four conditions must hold. An advertisement that cannot be clicked, or lacks
            // either action material, opens no detail.
            return advertisement != null
                   && advertisement.CanClick
                   && advertisement.ActionTitleMaterial != null
                   && advertisement.ActionContentMaterial != null;
        }
    }

    /// <summary>
    /// 当前广告详情是否展示右侧动作按钮。
    /// </summary>
    public bool HasActionButton
    {
        get
        {
            // The null-forgiving access relies on CanOpenGuide having already returned false for a
            // null advertisement. Whitespace-only button text counts as no button.
            return CanOpenGuide && !string.IsNullOrWhiteSpace(Advertisement!.ButtonContent);
        }
    }

    /// <summary>
    /// 关闭广告详情弹窗命令。
    /// </summary>
    public DelegateCommand CloseDialogCommand { get; }

    /// <summary>
    /// 请求关闭弹窗。
    /// </summary>
    public event Action<IDialogResult>? RequestClose;

    /// <summary>
    /// 加载指定模块的广告。
    /// </summary>
    /// <param name="module">广告模块。</param>
    /// <param name="cancellationToken">取消令牌。</param>
    /// <returns>加载任务。</returns>
    public async Task LoadAsync(AdvertisementModule module, CancellationToken cancellationToken)
    {
        // Reset before awaiting so the area shows nothing while loading. An Unknown module leaves it
        // empty without calling the service.
        IsDialogMode = false;
        IsNotification = module == AdvertisementModule.AdvertisementNotify;
        Advertisement = null;
        if (module == AdvertisementModule.Unknown)
        {
            return;
        }

        // Service exceptions are not caught here and reach the caller, with Advertisement left
        // null.
        Advertisement = await _advertisementService.GetAsync(module, cancellationToken);
    }

    /// <summary>
    /// 打开当前广告详情。
    /// </summary>
    /// <returns>打开任务。</returns>
    public async Task OpenGuideAsync()
    {
        var advertisement = Advertisement;
        // CompareExchange moves the flag from 0 to 1 and fails if it is already 1. A second click
        // while a dialog is open or opening therefore returns without effect.
        if (!CanOpenGuide
            || advertisement == null
            || Interlocked.CompareExchange(ref _isDialogOpen, 1, 0) != 0)
        {
            return;
        }

        try
        {
            // A refused throttle releases the flag at once, because no dialog will be shown to
            // release it.
            if (!await _clickThrottle.TryAcquireAsync(1))
            {
                Interlocked.Exchange(ref _isDialogOpen, 0);
                return;
            }

            try
            {
                // A failed click record is only logged, and the dialog still opens.
                await _advertisementService.RecordClickAsync(advertisement.AdvertisementNo);
            }
            catch (Exception ex)
            {
                _logger.Error($"记录广告点击次数失败。广告编号：{advertisement.AdvertisementNo}", ex);
            }
            
            // The dialog receives the result of CreateCopy instead of the host's own instance.
            var parameters = new DialogParameters
            {
                { DialogAdvertisementParameter, advertisement.CreateCopy() }
            };

            // The callback runs when the dialog closes, which is the normal point where the flag
            // returns to 0.
            _dialogService.ShowDialog(DialogName, parameters, _ =>
            {
                // 弹窗实际关闭后释放重入保护。
                Interlocked.Exchange(ref _isDialogOpen, 0);
            });
        }
        catch (Exception ex)
        {
            // Any failure before the dialog is shown must release the flag; otherwise every later
            // click would be ignored.
            Interlocked.Exchange(ref _isDialogOpen, 0);
            _logger.Error("打开广告详情失败", ex);
        }
    }

    /// <summary>
    /// 关闭当前广告。
    /// </summary>
    /// <param name="closeStatus">关闭状态。</param>
    /// <returns>关闭是否成功。</returns>
    public async Task<bool> CloseAsync(AdvertisementCloseStatus closeStatus)
    {
        // Read once so the service call and the log use the same advertisement even if the
        // property changes during the await.
        var advertisement = Advertisement;
        if (advertisement == null)
        {
            return false;
        }

        try
        {
            await _advertisementService.CloseAsync(advertisement.AdvertisementNo, closeStatus);
            // Cleared only after the service succeeds. On failure the advertisement stays shown
            // and the method returns false.
            Advertisement = null;
            return true;
        }
        catch (Exception ex)
        {
            _logger.Error($"关闭广告失败。广告编号：{advertisement.AdvertisementNo}", ex);
            return false;
        }
    }

    /// <summary>
    /// 记录宿主内部运行异常。
    /// </summary>
    /// <param name="message">日志消息。</param>
    /// <param name="exception">异常对象。</param>
    internal void LogError(string message, Exception exception)
    {
        _logger.Error(message, exception);
    }

    /// <inheritdoc />
    public bool CanCloseDialog()
    {
        return true;
    }

    /// <inheritdoc />
    public void OnDialogClosed()
    {
        Advertisement = null;
        IsDialogMode = false;
    }

    /// <inheritdoc />
    public void OnDialogOpened(IDialogParameters parameters)
    {
        IsDialogMode = true;
        IsNotification = false;
        // The dialog closes itself at once when the parameter is missing or either action material
        // is null. CanClick is not checked here.
        Advertisement = parameters.GetValue<AdvertisementInfo>(DialogAdvertisementParameter);
        if (Advertisement == null
            || Advertisement.ActionTitleMaterial == null
            || Advertisement.ActionContentMaterial == null)
        {
            CloseDialog();
        }
    }

    /// <summary>
    /// 请求关闭广告详情弹窗。
    /// </summary>
    public void CloseDialog()
    {
        // Reports Cancel. Nothing happens if no dialog host has subscribed.
        RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
    }
}
