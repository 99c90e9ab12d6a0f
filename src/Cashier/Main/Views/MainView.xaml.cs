/*
 * Hosts the cashier's main window and routes clicks on its content areas to close events, mask
 * removal or pay-state guards. It also runs a small draggable button that snaps to the left or
 * right edge of its canvas. Closing the window is cancelled and handed to the top bar's exit
 * command. On the drag button, DragStarted clears _isDragging, DragDelta sets it and moves the
 * button, and DragCompleted treats a release with no movement as a click. After a drag, and after
 * the non-Windows click, DragCompleted docks the button; the Windows-channel click returns before
 * docking.
 */
using System;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Event;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels;
using Cashier.Main.ViewModels.NavigationBar;
using Cashier.Main.Views.FreshWeight;
using Cashier.Main.Views.OperationArea;
using Cashier.Main.Views.Pay.Scan;
using Cashier.Service.Singleton;
using Infrastructure.Enums;
using Order.Core.Interfaces;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Cashier.Common.Util;
using Shared.Language.Helper;

namespace Cashier.Main.Views;

public partial class MainView : Window
{
    private readonly IContainerProvider _containerProvider;
    private readonly IEventAggregator _eventAggregator;
    /// <summary>
    /// While true, Thumb_DragDelta still marks a drag but leaves the button where it is; CloseAi
    /// sets it back to false.
    /// </summary>
    private bool IsAIOpen = false;

    public MainView(IContainerProvider containerProvider, IEventAggregator eventAggregator)
    {
        _containerProvider = containerProvider;
        _eventAggregator = eventAggregator;

        InitializeComponent();
        this.Loaded += MainView_Loaded;

        // When the debug full-screen setting is off, the window opens in normal state, centred,
        // rather than in the state set in XAML.
        if (!ApplicationConfig.Debug.ShowFullScreen)
        {
            WindowState = WindowState.Normal;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
        }
        this.Closing += MainView_Closing;
    }

    private void MainView_Closing(object? sender, CancelEventArgs e)
    {
        // The close is always cancelled, so the window stays open and the exit is left to the top
        // bar's ExitCommand.
        e.Cancel = true;

        var viewmodel = this._containerProvider.Resolve<MainTopBarViewModel>();
        viewmodel.ExitCommand.Execute();
    }

    private const double ThumbBottomMargin = 80d; // 距离底部 80

    private const string DockSideLeft = "Left";
    private const string DockSideRight = "Right";

    private void MainView_Loaded(object sender, RoutedEventArgs e)
    {
        // With a 60-wide button, showWidth is 20, so Left -20 hides one third of the button past
        // the left edge.
        double showWidth = dragThumb.Width / 3;
        // 初始停靠左侧
        ThumbLeft = -showWidth;
        // This puts the button's bottom at 80% of the canvas height, floored at 0: on a 1000-high
        // canvas with a 60-high button, Top is 740.
        ThumbTop = Math.Max(0, dragCanvas.ActualHeight * 0.8 - dragThumb.Height);
        dragThumb.Tag = DockSideLeft;
    }

    private void UIElement_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (e.LeftButton == MouseButtonState.Pressed)
        {
            try
            {
                // DragMove throws if the left button is no longer down; the exception is ignored,
                // so the press then does nothing.
                this.DragMove();
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// The checks run in order, and the first that applies ends the click: a scan payment in
    /// progress, then an active wait-for-payment mask, then QR-code pay, then share pay, then the
    /// view that was clicked. Only after all of these does the default close path run.
    /// </summary>
    private void ContentControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        //正在扫呗支付（扫码/接口请求）收银区域不能点击
        if (PayConfig.Instance.IsPay)
        {
            _eventAggregator.GetEvent<PayingCloseEvent>().Publish();
            return;
        }

        var regionManager = _containerProvider.Resolve<IRegionManager>();
        //当遮罩界面为【识别中 等待顾客支付界面】收银主界面不能点击
        if (regionManager.Regions.ContainsRegionWithName("MaskHost"))
        {
            var viewName = regionManager.Regions["MaskHost"].ActiveViews;
            if (viewName.Any())
            {
                var view = viewName.FirstOrDefault();
                // While PayUnanswerView is the first active view in MaskHost, clicks on the main
                // area are ignored.
                if (view?.GetType() == typeof(PayUnanswerView))
                {
                    return;
                }
            }
        }

        //支付二维码事件
        if (PayConfig.Instance.IsQRCodePay)
        {
            _eventAggregator.GetEvent<OfflineCodeAnimationEvent>().Publish();
            return;
        }

        //分享付款码
        if (PayConfig.Instance.IsSharePay)
        {
            //分享付款码不支持【小蓝】【购物车】【弹框】【数量修改】【价格修改】
            return;
        }

        if (sender is ContentControl content)
        {
            if (content.Content is OperationAreaMainView) //关闭对应弹框
            {
                _eventAggregator.GetEvent<OperationCloseEvent>().Publish();
                return;
            }

            // DeviceInfoView only gets its close event and then falls through to the default close
            // path below.
            if (content.Content is DeviceInfoView)
            {
                _eventAggregator.GetEvent<DeviceInfoViewCloseEvent>().Publish();
            }
            //关闭【生鲜取单界面】
            if (content.Content is FW_GetOrderView)
            {
                // The fresh-food order view is removed from MaskHost directly, and the click
                // returns before the default path.
                regionManager.Regions["MaskHost"].Remove(content.Content);
                _eventAggregator.GetEvent<FreshCancelPayEvent>().Publish();
                _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.CancelQuickOrder));
                return;
            }
        }

        //收银主界面打开的小蓝界面和菜单默认为 点击收银主界面关闭
        if (_containerProvider.Resolve<IAppOrderService>() is IAppOrderService order)
        {
            // A quick order is deleted and cleared before the mask is closed, so no half-built
            // quick order remains.
            if (order.OrderInfo?.IsQuickOrder == true)
            {
                order.DeleteOrder(order.OrderInfo?.OrderNo);
                order.ClearAll();
            }
        }

        // Default path: close the MaskHost mask, publish the fresh-food cancel, publish the
        // cancel-quick-order message, and tell the vice screen to hide the operation area.
        _containerProvider.Resolve<NavManager>().CloseMask("MaskHost");
        this._eventAggregator.GetEvent<FreshCancelPayEvent>().Publish(); //发送生鲜取单/取消扫码事件

        _eventAggregator.GetEvent<MainMessageEvent>().Publish(new MessageBase(MessageOpType.CancelQuickOrder));
        _eventAggregator.GetEvent<ViceScreenMessageEvent>().Publish(new MessageBase(MessageOpType.OperationArea, false));
        return;
    }

    #region 事件处理

    private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
    {
        // The flag is set before the IsAIOpen check, so a move while the AI panel is open still
        // keeps the release from counting as a click.
        _isDragging = true; // 发生了移动
        if (IsAIOpen) return;

        double tempValue = dragThumb.Width;
        // 使用本地变量减少属性访问
        double newThumbLeft = Clamp(ThumbLeft + e.HorizontalChange, -tempValue, Math.Max(0, dragCanvas.ActualWidth - dragThumb.Width) + tempValue);
        // Keeps the button 80 above the bottom: 1000 - 60 - 80 gives a maximum Top of 860, floored
        // at 0 on small canvases.
        double maxTop = Math.Max(0, dragCanvas.ActualHeight - dragThumb.Height - ThumbBottomMargin);
        double newThumbTop = Clamp(ThumbTop + e.VerticalChange, 0, maxTop);

        // 直接赋值避免重复调用属性设置器
        ThumbLeft = newThumbLeft;
        ThumbTop = newThumbTop;
    }

    /// <summary>
    /// Expects min &lt;= max; both callers keep max at least as large as min.
    /// </summary>
    private static double Clamp(double v, double min, double max) =>
        v < min ? min : (v > max ? max : v);

    /// <summary>
    /// A release with no movement counts as a click: the Windows channel opens DraveRio and returns
    /// without docking; other channels open the AI panel.
    /// </summary>
    private void Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
    {
        // No DragDelta since DragStarted means the button was pressed and released in place, which
        // counts as a click.
        if (!_isDragging)
        {
            if (GlobalData.Instance.CurAppType == AppChannelType.Windows)
            {
                // This path returns before DockThumb; _isDragging is already false here.
                _containerProvider.Resolve<MainLeftBarViewModel>().OpenDraveRio(1);
                return;
            }
            else
            {
                //计算AI 界面打开的位置
                if (DataContext is ShellViewModel shellViewModel)
                {
                    Thickness margin = new Thickness(0, 0, 0, 0);
                    // Near the left edge (Left < 100) the panel opens at 100. Otherwise it is
                    // right-aligned to the canvas: 1200 - 500 gives 700.
                    margin.Left = ThumbLeft < 100 ? 100 : dragCanvas.ActualWidth - RectWidth;
                    // The panel sits RectHeight above the button but no higher than 20: Top 740
                    // gives 390, and Top 200 gives 20.
                    margin.Top = Math.Max(20, ThumbTop - RectHeight);
                    shellViewModel.OpenAI(CloseAi, margin);
                }
            }
        }

        _isDragging = false; // 重置标志
        // Docking runs after every real drag and after the non-Windows click.
        DockThumb();
    }

    private void DockThumb()
    {
        // The left edge of the button is compared with half the canvas width to pick a side. The
        // Windows channel docks fully visible, and other channels hide a third of the button.
        double margin = dragCanvas.ActualWidth / 2;
        double showWidth = GlobalData.Instance.CurAppType == AppChannelType.Windows ? 0 : dragThumb.Width / 3;
        if (ThumbLeft < margin)
        {
            ThumbLeft = -showWidth;
            dragThumb.Tag = DockSideLeft;
        }
        else
        {
            // With a 1000-wide canvas, a 60-wide button and showWidth 20, Left is 960, so 20 hangs
            // past the right edge.
            ThumbLeft = dragCanvas.ActualWidth - dragThumb.Width + showWidth;
            dragThumb.Tag = DockSideRight;
        }
    }

    private void CloseAi()
    {
        IsAIOpen = false;
        // Unlike DockThumb, this repositions through the button's Margin. It splits at half the
        // window Width and places the right side from DesiredSize.Width.
        var left = dragThumb.Margin.Left;

        // 左右自由移动：靠左就吸附左侧半隐藏，靠右就吸附右侧半隐藏
        double margin = Width / 2;
        double showWidth = dragThumb.Width / 3;
        if (left < margin)
        {
            dragThumb.Margin = new Thickness(-showWidth, dragThumb.Margin.Top, 0, 0);
            dragThumb.Tag = DockSideLeft;
        }
        else
        {
            dragThumb.Margin = new Thickness(DesiredSize.Width - dragThumb.Width + showWidth, dragThumb.Margin.Top, 0, 0);
            dragThumb.Tag = DockSideRight;
        }
    }

    private void AIPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Any left press in the AI area closes the AiRegion mask.
        _containerProvider.Resolve<NavManager>().CloseMask("AiRegion");
    }

    private double ThumbLeft
    {
        get
        {
            double left = Canvas.GetLeft(dragThumb);
            // Canvas.GetLeft returns NaN when no Left is set, and that is read as 0.
            return double.IsNaN(left) ? 0 : left;
        }
        set => Canvas.SetLeft(dragThumb, value);
    }

    private double ThumbTop
    {
        get
        {
            double top = Canvas.GetTop(dragThumb);
            return double.IsNaN(top) ? 0 : top;
        }
        set => Canvas.SetTop(dragThumb, value);
    }
    /// <summary>
    /// Size of the AI panel, used in Thumb_DragCompleted to place it beside the button.
    /// </summary>
    private double RectWidth = 500;
    double RectHeight = 350; // AI工具栏的尺寸
    private bool _isDragging; // 新增标志

    private void dragThumb_DragStarted(object sender, DragStartedEventArgs e)
    {
        // Cleared at the start of each drag, so only a DragDelta in this drag can mark it as a
        // move.
        _isDragging = false; // 重置拖动状态
    }

    private void ContentControl_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        // A left press on this area closes the DownData mask.
        _containerProvider.Resolve<NavManager>().CloseMask("DownData");
    }

    #endregion
}
