/*
 * Code-behind for a category picker. Each letter button scrolls the list box to the first category
 * whose FirstChar matches the button's content.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.Views
{
    /// <summary>
    /// CategorySelectedView.xaml 的交互逻辑
    /// </summary>
    public partial class CategorySelectedView : UserControl
    {
        public CategorySelectedView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button btn)
            {
                //获取数据集合
                var data = listbox.ItemsSource as System.Collections.ObjectModel.ObservableCollection<Model.CategoryNodebyFirst>;
                // Does nothing if the list box items are not an ObservableCollection of
                // CategoryNodebyFirst.
                if (data == null)
                {
                    return;
                }

                //拿到首字母与按钮内容相同的项
                var lst = data.Where(x => x.FirstChar == btn.Content.ToString());
                if (lst != null)
                {
                    // For example, clicking "B" scrolls to the first item whose FirstChar is "B";
                    // if nothing matches, the scroll position stays the same.
                    var item = lst.FirstOrDefault();
                    if (item != null)
                    {
                        listbox.ScrollIntoView(item);
                    }
                }
            }
        }
    }
}
