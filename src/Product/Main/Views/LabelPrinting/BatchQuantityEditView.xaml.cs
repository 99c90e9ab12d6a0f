/*
 * Code-behind for the label-printing batch edit overlay that puts keyboard focus in numTb once the
 * control loads, and marks left clicks on its Grid as handled so that they stop there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Product.Main.Views.LabelPrinting
{
    /// <summary>
    /// 标签打印的批量修改
    /// </summary>
    public partial class BatchQuantityEditView : UserControl
    {
        public BatchQuantityEditView()
        {
            InitializeComponent();
            this.Loaded += (sender, e) =>
            {
                // ContextIdle runs the focus call only after work of higher priority such as
                // layout has finished, so the text box is ready to accept focus.
                Application.Current.Dispatcher.BeginInvoke(() =>
                {
                    this.numTb.Focus();
                }, DispatcherPriority.ContextIdle);
            };
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //禁止穿透点击
            e.Handled = true;
        }
    }
}
