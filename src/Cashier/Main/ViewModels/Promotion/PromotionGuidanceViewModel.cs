/*
 * Shows a guidance popup that cycles through three step images on a two-second timer, together
 * with a localized heading. Init builds the pack URIs, shows the image at the current index, and
 * starts a DispatcherTimer whose ticks advance the index. Clear stops the timer and drops the
 * image. Init runs on each navigation to the view and through LoadCmd. Clear runs on navigating
 * away and on close, which also closes the mask in PayResultRegion.
 */
using Cashier.Infrastructure;
using Cashier.Main.Mask;
using Cashier.Service.Interface;
using Cashier.UIPro.Prompt;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows;
using Shared.Language.Helper;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Cashier.Main.ViewModels.Promotion
{
    public class PromotionGuidanceViewModel : MiveDorViewModelBase, INavigationAware
    {
        #region Fields
        private List<string> imagePaths; // 存储三张图片路径
        /// <summary>
        /// Not reset in Init, so a reused instance starts from the image it last showed.
        /// </summary>
        private int currentIndex; // 当前显示图片的索引
        private string imgPathFormat = "pack://application:,,,/Cashier;component/images/Promotion/create_step{0}.png"; // 图片路径格式化字符串
        private DispatcherTimer timer;
        #endregion

        #region Properties
        private readonly NavManager _navManager;
        private BitmapImage _imageSource;
        public BitmapImage ImageSource
        {
            get => _imageSource;
            set
            {
                if (Equals(_imageSource, value)) return;
                SetProperty(ref _imageSource, value);
            }
        }
        private string _loginAppTip;
        public string LoginAppTip
        {
            get => _loginAppTip;
            set
            {
                if (string.Equals(_loginAppTip, value, StringComparison.Ordinal)) return;
                SetProperty(ref _loginAppTip, value);
            }
        }
        #endregion

        #region ICommands & Events
        public ICommand CloseCommand { get; }
        public ICommand LoadCmd { get; }
        #endregion

        public PromotionGuidanceViewModel(NavManager navManager):base(null)
        {
            CloseCommand = new DelegateCommand(CloseMethod);
            LoadCmd = new DelegateCommand(Init);
            _navManager = navManager;
        }
        public void Init() {
            LoginAppTip = LocalizationHelper.GetStringByValue("如何创建促销活动", "zh-CN");
            // 初始化图片路径列表
            imagePaths = new List<string>();
            // Indexes 1 through 3 fill the {0} slot of the format string.
            for (int i = 1; i <= 3; i++)
            {
                imagePaths.Add(string.Format(imgPathFormat, i));
            }

            // 初始化显示第一张图片
            ImageSource = CreateBitmapImage(imagePaths[currentIndex]);
            // 初始化定时器
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(2); // 每隔 2 秒切换图片
            timer.Tick += Timer_Tick;
            // The timer raises ticks on the UI dispatcher, so the handler can set the bound image
            // directly.
            timer.Start();
        }

        // 定时器触发事件，切换图片
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Wraps around: from index 2 with three paths, (2 + 1) % 3 returns to 0.
            currentIndex = (currentIndex + 1) % imagePaths.Count; // 循环切换图片索引
            ImageSource = CreateBitmapImage(imagePaths[currentIndex]);
        }

        // 根据图片 URI 字符串创建 BitmapImage 对象
        private BitmapImage CreateBitmapImage(string uriString)
        {
            // Any failure yields null, leaving the bound image empty for that step while the timer
            // keeps running.
            try
            {
                Uri uri = new Uri(uriString);
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.UriSource = uri;
                // OnLoad reads the whole image during EndInit, so the resource is not held open
                // afterward.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                // With both decode sizes set, the image is decoded at exactly 520 by 384 whatever
                // its own aspect ratio.
                bitmapImage.DecodePixelWidth = 520; // 设置显示图片的宽度
                bitmapImage.DecodePixelHeight = 384; // 设置显示图片的高度
                bitmapImage.EndInit();
                // Freezing makes the bitmap read-only and usable from any thread.
                bitmapImage.Freeze();
                return bitmapImage;
            }
            catch (Exception)
            {
                // 处理图片创建失败的情况
                return null;
            }
        }
        // 释放资源
        public void Clear()
        {
            if (timer != null)
            {
                timer.Stop();
                // Dropping the reference lets a later Init start a new timer.
                timer = null;
            }
            if (ImageSource != null)
            {
                ImageSource = null;
            }
        }
        // 关闭窗口
        void CloseMethod() {
            // Clears first, so the timer stops ticking once the popup is gone.
            Clear();
            _navManager.CloseMask("PayResultRegion");
        }

        #region Navigation
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            Init();
        }
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance, so OnNavigatedTo calls Init on it
            // again.
            return true;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            Clear();
        }
        #endregion
    }
}
