/*
 * Singleton controlling the customer-facing secondary screen window. A start, serialized by a
 * one-slot semaphore, reloads the vice-screen setting from dictionary_table and measures the
 * non-primary monitor in WPF device-independent units. It then creates or moves
 * SecondaryScreenView on the UI dispatcher and loads its advertisements, or closes the window when
 * the screen is absent or disabled. The other public methods marshal onto the dispatcher and
 * forward to the cached SecondaryScreenViewModel, re-reading it from the view's DataContext when
 * the cache is empty.
 */
using Cashier.Infrastructure.Helper.Graphic;
using Cashier.Main.Views;
using Cashier.Model;
using Cashier.Model.DbEntity;
using DryIoc;
using Newtonsoft.Json;
using NLog;
using Prism.Events;
using Shared.Util;
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Cashier.Common.Share;
using Cashier.Data.DAL;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// 双屏管理器
    /// </summary>
    public class SecondaryScreenManager
    {
        /// <summary>
        /// Window position and size in device-independent units, written by LoadViceScreenSetting
        /// and applied on each start; they keep their last values when no non-primary monitor is
        /// found.
        /// </summary>
        private int _left;
        private int _top;
        private int _width;
        private int _height;
        private SecondaryScreenView view;
        private SecondaryScreenViewModel viewModel;
        private const int LOGPIXELSX = 88;
        private const int LOGPIXELSY = 90;

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int nIndex);
        /// <summary>
        /// One slot, so a second StartViceScreenAsync waits until the current start has finished
        /// loading settings, placing the window and loading advertisements.
        /// </summary>
        private readonly SemaphoreSlim _startLock = new SemaphoreSlim(1, 1);

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public ViceScreenSetting viceScreenSetting { get; set; } = new ViceScreenSetting();

        private static SecondaryScreenManager instance = null;
        private static readonly object _instanceLock = new object();
        /// <summary>
        /// Double-checked locking: the lock is taken only while the instance is still null, and the
        /// second check stops two threads that both saw null from creating two instances.
        /// </summary>
        public static SecondaryScreenManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (_instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new SecondaryScreenManager();
                        }
                    }
                }
                return instance;
            }
        }



        private System.Timers.Timer timer;

        /// <summary>
        /// 是否存在副屏
        /// </summary>
        public bool HasViceScreen { get; set; }

        /// <summary>
        /// 是否启动副屏
        /// </summary>
        public bool IsEnableViceScreen => HasViceScreen && viceScreenSetting != null && viceScreenSetting.IsEnableSencondView;
        #region ==方法==
        /// <summary>
        /// 加载副屏设置
        /// </summary>
        /// <returns></returns>
        public void LoadViceScreenSet()
        {
            try
            {
                EntityBaseDAL<dictionary_table> dictionary_tableDAL = new EntityBaseDAL<dictionary_table>();
                // The setting is stored as JSON in the value column of the row keyed viceScreen.
                string sql = "select value from dictionary_table where key='viceScreen'";
                var model = dictionary_tableDAL.GetBySql(sql);
                // With no row yet, a disabled default with ShufflingTime "3" is created and saved
                // so later loads read it back.
                if (model == null)
                {
                    viceScreenSetting = new ViceScreenSetting
                    {
                        IsEnableSencondView = false,
                        ShufflingTime = "3"
                    };
                    var screen = new dictionary_table
                    {
                        id = IdWorker.Instance.nextId(),
                        Key = "viceScreen",
                        Value = JsonConvert.SerializeObject(viceScreenSetting)
                    };
                    dictionary_tableDAL.Insert(screen);
                }
                else
                {
                    viceScreenSetting = JsonConvert.DeserializeObject<ViceScreenSetting>(model.Value);
                }

                // Weight visibility is pushed on every load; RefreshWeightVisibility does nothing
                // when it finds no view model.
                Visibility weightVisibility = viceScreenSetting.IsShowWeight ? Visibility.Visible : Visibility.Collapsed;
                RefreshWeightVisibility(weightVisibility);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a start goes on with whatever
                // viceScreenSetting holds.
                _logger.Error(ex, "加载副屏设置出错:" + ex.Message);
            }
        }

        public void StartViceScreen()
        {
            // Fire-and-forget; StartViceScreenInternal catches and logs its own exceptions from
            // the window setup.
            _ = StartViceScreenAsync();

        }

        public async Task StartViceScreenAsync()
        {
            // ConfigureAwait(false) lets the rest run on a pool thread, which is why all window
            // work goes through the dispatcher.
            await _startLock.WaitAsync().ConfigureAwait(false);
            try
            {
                await StartViceScreenInternal().ConfigureAwait(false); 
            }
            finally
            {
                // Released in finally so a failed start does not block later ones.
                _startLock.Release();
            }
        }

        private async Task StartViceScreenInternal()
        {
            // 加载显示控件
            try
            {
                // Must run first: IsEnableViceScreen depends on the HasViceScreen and
                // viceScreenSetting values it refreshes.
                LoadViceScreenSetting();
                if (IsEnableViceScreen)
                {
                    if (timer != null)
                    {
                        timer.Stop();
                        timer.Dispose();
                    }
                    timer = null;

                    System.Windows.Application app = System.Windows.Application.Current;
                    // Without a WPF application there is nothing to show, and the status log line
                    // is skipped.
                    if (app == null) return;
                    await app.Dispatcher.InvokeAsync(() =>
                    {
                        // The window is built once; its Closed handler clears both cached
                        // references so the next start creates a new window.
                        if (view == null)
                        {
                            view = new SecondaryScreenView();
                            viewModel = view.DataContext as SecondaryScreenViewModel;
                            view.Closed += (s, e) =>
                            {
                                viewModel?.UnInitEvent();
                                view = null;
                                viewModel = null;
                            };
                            view.ShowInTaskbar = false;
                            view.WindowState = WindowState.Normal;
                            view.Show();
                        }
                        // Bounds are applied on every start, so an existing window follows the
                        // current monitor layout.
                        view.Left = _left;
                        view.Top = _top;
                        view.Width = _width;
                        view.Height = _height;
                        viewModel?.ShowDefaultImage();
                    });
                    await LoadAdvertisementsAsync().ConfigureAwait(false);
                }
                else
                {
                    ViceScreenHide();
                }
                _logger.Info($"副屏信息：是否存在双屏：{HasViceScreen}，是否启用副屏{IsEnableViceScreen}");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "加载副屏信息错误:" + ex.Message);
            }
        }
        #region 加载副屏设置信息
        /// <summary>
        /// 
        /// 加载副屏设置信息
        /// </summary>
        private void LoadViceScreenSetting()
        {
            LoadViceScreenSet();

            var screenNum = Screen.AllScreens.Length;
            // Under a debugger with one monitor, a 1366x768 secondary screen is simulated at the
            // stored _left and _top.
            if (Debugger.IsAttached && screenNum == 1)
            {
                HasViceScreen = true;
                _width = 1366;
                _height = 768;
            }
            // This method sets HasViceScreen only to true; with one monitor and no debugger it
            // keeps its previous value.
            if (screenNum > 1)
            {
                HasViceScreen = true;
                Screen screen = Screen.AllScreens.Find(k => k.Primary == false);
                if (screen == null)
                {
                    return;
                }

                // Pixel bounds are scaled to device-independent units by 96 over the DPI,
                // multiplying before the integer division; for example, a 1920-pixel-wide screen
                // at DpiX 144 gives 1920*96/144 = 1280.
                _width = screen.Bounds.Width * 96 / ScreenWorkArea.DpiX;
                _height = screen.Bounds.Height * 96 / ScreenWorkArea.DpiY;
                _left = screen.Bounds.Left * 96 / ScreenWorkArea.DpiX;
                _top = screen.Bounds.Top * 96 / ScreenWorkArea.DpiY;
                _logger.Info($"left={_left}");
            }
        }
        #endregion

        /// <summary>
        /// 隐藏副屏
        /// </summary>
        public void ViceScreenHide()
        {
            System.Windows.Application app = System.Windows.Application.Current;
            // Invoke blocks until the work finishes on the UI thread; with no application nothing
            // happens.
            app?.Dispatcher.Invoke(UnSafeViceScreenHide);

            void UnSafeViceScreenHide()
            {
                SecondaryScreenViewModel model = viewModel ?? view?.DataContext as SecondaryScreenViewModel;

                // When neither the cache nor the window's DataContext gives a view model, the
                // window is left as it is.
                if (model is null) return;

                model.UnInitEvent();
                // viewModel is cleared before Close so the Closed handler, which reads this field,
                // finds null and does not call UnInitEvent a second time.
                viewModel = null;
                view?.Close();
                view = null;
            }
        }
        #region 加载广告图片
        /// <summary>
        /// 加载广告图片（只负责加载图片和更新属性）
        /// </summary>
        /// <returns></returns>
        public Task LoadAdvertisementsAsync()
        {
            System.Windows.Application app = System.Windows.Application.Current;
            if (app == null) return Task.CompletedTask;

            // InvokeAsync with an async lambda yields a dispatcher operation wrapping a Task;
            // Unwrap gives a task that completes when the advertisement load itself finishes, not
            // when the lambda first yields.
            return app.Dispatcher.InvokeAsync(async () =>
            {
                if (view == null) return;

                // 获取 ViewModel（如果缓存为空则重新获取）
                if (viewModel == null)
                {
                    viewModel = view.DataContext as SecondaryScreenViewModel;
                }

                if (viewModel == null) return;

                // 只加载图片和更新属性，不启动任务
                await viewModel.LoadAdvertisementsAsync(false);
            }).Task.Unwrap();
        }

        /// <summary>
        /// 停止轮播任务
        /// 仅停止任务，不清理资源
        /// </summary>
        public void StopCarouselTask()
        {
            System.Windows.Application app = System.Windows.Application.Current;
            if (app == null) return;

            // Runs on the UI thread; with no window and no cached view model there is nothing to
            // stop.
            app.Dispatcher.Invoke(() =>
            {
                if (viewModel == null && view != null)
                {
                    viewModel = view.DataContext as SecondaryScreenViewModel;
                }

                viewModel?.StopCarouselTask();
            });
        }
        #endregion

        #region  重量显示
        public void RefreshWeightVisibility(Visibility weightVisibility)
        {
            System.Windows.Application app = System.Windows.Application.Current;
            if (app == null) return;

            // Applied only when a view model can be found; otherwise the call has no effect.
            app.Dispatcher.Invoke(() =>
            {
                if (viewModel == null && view != null)
                {
                    viewModel = view.DataContext as SecondaryScreenViewModel;
                }
                if (viewModel != null)
                {
                    viewModel.WeightVisibility = weightVisibility;
                }
            });
        }
        #endregion

        #region 购物车副屏
        public void SetShoppingCartDataView()
        {
            System.Windows.Application app = System.Windows.Application.Current;
            if (app == null) return;

            // Synchronous dispatcher call, so the caller waits until SetShoppingCartDataView has
            // run on the view model.
            app.Dispatcher.Invoke(() =>
            {
                if (viewModel == null && view != null)
                {
                    viewModel = view.DataContext as SecondaryScreenViewModel;
                }
                viewModel?.SetShoppingCartDataView();
            });
        }

        #endregion
        #endregion

    }
}
