/*
 * A sound reminder view whose code-behind only loads its XAML content through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.SoundCheck
{
    /// <summary>
    /// SoundReminderView.xaml 的交互逻辑
    /// </summary>
    public partial class SoundReminderView : UserControl
    {
        public SoundReminderView()
        {
            InitializeComponent();
        }
    }
}
