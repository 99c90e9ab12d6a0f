/*
 * A stepper control that holds a decimal Value and changes it by one when either of two bordered
 * areas is clicked. The left-button-up handlers lower Value no further than zero and raise it no
 * further than MaxValue, then run ValueChangedCommand with a null parameter. Every change of
 * Value, from a click or a binding, goes through OnValueChanged to ValueChanged, which recolors
 * the reduce and add elements according to whether Value sits at a bound. ShowOperationButton
 * switches which of the opeation and other panels is visible.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cashier.UIPro.UserContorls
{
    /// <summary>
    /// NumberButtonWithOutKeyBoard.xaml 的交互逻辑
    /// </summary>
    public partial class NumberButtonWithOutKeyBoard : UserControl
    {
        public NumberButtonWithOutKeyBoard()
        {
            InitializeComponent();
        }
        public ICommand ValueChangedCommand
        {
            get { return (ICommand)GetValue(ValueChangedCommandProperty); }
            set { SetValue(ValueChangedCommandProperty, value); }
        }
        public static readonly DependencyProperty ValueChangedCommandProperty =
            DependencyProperty.Register("ValueChangedCommand", typeof(ICommand), typeof(NumberButtonWithOutKeyBoard), new PropertyMetadata(null));

        public bool ShowOperationButton
        {
            get { return (bool)GetValue(ShowOperationButtonProperty); }
            set { SetValue(ShowOperationButtonProperty, value); }
        }
        public static readonly DependencyProperty ShowOperationButtonProperty =
            DependencyProperty.Register("ShowOperationButton", typeof(bool), typeof(NumberButtonWithOutKeyBoard), new PropertyMetadata(false, OnShowOperationButtonChanged));

        /// <summary>
        /// WPF calls this only when the effective value changes. Because the default is false,
        /// leaving the property unset never runs ShowOperation, so both panels start with the
        /// visibility set in the markup.
        /// </summary>
        private static void OnShowOperationButtonChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numberButton = d as NumberButtonWithOutKeyBoard;
            numberButton.ShowOperation();
        }

        public string BackText
        {
            get { return (string)GetValue(BackTextProperty); }
            set { SetValue(BackTextProperty, value); }
        }
        public static readonly DependencyProperty BackTextProperty =
            DependencyProperty.Register("BackText", typeof(string), typeof(NumberButtonWithOutKeyBoard));

        public decimal Value
        {
            get { return (decimal)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(decimal), typeof(NumberButtonWithOutKeyBoard), new PropertyMetadata(default(decimal), OnValueChanged));

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var numberButton = d as NumberButtonWithOutKeyBoard;
            numberButton.ValueChanged();
        }

        /// <summary>
        /// Registered without metadata, so MaxValue defaults to 0 and has no change callback. Until
        /// it is set, the add handler never increments, and changing it later does not recolor add
        /// until Value itself changes.
        /// </summary>
        public decimal MaxValue
        {
            get { return (decimal)GetValue(MaxValueProperty); }
            set { SetValue(MaxValueProperty, value); }
        }
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.Register("MaxValue", typeof(decimal), typeof(NumberButtonWithOutKeyBoard));


        /// <summary>
        /// Uses exact equality, so the bound shade appears only when Value is 0 or equals MaxValue.
        /// For example, with MaxValue 5, Value 5 gives add the bound shade and Value 4 gives it the
        /// normal shade.
        /// </summary>
        private void ValueChanged()
        {
            if (Value == decimal.Zero)
            {
                reduce.Foreground = CovertorBrush("#D1DAE9");
            }
            else
            {
                reduce.Foreground = CovertorBrush("#ACACAC");
            }

            if (Value == MaxValue)
            {
                add.Foreground = CovertorBrush("#D1DAE9");
            }
            else
            {
                add.Foreground = CovertorBrush("#ACACAC");
            }
        }

        private void ShowOperation()
        {
            if (!ShowOperationButton)
            {
                opeation.Visibility = Visibility.Visible;
                other.Visibility = Visibility.Collapsed;
            }
            else
            {
                other.Visibility = Visibility.Visible;
                opeation.Visibility = Visibility.Collapsed;
            }
        }


        /// <summary>
        /// Parses a #RRGGBB string and builds a new brush on every call.
        /// </summary>
        private SolidColorBrush CovertorBrush(string value)
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(value));
        }

        private void Border_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (Value <= decimal.Zero)
            {
                return;
            }
            // The decrement goes through the dependency property, so ValueChanged recolors before
            // the command runs. For example, Value 1 becomes 0, reduce takes the bound shade, and
            // then the command executes.
            Value--;
            ValueChangedCommand?.Execute(null);
        }

        private void Border_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            if (Value >= MaxValue)
            {
                // At or above MaxValue the click is ignored and the command does not run.
                return;
            }
            Value++;
            ValueChangedCommand?.Execute(null);
        }
    }
}
