/*
 * Sets this control's edge rendering after each layout pass. Anti-aliased rendering is used only
 * when the primary screen reports exactly 1920x1080 and the full-screen debug option is on;
 * otherwise edges are aliased.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cashier.Common.Config;

namespace Cashier.Main.Views.FreshWeight
{
    /// <summary>
    /// FW_MorePayView.xaml 的交互逻辑
    /// </summary>
    public partial class FW_MorePayView : UserControl
    {
        public FW_MorePayView()
        {
            InitializeComponent();
            // LayoutUpdated fires after every layout pass, so the screen-size and config check
            // runs again each time rather than once at construction.
            this.LayoutUpdated += FW_MorePayView_LayoutUpdated;
        }

        private void FW_MorePayView_LayoutUpdated(object sender, EventArgs e)
        {
            int screenwidth = (int)System.Windows.SystemParameters.PrimaryScreenWidth;
            int screenheight = (int)System.Windows.SystemParameters.PrimaryScreenHeight;
            if (screenwidth == 1920 && screenheight == 1080 && ApplicationConfig.Debug.ShowFullScreen)
            {
                RenderOptions.SetEdgeMode(this, EdgeMode.Unspecified);
            }
            else
            {
                RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);
            }
        }
    }
}
