/*
 * Lists inventory batches and shows a toast when the user clicks a batch whose data is flagged
 * CanNotChecked. The toast does not block the click. The item under the pointer is found by
 * hit-testing each generated container, and a border click handler stops the left click from
 * bubbling further.
 */
using Cashier.Common.Toast;
using Product.Model.Stock;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Product.Stock.Views.Common
{
    /// <summary>
    /// BatchSelectedView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchSelectedView : UserControl
    {
        public BatchSelectedView()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// This is a tunneling handler, so it runs before the ListBox sees the click; it never sets
        /// Handled, so the ListBox still receives the click after any toast.
        /// </summary>
        private void ListBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is ListBox listBox)
            {
                for (var i = 0; i < listBox.Items.Count; i++)
                {
                    // 取指定第i个Item对应的Container。
                    ListBoxItem listBoxItem = listBox.ItemContainerGenerator.ContainerFromIndex(i) as ListBoxItem;
                    // Only generated items have containers, so an item without one, such as one
                    // not yet realized by a virtualizing panel, is skipped.
                    if (listBoxItem == null)
                    {
                        continue;
                    }

                    Point pointToListBoxItem = e.GetPosition(listBoxItem);
                    // 检查指定的ListBoxItem的点击区域是否是有效内容区域
                    if (isMouseOver(listBoxItem, pointToListBoxItem))
                    {
                        if (listBox.Items[i] is QueryBatchList_InventoryBatch data)
                        {
                           if(data.CanNotChecked)
                           {
                                Toast.ShowTwo("批次剩余库存不足", MessageBoxImage.None);
                           }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GetDescendantBounds is expressed in the visual's own coordinates, which is why the
        /// caller takes the point relative to that same item.
        /// </summary>
        private bool isMouseOver(Visual visual, Point point)
        {
            return VisualTreeHelper.GetDescendantBounds(visual).Contains(point);
        }
    }
}
