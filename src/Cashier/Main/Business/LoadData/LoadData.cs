/*
 * Creates singleton view models and views ahead of use, and once the dispatcher is idle, drives
 * hidden regions of the main window through the product editor, barcode, scan and cash payment
 * views. When the supermarket business version is set, it also opens the goods picker. It then
 * closes each of these views. Region visibility is hidden during this work and restored in
 * finally, so a failed navigation still leaves the window visible.
 */
using Cashier.Interfaces;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.FreshWeight;
using Cashier.Main.Views;
using Cashier.Main.Views.FreshWeight;
using Cashier.Main.Views.Pay.Cash;
using Cashier.Main.Views.Pay.Scan;
using NLog;
using Prism.Ioc;
using Product.Core.Interfaces;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Main.Views.Goods;
using Prism.Regions;

namespace Cashier.Main.Business.LoadData;

public class LoadData : ILoadData
{
    private readonly IContainerProvider _containerProvider;
    private readonly IDispatcherService _dispatcherService;
    private readonly NavManager _navManager;
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public LoadData(IContainerProvider containerProvider, NavManager navManager, IDispatcherService dispatcherService)
    {
        _containerProvider = containerProvider;
        _dispatcherService = dispatcherService;
        _navManager = navManager;
    }


    public void PreLoadData()
    {
        // ApplicationIdle priority holds the work until the dispatcher has nothing more urgent to
        // do. The lambda becomes an async void Action, so an exception outside the try is raised
        // on the dispatcher, not returned to the caller of PreLoadData.
        Application.Current.Dispatcher.BeginInvoke(new Action(async () =>
        {
            _logger.Info("开始预加载数据");

            //预先创建单例ViewModel
            _containerProvider.Resolve<FW_MorePayViewModel>();

            var _navRegionManager = _containerProvider.Resolve<INavRegionManager>();

            //预先创建单例View
            _containerProvider.Resolve<FW_MorePayView>();

            // Yielding at Background priority lets pending higher-priority dispatcher work run
            // before the navigations start.
            await Dispatcher.Yield(DispatcherPriority.Background);

            // If the main window is not a MainView, only the two log lines run.
            if (Application.Current.MainWindow is MainView main)
            {
                try
                {
                    // The three regions are hidden first, so the preloaded views are never seen.
                    main.MaskHost.Visibility = Visibility.Hidden;
                    main.MainSecondRegion.Visibility = Visibility.Hidden;
                    main.DraveRioRegion.Visibility = Visibility.Hidden;

                    //触发编辑商品页面
                    _navRegionManager.NavProductRegion("MainSecondRegion", "编辑商品", "AddProductView");

                    // IsPreLoad tells the barcode view that this navigation is only a preload.
                    _navManager.IRegionManager.RequestNavigate("MainSecondRegion", "BarcodeMainView",
                        new NavigationParameters { { "IsPreLoad", true } });

                    // Each 10 ms delay gives the dispatcher a turn between navigations. The scan
                    // and cash views both go into MaskHost, one after the other.
                    await Task.Delay(10);

                    _navManager.RequestNavigate<ScanMainView>("MaskHost");

                    await Task.Delay(10);

                    _navManager.RequestNavigate<CashMainView>("MaskHost");
                    await Task.Delay(10);

                    if (GlobalObject.SaleConfig.BusinessVersion.Equals(BusinessVersion.SuperMarket))
                        _navManager.RequestNavigate<SelectGoodsView>("SuperMarket_SelectGoods", new NavigationParameters{{"IsPreLoad", true}}, false);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "预加载视图异常");
                }
                finally
                {
                    //关闭编辑商品
                    _navRegionManager.CloseNavMaskHostRegion("MainSecondRegion", "AddProductView");

                    //关闭预加载的条码收银
                    RemoveScaleView("MainSecondRegion", "BarcodeMainView", _navManager.IRegionManager);

                    //关闭预加载选择商品弹窗
                    _navManager.CloseMask("SuperMarket_SelectGoods");

                    //关闭微信，支付宝扫码支付
                    _navManager.CloseMask("MaskHost");

                    // Visibility is restored last, after every preloaded view has been closed.
                    main.MainSecondRegion.Visibility = Visibility.Visible;
                    main.MaskHost.Visibility = Visibility.Visible;
                    main.DraveRioRegion.Visibility = Visibility.Visible;
                }
            }
            _logger.Info("预加载数据完成");
        }), DispatcherPriority.ApplicationIdle);
    }

    /// <summary>
    /// 移除指令视图
    /// </summary>
    /// <param name="RegionName"></param>
    /// <param name="ViewName"></param>
    /// <param name="_regionManager"></param>
    private void RemoveScaleView(string RegionName, string ViewName, IRegionManager _regionManager)
    {
        // Finds the active view by comparing ViewName with the result of
        // SubstringFromLast(ViewName.Length) on the view's ToString text, which for a UserControl
        // is its full type name unless overridden.
        var scaleView = _regionManager.Regions[RegionName].ActiveViews.FirstOrDefault(t =>
            t.ToString().SubstringFromLast(ViewName.Length) == ViewName) as UserControl;
        if (scaleView is not null)
        {
            var reg = _regionManager.Regions["MainSecondRegion"];

            var dataContextAware = scaleView.DataContext as INavigationAware;

            // The view model gets OnNavigatedFrom with a context that has no target Uri, as if the
            // view were navigated away from. It is then disposed if it implements IDisposable.
            var navigationContext = new NavigationContext(reg.NavigationService, null);

            if (dataContextAware != null)
                dataContextAware.OnNavigatedFrom(navigationContext);

            if (scaleView.DataContext is IDisposable)
                ((IDisposable)scaleView.DataContext).Dispose();

            // Removing the view from the region is what actually closes it.
            _regionManager.Regions[RegionName].Remove(scaleView);
        }
    }
}
