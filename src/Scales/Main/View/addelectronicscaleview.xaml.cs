/*
 * Code-behind for the electronic-scale form user control. The constructor only loads the
 * XAML-defined content, and the class adds no logic.
 */
using Cashier.Common.Toast;
using HandyControl.Data;
using HandyControl.Tools;
using Infrastructure.NotifyBase;
using NLog;
using Scales.Main.View;
using Shared.Util.Helper;
using System.Runtime.InteropServices.ComTypes;
using System.Timers;
using System.Windows;
using System.Windows.Controls;

namespace Scales.Main.View
{
    public partial class AddElectronicScaleView : UserControl
    {
        public AddElectronicScaleView()
        {
            InitializeComponent();

        }

    }

}
