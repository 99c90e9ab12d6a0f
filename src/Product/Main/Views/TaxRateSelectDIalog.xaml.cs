/*
 * Code-behind for this dialog view: it only builds the content declared in its XAML.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.Views
{
    /// <summary>
    /// TaxRateSelectDIalog.xaml 的交互逻辑
    /// </summary>
    public partial class TaxRateSelectDIalog
    {
        public TaxRateSelectDIalog()
        {
            InitializeComponent();
        }
    }
}
