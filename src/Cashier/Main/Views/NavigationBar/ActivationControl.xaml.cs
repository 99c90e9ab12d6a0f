/*
 * A WPF user control whose code-behind only registers three dependency properties and loads its
 * XAML markup. The properties are remaining-time text, a command and an activation status, and
 * bindings or the hosting view supply their values. The control itself holds no activation logic.
 */
using Cashier.Common.Enums;
using Cashier.Infrastructure;
using Cashier.Main.Mask;
using Cashier.Main.ViewModels.OperationArea;
using Cashier.Main.Views.Offline.Message;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Prism.Events;
using Prism.Ioc;
using Prism.Regions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Shared.Language.Strings;
using Shared.Model;
using Shared.Util.Helper;
using Cashier.Common.Model;
using Prism.Navigation.Regions;
using Cashier.Common;
using Microsoft.Extensions.Configuration;
using Cashier.UI.Common;
using Cashier.Interfaces;

namespace Cashier.Main.Views.NavigationBar
{
    /// <summary>
    /// ActivationControl.xaml 的交互逻辑
    /// </summary>
    public partial class ActivationControl : UserControl
    {
        /// <summary>
        /// The default value is the Strings.剩余15天 resource, so RemainingTime returns that text
        /// until a binding or caller sets another value.
        /// </summary>
        public static readonly DependencyProperty RemainingTimeProperty =
        DependencyProperty.Register(nameof(RemainingTime), typeof(string), typeof(ActivationControl),
            new PropertyMetadata(Strings.剩余15天));

        public string RemainingTime
        {
            get => (string)GetValue(RemainingTimeProperty);
            set => SetValue(RemainingTimeProperty, value);
        }

        /// <summary>
        /// The default is null, so the command exists only when the owner of the control binds or
        /// assigns one.
        /// </summary>
        public static readonly DependencyProperty ActivationCommandProperty =
        DependencyProperty.Register(nameof(ActivationCommand), typeof(ICommand), typeof(ActivationControl),
            new PropertyMetadata(null));

        public ICommand ActivationCommand
        {
            get => (ICommand)GetValue(ActivationCommandProperty);
            set => SetValue(ActivationCommandProperty, value);
        }

        /// <summary>
        /// The status starts at ActivationStatus.Gray until a binding or caller sets another value.
        /// </summary>
        public static readonly DependencyProperty ActivationStatusProperty =
        DependencyProperty.Register(nameof(ActivationStatus), typeof(ActivationStatus), typeof(ActivationControl),
            new PropertyMetadata(ActivationStatus.Gray));

        public ActivationStatus ActivationStatus
        {
            get => (ActivationStatus)GetValue(ActivationStatusProperty);
            set => SetValue(ActivationStatusProperty, value);
        }

        public ActivationControl()
        {
            InitializeComponent();
        }
    }
}
