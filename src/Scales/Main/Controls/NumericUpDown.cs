/*
 * A lookless spinner control that keeps an int Value between Minimum and Maximum. A coerce
 * callback clamps Value, and changing either bound re-runs that coercion, so the range holds
 * however the properties are set. After each change, the read-only CanDecrease and CanIncrease
 * flags are recomputed for the template to bind to. The increase and decrease buttons are found by
 * name in the applied template. Clicking one at a bound runs the matching boundary command instead
 * of changing Value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Scales.Main.Controls
{
    /// <summary>
    /// 增减控件
    /// </summary>
    public class NumericUpDown : Control
    {
        public NumericUpDown()
        {

        }

        #region Dependency Property

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(int), typeof(NumericUpDown), new PropertyMetadata(0, OnMinimumChanged));

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(int), typeof(NumericUpDown), new PropertyMetadata(100, OnMaximumChanged));

        /// <summary>
        /// Coercion stores Max(Minimum, Min(Maximum, value)). With bounds 0 and 100, setting 150
        /// stores 100 and setting -3 stores 0. If Minimum exceeds Maximum, Minimum wins: bounds 10
        /// and 5 give 10 for any input.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(int), typeof(NumericUpDown), new PropertyMetadata(0, OnValueChanged, CoerceValue));

        public static readonly DependencyProperty OnMinBoundaryReachedCommandProperty = DependencyProperty.Register(nameof(OnMinBoundaryReachedCommand), typeof(ICommand), typeof(NumericUpDown));

        public static readonly DependencyProperty OnMaxBoundaryReachedCommandProperty = DependencyProperty.Register(nameof(OnMaxBoundaryReachedCommand), typeof(ICommand), typeof(NumericUpDown));

        /// <summary>
        /// Registered read-only, so only this class, which holds the key, can set CanDecrease, and
        /// bindings can only read it. Both flags stay true until UpdateVisualStates first runs.
        /// </summary>
        private static readonly DependencyPropertyKey CanDecreasePropertyKey = DependencyProperty.RegisterReadOnly(nameof(CanDecrease), typeof(bool), typeof(NumericUpDown), new PropertyMetadata(true));

        public static readonly DependencyProperty CanDecreaseProperty = CanDecreasePropertyKey.DependencyProperty;

        private static readonly DependencyPropertyKey CanIncreasePropertyKey = DependencyProperty.RegisterReadOnly(nameof(CanIncrease), typeof(bool), typeof(NumericUpDown), new PropertyMetadata(true));

        public static readonly DependencyProperty CanIncreaseProperty = CanIncreasePropertyKey.DependencyProperty;

        /// <summary>
        /// This text is the start of the parameter passed to both boundary commands.
        /// </summary>
        public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(nameof(Message), typeof(string), typeof(NumericUpDown), new PropertyMetadata("已达到最小值"));

        #endregion

        #region Field

        /// <summary>
        /// A template must name its buttons exactly PART_IncreaseButton and PART_DecreaseButton for
        /// their clicks to be wired.
        /// </summary>
        private const string PART_IncreaseButton = nameof(PART_IncreaseButton);
        private const string PART_DecreaseButton = nameof(PART_DecreaseButton);

        /// <summary>
        /// These hold the buttons of the current template so their handlers can be detached when a
        /// new template replaces it.
        /// </summary>
        private Button _increaseButton;
        private Button _decreaseButton;

        #endregion

        #region Property
        /// <summary>
        /// 消息提示
        /// </summary>
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        public bool CanDecrease => (bool)GetValue(CanDecreaseProperty);

        public bool CanIncrease => (bool)GetValue(CanIncreaseProperty);
        #endregion

        #region Override Method

        /// <summary>
        /// 更新能否增减
        /// </summary>
        private void UpdateVisualStates()
        {
            // Reads the current bounds, so it must run after any change to Value, Minimum or
            // Maximum. With Value equal to Minimum, CanDecrease becomes false.
            SetValue(CanDecreasePropertyKey, Value > Minimum); // 不能小于minimum
            SetValue(CanIncreasePropertyKey, Value < Maximum); // 不能大于maximum
        }

        public int Minimum
        {
            get => (int)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public int Maximum
        {
            get => (int)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        public int Value
        {
            get => (int)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        public ICommand OnMinBoundaryReachedCommand
        {
            get => (ICommand)GetValue(OnMinBoundaryReachedCommandProperty);
            set => SetValue(OnMinBoundaryReachedCommandProperty, value);
        }

        public ICommand OnMaxBoundaryReachedCommand
        {
            get => (ICommand)GetValue(OnMaxBoundaryReachedCommandProperty);
            set => SetValue(OnMaxBoundaryReachedCommandProperty, value);
        }

        /// <summary>
        /// Makes the default style lookup use this type as its key, so the control gets its
        /// template from a theme style keyed by NumericUpDown. Without such a style the control
        /// renders nothing.
        /// </summary>
        static NumericUpDown()
        {
            // 重写元数据
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericUpDown), new FrameworkPropertyMetadata(typeof(NumericUpDown)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Detaching first stops a reapplied template from leaving handlers on the old buttons
            // or adding a second handler.
            if (_increaseButton != null)
                _increaseButton.Click -= IncreaseButton_Click;
            if (_decreaseButton != null)
                _decreaseButton.Click -= DecreaseButton_Click;

            // The as cast yields null when a part is missing or is not a Button, and that button's
            // clicks then go unhandled.
            _increaseButton = GetTemplateChild(PART_IncreaseButton) as Button;
            _decreaseButton = GetTemplateChild(PART_DecreaseButton) as Button;

            if (_increaseButton != null)
                _increaseButton.Click += IncreaseButton_Click;
            if (_decreaseButton != null)
                _decreaseButton.Click += DecreaseButton_Click;

            // Brings the flags in line with the current Value and bounds so the new template sees
            // correct states.
            UpdateVisualStates();
        }

        private void IncreaseButton_Click(object sender, RoutedEventArgs e)
        {
            // At the upper bound Value is left as is, and the command receives Message followed by
            // the range. For example, Minimum 1 and Maximum 8 give Message + "位数1~8位". CanExecute
            // is not consulted, and a null command is skipped. Otherwise the increment goes
            // through SetValue, so coercion and OnValueChanged run.
            if (Value >= Maximum)
            {
                OnMaxBoundaryReachedCommand?.Execute(Message + $"位数{Minimum}~{Maximum}位");
            }
            else
                Value += 1;
        }

        private void DecreaseButton_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors the increase handler at the lower bound, sending the same range text to
            // OnMinBoundaryReachedCommand.
            if (Value <= Minimum)
            {
                OnMinBoundaryReachedCommand?.Execute(Message + $"位数{Minimum}~{Maximum}位");
            }
            else
                Value -= 1;
        }

        /// <summary>
        /// Value值变化时
        /// </summary>
        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NumericUpDown)d).UpdateVisualStates();
        }

        /// <summary>
        /// 确定Value的值是否有效
        /// </summary>
        private static object CoerceValue(DependencyObject d, object baseValue)
        {
            var control = (NumericUpDown)d;

            // baseValue is the requested value before clamping, and the returned value is what
            // Value actually stores.
            var value = (int)baseValue;
            // 确保value在minimum、maximum之间
            return Math.Max(control.Minimum, Math.Min(control.Maximum, value));
        }

        /// <summary>
        /// Minimum值变更时
        /// </summary>
        private static void OnMinimumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // CoerceValue re-runs the coerce callback against the new bound. Raising Minimum from
            // 0 to 5 while Value is 3 makes Value 5. UpdateVisualStates is called directly because
            // OnValueChanged does not fire when Value stays the same, yet the flags depend on the
            // bound.
            var control = (NumericUpDown)d;

            // 检查当前是否超出minimum，超出则设为minimum
            control.CoerceValue(ValueProperty);
            // 更新状态
            control.UpdateVisualStates();
        }

        /// <summary>
        /// Maximum值变更时
        /// </summary>
        private static void OnMaximumChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Follows the same steps for the upper bound: lowering Maximum from 100 to 50 while
            // Value is 80 makes Value 50. Coercion starts from the last requested value, so a
            // value clamped earlier can return when a bound widens again.
            var control = (NumericUpDown)d;
            // 检查当前是否超出maximum，超出则设为maximum
            control.CoerceValue(ValueProperty);
            // 更新状态
            control.UpdateVisualStates();
        }
        #endregion
    }

}
