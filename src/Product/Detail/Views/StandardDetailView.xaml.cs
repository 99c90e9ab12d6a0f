/*
 * Code-behind that only loads the view's XAML-defined content.
 */
using System.Windows.Controls;

namespace Product.Detail.Views;
public partial class StandardDetailView : UserControl
{
    public StandardDetailView()
    {
        InitializeComponent();
    }
}
