/*
 * A handover record list view. Its only code-behind marks left mouse presses on its grid as
 * handled.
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
using System.Windows.Input;
using Cashier.Data;
using Cashier.Common.Helper;
using Cashier.Model;
using Cashier.Model.Member;
using Cashier.Interfaces;
using Cashier.Common.Event;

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
        /// Marking the press handled stops it from bubbling, so MouseLeftButtonDown handlers on
        /// ancestor elements do not run for presses inside the grid, unless they were registered
        /// with handledEventsToo.
        /// </summary>
        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
