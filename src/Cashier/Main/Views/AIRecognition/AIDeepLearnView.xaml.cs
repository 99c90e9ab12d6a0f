/*
 * Code-behind only loads the XAML layout; nothing else runs here beyond the control's
 * construction.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.AIRecognition
{
    /// <summary>
    /// AIDeepLearnView.xaml 的交互逻辑
    /// </summary>
    public partial class AIDeepLearnView : UserControl
    {
        public AIDeepLearnView()
        {
            InitializeComponent();
        }

    }
}
