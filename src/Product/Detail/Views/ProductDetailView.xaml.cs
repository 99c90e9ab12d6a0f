/*
 * Code-behind for a detail view that scrolls its scroll viewer back to the top on every render.
 */
using System.Windows.Controls;
using System.Windows.Media;
namespace Product.Detail.Views;
public partial class ProductDetailView : UserControl
{
    public ProductDetailView()
    {
        InitializeComponent();
    }
    void btnViewCode_Click(object sender, System.Windows.RoutedEventArgs e)
    {

    }
    /// <summary>
    /// Any render pass, such as one caused by new content, resets the scroll position.
    /// </summary>
    protected override void OnRender(DrawingContext drawingContext)
    {
        this.scroll?.ScrollToTop();
    }
}
