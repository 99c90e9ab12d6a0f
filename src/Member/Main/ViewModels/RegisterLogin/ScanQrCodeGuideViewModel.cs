/*
 * Shows a QR-code guide whose picture cycles through four packaged images every two seconds.
 * OnNavigatedTo loads the images, shows the first and starts the timer. Each tick advances the
 * index modulo the image count. OnNavigatedFrom stops the timer and empties the list, so the next
 * navigation reloads the images. Closing removes the "MaskHost_NoClose" region.
 */
using Member.Share.Models;
using Member.Share.Models.Dto;
using Member.Share.Servers;
using Prism.Commands;
using Prism.Common;
using Prism.Regions;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Member.Main.Extensions;

namespace Member.Main.ViewModels.RegisterLogin;

public class ScanQrCodeGuideViewModel : MemberBaseViewModel, INavigationAware
{
    #region Ctor
    public ScanQrCodeGuideViewModel(IRegionManager regionManager)
    {
        
        _regionManager = regionManager;

        // 初始化定时器
        _timer = new System.Windows.Threading.DispatcherTimer();
        _timer.Interval = System.TimeSpan.FromSeconds(2); // 设置2秒间隔
        // DispatcherTimer raises Tick on the UI thread, so OnTimerTick can set the bound
        // GuideImage directly.
        _timer.Tick += OnTimerTick;
        _guideImages = new List<BitmapImage>();
    }
    #endregion

    #region Properties

    private readonly IRegionManager _regionManager;
    private readonly DispatcherTimer _timer;
    private List<BitmapImage> _guideImages;
    private int _currentImageIndex = 0;
    private BitmapImage _qrCodeImage;
    private BitmapImage _guideImage;
    public BitmapImage QRCodeImage { get => _qrCodeImage; set => SetProperty(ref _qrCodeImage, value); }
    public BitmapImage GuideImage { get => _guideImage; set => SetProperty(ref _guideImage, value); }
    #endregion
    #region Command
    private DelegateCommand closeCmd;
    /// <summary>
    /// 取消
    /// </summary>
    public ICommand CloseCmd => closeCmd ?? (closeCmd = new DelegateCommand(OnCloseMethod));
    #endregion
    #region INavigationAware
    public bool IsNavigationTarget(NavigationContext navigationContext)
    {
        return true;
    }

    public void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // 停止定时器
        _timer.Stop();

        // 释放图片资源
        foreach (var image in _guideImages)
        {
            // Each image's UriSource is cleared before the list itself is emptied.
            image.UriSource = null;
        }
        _guideImages.Clear();

    }

    public void OnNavigatedTo(NavigationContext navigationContext)
    {
       
        // InitializeGuideImages clears the list first, so repeated navigations never duplicate
        // images.
        InitializeGuideImages();
        // 立即显示第一张图片
        if (_guideImages.Any())
        {
            // Every navigation restarts the carousel from the first image.
            _currentImageIndex = 0;
            GuideImage = _guideImages[_currentImageIndex];

            // 启动定时器自动轮播
            _timer.Start();
        }
    }
    #endregion
    #region MyRegion
    private void OnCloseMethod()
    {
        _regionManager.CloseRegion("MaskHost_NoClose");
    }
    private void InitializeGuideImages()
    {
        _guideImages.Clear();

        // If creating an image throws, the remaining images are skipped and those already added
        // are kept. With none loaded, the timer is not started.
        try
        {
            var list = new List<string>()
            {
                "pack://application:,,,/Cashier;component/Resource/Images/lrcp1.png",
                "pack://application:,,,/Cashier;component/Resource/Images/lrcp2.png",
                "pack://application:,,,/Cashier;component/Resource/Images/lrcp3.png",
                "pack://application:,,,/Cashier;component/Resource/Images/lrcp4.png"
            };
            foreach (var s in list)
            {
                var image = new BitmapImage(new Uri(s));
                _guideImages.Add(image);
            }
        }
        catch (System.Exception ex)
        {
            _logger.Error(ex, "加载图片异常");
        }

    }

    private void OnTimerTick(object sender, EventArgs e)
    {
        if (_guideImages?.Any() == true)
        {
            // With four images, index 3 becomes (3 + 1) % 4 = 0, so the carousel wraps back to the
            // first picture.
            _currentImageIndex = (_currentImageIndex + 1) % _guideImages.Count;
            GuideImage = _guideImages[_currentImageIndex];
        }
    }
    #endregion
}
