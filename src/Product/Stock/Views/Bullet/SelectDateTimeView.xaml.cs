/*
 * On the confirm click, passes the view model's Start and End to ConfireCommand as a tuple of
 * yyyy-MM-dd strings, start first. With any other DataContext the click does nothing.
 */
using Product.Stock.ViewModels.Bullet;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Product.Stock.Views.Bullet
{
    /// <summary>
    /// 选择时间段：确定时把起止日期（yyyy-MM-dd）交给视模型
    /// </summary>
    public partial class SelectDateTimeView : UserControl
    {
        public SelectDateTimeView()
        {
            InitializeComponent();
        }

        private void Confire_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is SelectDateTimeViewModel viewModel)
            {
                viewModel.ConfireCommand.Execute(Tuple.Create(viewModel.Start.ToString("yyyy-MM-dd"), viewModel.End.ToString("yyyy-MM-dd")));
            }
        }
    }
}
