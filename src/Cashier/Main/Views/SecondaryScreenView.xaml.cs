/*
 * Secondary window that shows the shopping cart in orderItemGrid and keeps the newest row in view.
 * Its view model comes from the global container. SetupCollectionListener runs on Loaded, on
 * DataContext changes and when the view model reports a new ShoppingCartDataView, and keeps one
 * CollectionChanged subscription on the current cart view. Adds, removes and resets then queue a
 * scroll to the last row. When ApplicationConfig.Debug.IsRelease is true, a window message hook
 * handles mouse activation itself.
 */
using Cashier.Common.Config;
using Cashier.Interfaces;
using Cashier.Main.ViewModels; // 引入视图模型命名空间
using Cashier.Model; // 引入模型命名空间
using Prism.Commands; // 引入Prism命令
using Prism.Ioc; // 引入Prism依赖注入容器
using Cashier.UI.Controls; // 引入UI控件命名空间
using System; // 系统基础功能命名空间
using System.Collections.Specialized; // 集合更改通知
using System.Collections; // 集合接口和类
using System.ComponentModel; // 组件模型命名空间
using System.IO; // 输入输出操作命名空间
using System.Linq; // LINQ查询命名空间（用于数据查询）
using System.Windows; // WPF核心命名空间
using System.Windows.Controls;
using System.Windows.Input; // 输入事件处理命名空间
using System.Windows.Interop; // 互操作功能命名空间（用于窗口句柄操作）
using System.Windows.Media; // 媒体处理命名空间
using System.Windows.Media.Imaging; // 图像处理命名空间
using System.Windows.Threading;
using WPFLocalizeExtension.Engine; // 本地化引擎命名空间

// 抑制"字段未赋值且应声明为可为空"的编译器警告
#pragma warning disable 8618

namespace Cashier.Main.Views
{
    public partial class SecondaryScreenView : Window
    {
        // 保存当前绑定的集合，用于解除事件绑定（修复资源泄漏）
        private INotifyCollectionChanged? _currentCollection;

        // 保存当前监听的视图模型，用于解除属性变化事件绑定
        private INotifyPropertyChanged? _currentViewModel;

        /// <summary>
        /// The DataContext is assigned before DataContextChanged is subscribed, so that first view
        /// model is wired up by the Loaded handler instead.
        /// </summary>
        public SecondaryScreenView()
        {
            InitializeComponent();
            // SecondaryScreenManager creates the window with new and reads its view model back from DataContext.
            DataContext = Infrastructure.GlobalContainer.Resolve<SecondaryScreenViewModel>();
            Loaded += SecondaryScreenView_Loaded;
            // 注意：此窗口存在两套彼此无关的集合（ShoppingCartDataView 和 Items），
            // 所以不能只监听 Items；一旦 DataContext 或 ShoppingCartDataView 变化，就需要重新解绑/重绑。
            DataContextChanged += SecondaryScreenView_DataContextChanged;
        }

        private void SecondaryScreenView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            SetupCollectionListener();
        }

        /// <summary>
        /// SecondaryScreenView加载完成事件处理
        /// </summary>
        private void SecondaryScreenView_Loaded(object sender, RoutedEventArgs e)
        {
            SetupCollectionListener();
        }

        /// <summary>
        /// 设置集合监听器，监听ShoppingCartDataView的变化
        /// </summary>
        private void SetupCollectionListener()
        {
            // If DataContext is not a SecondaryScreenViewModel nothing changes, and earlier
            // subscriptions stay on the previous objects.
            if (DataContext is SecondaryScreenViewModel viewModel)
            {
                var dataView = viewModel.ShoppingCartViewModel.ShoppingCartDataView;
                // A null cart view leaves whatever collection was subscribed before still
                // subscribed.
                if (dataView != null)
                {
                    // 先解绑之前绑定的集合（包括同一实例），防止事件累积
                    if (_currentCollection != null)
                    {
                        // Loaded and DataContextChanged can both run this for one collection.
                        // Without the removal, each pass would add another handler and scroll more
                        // than once per change.
                        _currentCollection.CollectionChanged -= ShoppingCart_CollectionChanged;
                    }

                    _currentCollection = dataView;

                    if (_currentCollection != null)
                    {
                        _currentCollection.CollectionChanged += ShoppingCart_CollectionChanged;
                        // 初始加载时也尝试滚动，以防已经有数据
                        ScrollToBottom();
                    }
                }

                // 因为 ShoppingCartDataView 可能会在其他时间点被重新赋值，监听它可以重新绑定
                if (viewModel is INotifyPropertyChanged notify && !ReferenceEquals(_currentViewModel, notify))
                {
                    // Reached only for a new view model instance. The old one is unhooked, so its
                    // property changes can no longer rebind this window.
                    if (_currentViewModel != null)
                    {
                        _currentViewModel.PropertyChanged -= ViewModel_PropertyChanged;
                    }

                    _currentViewModel = notify;
                    notify.PropertyChanged += ViewModel_PropertyChanged;
                }
            }
        }

        private void ViewModel_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Only a ShoppingCartDataView notification rebinds; other property changes are
            // ignored.
            if (e.PropertyName == "ShoppingCartDataView")
            {
                SetupCollectionListener();
            }
        }

        /// <summary>
        /// Move and Replace actions do not scroll; only changes that can alter the row count or
        /// reload the list do.
        /// </summary>
        private void ShoppingCart_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
             // 只要有添加、删除或者刷新，就滚动
            if (e.Action == NotifyCollectionChangedAction.Add ||
                e.Action == NotifyCollectionChangedAction.Reset ||
                e.Action == NotifyCollectionChangedAction.Remove)
            {
                // 在Dispatcher中执行
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Queued at Background priority, below layout and render, so the grid has
                    // taken in the change before the last row is looked up.
                    ScrollToBottom();
                }), DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// 滚动到底部，显示最后一项
        /// </summary>
    private void ScrollToBottom()
    {
        // Reads rows from the grid's Items rather than from the cart view; an empty grid is left
        // as it is.
        if (orderItemGrid.Items.Count > 0)
        {
            var lastItem = orderItemGrid.Items[orderItemGrid.Items.Count - 1];
            
            // 1. Scroll to show it
            orderItemGrid.ScrollIntoView(lastItem);
        }
    }

        /// <summary>
        /// 窗口源初始化完成事件处理
        /// 在此事件中添加窗口消息钩子以处理系统消息
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            
            // The hook is added only in release configuration, so other runs keep default
            // activation handling.
            if (ApplicationConfig.Debug.IsRelease)
            {
                // The HwndSource exists only once the source is initialized, which is why the hook
                // is attached here rather than in the constructor.
                HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
                source.AddHook(WndProc);
            }
        }

        /// <summary>
        /// 窗口消息处理回调函数
        /// 用于处理窗口激活等系统消息，防止窗口获取焦点
        /// </summary>
        /// <param name="hwnd">窗口句柄</param>
        /// <param name="msg">消息标识符</param>
        /// <param name="wParam">消息参数</param>
        /// <param name="lParam">消息参数</param>
        /// <param name="handled">指示消息是否已处理</param>
        /// <returns>处理结果</returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            const int WM_MOUSEACTIVATE = 0x0021;
            // Only mouse-activation messages are intercepted. Marking them handled skips WPF's
            // default processing and returns 3 to Windows. Every other message returns zero with
            // handled left false, so it continues normally.
            if (msg == WM_MOUSEACTIVATE)
            {
                handled = true;
                return new IntPtr(3);
            }
            
            return IntPtr.Zero;
        }



        /// <summary>
        /// Any selection change, including picking an earlier row, scrolls the grid back to the
        /// last row.
        /// </summary>
        private void orderItemGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
             //滚动到底部
            if (orderItemGrid.Items.Count > 0)
            {
                // 1. 滚动显示最后一项
                var lastItem = orderItemGrid.Items[orderItemGrid.Items.Count - 1];
                orderItemGrid.ScrollIntoView(lastItem);
            }
        }
    }
}
