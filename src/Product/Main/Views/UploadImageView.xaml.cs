/*
 * Code-behind for this view: it only builds its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.Views
{
    /// <summary>
    /// UploadImageView.xaml 的交互逻辑
    /// </summary>
    public partial class UploadImageView
    {
        public UploadImageView()
        {
            InitializeComponent();
        }
    }
}
