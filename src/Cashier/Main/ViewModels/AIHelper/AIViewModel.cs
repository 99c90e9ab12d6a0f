/*
 * Drives the AI helper panel. On each navigation it takes a close callback and a margin from the
 * parameters, picks a background image for the current UI language, and fetches a code from
 * IAIService that it renders as a QR image. After each successful fetch a two-minute
 * DispatcherTimer is started; when it fires it sets IsExpire to true once, so the view can mark
 * the QR as stale until the refresh command fetches a new code. Leaving the region invokes the
 * stored close callback.
 */
using System;
using System.ComponentModel;
using Cashier.Infrastructure.Helper;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;
using System.Windows.Threading;
using Prism.Commands;
using Prism.Regions;
using WPFLocalizeExtension.Engine;

namespace Cashier.Main.ViewModels.AIHelper;

public class AIViewModel : MiveDorViewModelBase, INavigationAware
{
    private readonly IAIService _aIService;

    /// <summary>
    /// The timer is created stopped and is only started by Refash after a code arrives. The
    /// background is set here so the panel has an image before the first navigation.
    /// </summary>
    public AIViewModel(IAIService aIService):base(null)
    {
        timer = new DispatcherTimer
        {
            Interval = TimeSpan.FromMinutes(2)
        };
        timer.Tick += Timer_Tick;
        _aIService = aIService;
        UpdateBackgroundImage();
    }

    /// <summary>
    /// 关闭AI窗口
    /// </summary>
    public Action CloseAI
    {
        get => _closeAI;
        set
        {
            if (Equals(_closeAI, value))
            {
                return;
            }

            _closeAI = value;
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(CloseAI)));
        }
    }

    /// <summary>
    /// AI窗口大小
    /// </summary>
    public Thickness Margin
    {
        get => _margin;
        set
        {
            if (_margin == value)
            {
                return;
            }

            _margin = value;
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(Margin)));
        }
    }

    private BitmapImage _backgroundImage;

    public BitmapImage BackgroundImage
    {
        get => _backgroundImage;
        set
        {
            if (Equals(_backgroundImage, value))
            {
                return;
            }

            this.SetProperty(ref _backgroundImage, value);
        }
    }


    /// <summary>
    /// 根据当前语言更新背景图片
    /// </summary>
    private void UpdateBackgroundImage()
    {
        string currentLang = LocalizeDictionary.CurrentCulture.Name;
        string imageName = GetBackgroundImageName(currentLang);
        
        try
        {
            string uriString =
                $"pack://application:,,,/Cashier;component/Images/AI/{imageName}";
            BackgroundImage = new BitmapImage(new Uri(uriString));
        }
        catch (Exception)
        {
            // 如果图片不存在，使用默认的中文图片
            string defaultUriString =
                "pack://application:,,,/Cashier;component/Images/AI/AIPupo_zh_CN.png";
            BackgroundImage = new BitmapImage(new Uri(defaultUriString));
        }
    }

    /// <summary>
    /// 根据语言获取对应的图片文件名
    /// </summary>
    private string GetBackgroundImageName(string cultureName)
    {
        // Culture names are matched as whole strings, so a name such as en-US does not hit the en
        // case and falls to the default zh_CN file.
        return cultureName switch
        {
            "zh-CN" => "AIPupo_zh_CN.png",
            "zh-HK" => "AIPupo_zh_HK.png",
            "en" => "AIPupo_en.png",
            "ms-MY" => "AIPupo_ms_MY.png",
            "id" => "AIPupo_id.png",
            _ => "AIPupo_zh_CN.png" // 默认使用中文
        };
    }

    /// <summary>
    /// Fires once per successful refresh. Stopping the timer here means IsExpire stays true until
    /// Refash succeeds and starts it again.
    /// </summary>
    private void Timer_Tick(object sender, EventArgs e)
    {
        IsExpire = true;
        timer.Stop();
    }

    /// <summary>
    /// 刷新二维码
    /// </summary>
    public DelegateCommand RefashCommand
    {
        get => _refashCommand;
        set
        {
            if (Equals(_refashCommand, value))
            {
                return;
            }

            _refashCommand = value;
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(RefashCommand)));
        }
    }

    /// <summary>
    /// 二维码
    /// </summary>
    public BitmapImage QRCodeImage
    {
        get => _qrCodeImage;
        set
        {
            if (Equals(_qrCodeImage, value))
            {
                return;
            }

            _qrCodeImage = value;
            this.OnPropertyChanged(new PropertyChangedEventArgs(nameof(QRCodeImage)));
        }
    }

    /// <summary>
    /// 二维码超时
    /// </summary>
    public bool IsExpire
    {
        get => _isExpire;
        set
        {
            if (_isExpire == value)
            {
                return;
            }

            this.SetProperty(ref _isExpire, value);
        }
    }

    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    /// <summary>
    /// Leaving the region closes the host through the callback captured in OnNavigatedTo; nothing
    /// is invoked if no callback was ever supplied.
    /// </summary>
    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        CloseAI?.Invoke();
    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
        var p = navigationContext.Parameters;
        var closeAI = p.GetValue<Action>("CloseAI");
        // The callback is only replaced when one is passed, so a visit without CloseAI keeps the
        // one from an earlier visit.
        if (closeAI != null)
        {
            CloseAI = closeAI;
        }

        var value = p.GetValue<Thickness>("Margin");
        Margin = value;

        UpdateBackgroundImage();

        // A new code is requested on every visit, and the command is created afterwards, so
        // RefashCommand is null until the first navigation.
        RefashMethod();
        InitCommand();
    }

    /// <summary>
    /// 初始化事件指令
    /// </summary>
    public void InitCommand()
    {
        RefashCommand = new DelegateCommand(RefashMethod);
    }

    /// <summary>
    /// 刷新二维码方法
    /// </summary>
    public void RefashMethod()
    {
        // Refash is started without awaiting, so this returns at once; QRCodeImage, IsExpire and
        // the timer are updated when the service answers.
        Refash();
    }

    private async Task Refash()
    {
        string code = null;
        try
        {
            code = await _aIService.GetAICode();
        }
        catch (Exception)
        {
            // 获取失败按空码处理
            code = null;
        }
        // A thrown exception and an empty code are handled alike: the previous QR image stays
        // bound, a failure toast is shown, and IsExpire is set so the view can offer a refresh.
        if (!string.IsNullOrEmpty(code))
        {
            QRCodeImage = QrCoderHelper.GenerateQRCode(code);
            IsExpire = false;
            timer.Start();
        }
        else
        {
            Toast.Show("二维码获取失败", IconTypeEnum.Error);
            IsExpire = true;
        }
    }

    private Action _closeAI;

    private Thickness _margin;

    private DelegateCommand _refashCommand;

    private BitmapImage _qrCodeImage;

    private bool _isExpire; // 是否超时

    /// <summary>
    /// 刷新超时时间
    /// </summary>
    private DispatcherTimer timer;
}
