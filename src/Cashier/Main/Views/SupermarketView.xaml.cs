/*
 * A supermarket view that reacts to SelectedGoodsMessageEvent messages by switching the goods
 * panel (bdGoods) between a widened overlay and its right-docked layout. While the panel is
 * widened, a left-button release outside the inner goodsBack grid closes it by emptying the
 * SuperMarket_SelectGoods region. The region manager and event aggregator come in through the
 * constructor, and the subscription is made there.
 */
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Cashier.Core.Event;
using Cashier.UI;
using Prism.Events;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.Main.Views
{
    /// <summary>
    /// SupermarketView.xaml 的交互逻辑
    /// </summary>
    public partial class SupermarketView : UserControl
    {
         
        private readonly IEventAggregator _ea;
        private readonly IRegionManager _regionManager;
        public SupermarketView(IRegionManager regionManager, IEventAggregator ea)
        {
            InitializeComponent();
            _regionManager = regionManager;
            this._ea = ea;
            _ea.GetEvent<SelectedGoodsMessageEvent>().Subscribe(OnSelectedGoodsExpand);
        }
        private void OnSelectedGoodsExpand(MessageBase obj)
        {
            if (obj == null)
            {
                return;
            }
            switch (obj.OpType)
            {
                // ShowClose (the goods panel widened) stretches the goods panel across the view
                // behind a dark backdrop and listens for clicks outside the goods area. Each
                // ShowClose adds the handler once more, and only ShowPull removes it.
                case MessageOpType.ShowClose:

                    // Dispatcher.Invoke runs the changes on the control's own thread, because WPF
                    // elements can only be touched there; any exception thrown is swallowed.
                    try
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            bdGoods.HorizontalAlignment = HorizontalAlignment.Stretch;
                            bdGoods.Background = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#70000000"));
                            bdGoods.PreviewMouseLeftButtonUp += BdGoods_MouseLeftButtonDown;
                        }));
                    }
                    catch
                    {
                    }
                    break;

                // ShowPull docks the panel to the right again, detaches the outside-click handler
                // and clears the backdrop. Removing a handler that isn't attached has no effect.
                case MessageOpType.ShowPull:

                    try
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            bdGoods.HorizontalAlignment = HorizontalAlignment.Right;
                            bdGoods.PreviewMouseLeftButtonUp -= BdGoods_MouseLeftButtonDown;
                            bdGoods.Background = null;
                        }));
                    }
                    catch
                    {
                    }

                    break;

                // Close only clears the backdrop; the alignment and any attached handler stay as
                // they were.
                case MessageOpType.Close:

                    try
                    {
                        Dispatcher.Invoke(new Action(() =>
                        {
                            bdGoods.Background = null;
                        }));
                    }
                    catch
                    {
                    }


                    break;
            }
        }

        /// <summary>
        /// This handler is attached to PreviewMouseLeftButtonUp on ShowClose, so it runs when the
        /// button is released. It looks up the goodsBack grid inside bdGoods and acts only when
        /// that grid is visible and has been laid out (width plus height above zero).
        /// </summary>
        private void BdGoods_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var goodsBack = UiComponentHelper.FindVisualChildItem<Grid>(bdGoods, "goodsBack");
            if (goodsBack != null)
            {
                if (goodsBack.Visibility == Visibility.Visible)
                {
                    if (goodsBack.ActualHeight + goodsBack.ActualWidth > 0)
                    {
                        // The position is relative to goodsBack, so a point is inside when X is
                        // from 0 to ActualWidth and Y is from 0 to ActualHeight. For example, on a
                        // 400 by 600 grid, a release at (-20, 100) counts as outside and closes
                        // the panel, while (200, 300) does nothing.
                        var position = e.GetPosition(goodsBack);
                        if (position.X < 0 || position.X > goodsBack.ActualWidth || position.Y < 0 || position.Y > goodsBack.ActualHeight)
                        {
                            bdGoods.Background = null;

                            // Emptying the region removes the goods views, but the Stretch
                            // alignment and the handler set on ShowClose remain.
                            _regionManager.Regions["SuperMarket_SelectGoods"].RemoveAll();
                        }
                    }
                }
            }
        }
    }
}
