/*
 * A shift-change page whose data comes from a ShiftViewModel that is set as its DataContext from
 * outside. Each time the control loads, it asks that view model to initialize the shift, passing
 * false.
 */
using Cashier.Main.ViewModels;
using Cashier.Model.Message;
using Cashier.Model.Shift;
using Cashier.Service;
using Cashier.UI.Controls;
using LiveCharts;
using LiveCharts.Wpf;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Shared.Util;
using System.Windows;
using System.Windows.Controls;
using Cashier.Data;
using Cashier.Common.Helper;
using Cashier.Model;
using Cashier.Model.Member;
using Cashier.Model.Promotion;
using Cashier.Interfaces;
using Cashier.Common.Event;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ChangeShiftView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeShiftView : UserControl
    {
        public ChangeShiftView()
        {
            InitializeComponent();
            this.Loaded += ChangeShiftView_Loaded;
        }

        /// <summary>
        /// DataContext must already be a ShiftViewModel when Loaded fires. Loaded can fire again if
        /// the control is removed and re-added, and InitShift then runs again.
        /// </summary>
        private void ChangeShiftView_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as Cashier.Main.ViewModels.ShiftViewModel).InitShift(false);
        }
    }
}
