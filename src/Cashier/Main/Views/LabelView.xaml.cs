/*
 * Lets the user choose a logo for a ClassicalInfo item through a popup: the command opens it near
 * the pointer and records the item, an image click sets the logo, and the backdrop closes it.
 */
using Cashier.Common;
using Cashier.Common.Model;
using IconAddress = Cashier.Common.IconAddress;
using Cashier.UI.Controls;
using Prism.Commands;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LabelView.xaml 的交互逻辑
    /// </summary>
    public partial class LabelView : UserControl
    {
        /// <summary>
        /// Item being edited; set on opening, not cleared on closing.
        /// </summary>
        ClassicalInfo info = null;
        public DelegateCommand<object> SelectedCommand { get; set; }
        public LabelView()
        {
            InitializeComponent();
            SelectedCommand = new DelegateCommand<object>(SelectedMethod);
        }

        private void SelectedMethod(object obj)
        {
            if (obj is not ImageButton Image) return;
            if (Image.DataContext is not ClassicalInfo classicalInfo) return;
            var p = Mouse.GetPosition(this);
            // Offsets the popup 900 left and 300 up from the pointer, so a click at (1000, 400)
            // gives margin (100, 100).
            border.Margin = new Thickness(p.X - 900, p.Y - 300, 0, 0);
            border.Visibility = Visibility.Visible;
            info = classicalInfo;
            backborder.Visibility = Visibility.Visible;
        }

        private void Image_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is not Image Img) return;
            if (info != null)
            {
                int index = 0;
                // A numeric Tag picks the key at that position in LabelUrl.Picture, so "2" gives
                // the third key; any other Tag clears Logo.
                if (int.TryParse(Img.Tag.ToString(), out index))
                {
                    info.Logo = IconAddress.LabelUrl.Picture.ElementAt(index).Key;
                }
                else
                {
                    info.Logo = null;
                }
                border.Visibility = Visibility.Hidden;
                backborder.Visibility = Visibility.Hidden;
            }
        }

        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            border.Visibility = Visibility.Hidden;
            backborder.Visibility = Visibility.Hidden;
        }
    }
}
