/*
 * Code-behind for an online message view among the offline messages. Its constructor loads the
 * XAML markup, and the class declares no other members or logic.
 */
using System.Windows.Controls;
using System.Windows;
using Shared.Model;
using Newtonsoft.Json;
using Cashier.Common.Enums;
using Microsoft.Win32;
using Shared.Util.Helper;
using Cashier.Interfaces;

namespace Cashier.Main.Views.Offline.Message
{
    /// <summary>
    /// AutoOnlineView.xaml 的交互逻辑
    /// </summary>
    public partial class AutoOnlineView : UserControl
    {
        public AutoOnlineView()
        {
            InitializeComponent();
        }
    }
    
}
