/*
 * Code-behind for the make-up main view that only loads its XAML. It has no parameterless
 * constructor, so whatever creates it must supply an IEventAggregator.
 */
using Product.Controls.Controls;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.Views.MakeUp
{
    /// <summary>
    /// MakeUpMainView.xaml 的交互逻辑
    /// </summary>
    public partial class MakeUpMainView : UserControl
    {
        private IEventAggregator _eventAggregator;

        public MakeUpMainView(IEventAggregator eventAggregator)
        {
            InitializeComponent();
        }
    }
}
