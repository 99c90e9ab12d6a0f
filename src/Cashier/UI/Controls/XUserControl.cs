/*
 * UserControl base that calls InitData on a LibViewModelBase DataContext on each Loaded. The call
 * is skipped when the view model reports design mode or when AutoInitDataOnLoaded is false.
 */
using Cashier.UI.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cashier.UI.Controls
{
    public class XUserControl : UserControl
    {
        /// <summary>
        /// 是否过时自动初始化，因为有些控件是USERCONTROL允许多加载的，那么ViewLoaded会导致不停的调用初始化
        /// </summary>
        public bool AutoInitDataOnLoaded { get; set; } = true;

        public XUserControl()
        {
            this.Loaded += XUserControl_Loaded;
        }

        /// <summary>
        /// Loaded fires again each time the control re-enters the visual tree, so InitData can run
        /// many times for the same view model.
        /// </summary>
        private void XUserControl_Loaded(object sender, RoutedEventArgs e)
        {
           if(AutoInitDataOnLoaded)
            {
                if (DataContext is LibViewModelBase vm && (!vm.IsInDesignMode))
                {
                    vm.InitData();
                }
            }
        }
    }
}
