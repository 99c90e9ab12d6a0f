using Cashier.Common.Extension;
using Cashier.Main.ViewModels;
using Cashier.Main.ViewModels.Message;
using Cashier.Main.ViewModels.Shift;
using Cashier.Model.Message;
using Cashier.Model.Shift;
using Cashier.Model.User;
using Cashier.Printer.LabelUtil;
using Cashier.Printer.Util;
using Cashier.Service;
using Cashier.UI.Controls;
using LiveCharts;
using LiveCharts.Wpf;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Services.Dialogs;
using Shared.Model.Enums;
using Shared.Util;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Data;
using Cashier.Common.Helper;
using Cashier.Foundation.Model.Dto;
using Cashier.Main.SDK;
using Cashier.Model;
using Cashier.Model.Member;
using Cashier.Model.Requests.RequestParam;
using Cashier.Printer;
using Cashier.Printer.Model;
using Cashier.UIPro.Util.Helper;
using static Cashier.Data.UIConfig;
using Cashier.Interfaces;
using Cashier.Extensions.IRepositories;
using Cashier.Common.Event;
using Cashier.Model.Device;

namespace Cashier.Main.Views
{
    /// <summary>
    /// HandoverRecordListView.xaml 的交互逻辑
    /// </summary>
    public partial class HandoverRecordListView : UserControl
    {
        public HandoverRecordListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marking the press handled keeps it from bubbling on. Ancestors that do not request
        /// handled events never see presses made inside the grid.
        /// </summary>
        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
