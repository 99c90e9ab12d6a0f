/*
 * Hosts an input text box that keeps its caret at the end of the text and takes keyboard focus
 * whenever the control is loaded. The constructor hooks Loaded, and that handler calls SetFocus on
 * the inner element named textbox. SetFocus is public, so a hosting view can also pull focus back
 * later. Each edit raises textbox_TextChanged, which moves the caret after the last character. The
 * string and brush dependency properties carry placeholder, content, prefix and suffix values so
 * they can be set or bound from markup. Every string property defaults to empty.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 自定义账单号文本框
    /// </summary>
    public partial class CalculationTextControl : UserControl
    {
        /// <summary>
        /// Parsed once from a hex colour string and shared by every instance as the default
        /// PostContentBrush. Static fields are initialized in textual order, so this field must
        /// stay above PostContentBrushProperty. If it were placed after that property, the
        /// registration would receive null as its default.
        /// </summary>
        private static SolidColorBrush NomalBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#F33B04"));

        public CalculationTextControl()
        {
            InitializeComponent();
            // Loaded can fire again each time the control is added back into a visual tree, so
            // focus is taken again on every load, not only the first.
            this.Loaded += CalculationTextControl_Loaded;
        }

        /// <summary>
        /// 组件加载完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CalculationTextControl_Loaded(object sender, RoutedEventArgs e)
        {
            SetFocus();
        }

        #region 属性

        /// <summary>
        /// 描述（预设内容）
        /// </summary>
        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }
        /// <summary>
        /// Like the other string properties here, it is registered with string.Empty, so reading it
        /// before anything is set gives "" rather than null.
        /// </summary>
        public static readonly DependencyProperty PlaceholderProperty =
            DependencyProperty.Register("Placeholder", typeof(string), typeof(CalculationTextControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 内容（实际内容）
        /// </summary>
        public string CContent
        {
            get { return (string)GetValue(CContentProperty); }
            set { SetValue(CContentProperty, value); }
        }
        public static readonly DependencyProperty CContentProperty =
            DependencyProperty.Register("CContent", typeof(string), typeof(CalculationTextControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 前缀Tip内容
        /// </summary>
        public string PrefixTipContent
        {
            get { return (string)GetValue(PrefixTipContentProperty); }
            set { SetValue(PrefixTipContentProperty, value); }
        }
        public static readonly DependencyProperty PrefixTipContentProperty =
            DependencyProperty.Register("PrefixTipContent", typeof(string), typeof(CalculationTextControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 前缀符号内容
        /// </summary>
        public string PrefixSymbolContent
        {
            get { return (string)GetValue(PrefixSymbolContentProperty); }
            set { SetValue(PrefixSymbolContentProperty, value); }
        }
        public static readonly DependencyProperty PrefixSymbolContentProperty =
            DependencyProperty.Register("PrefixSymbolContent", typeof(string), typeof(CalculationTextControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 后缀内容
        /// </summary>
        public string PostContent
        {
            get { return (string)GetValue(PostContentProperty); }
            set { SetValue(PostContentProperty, value); }
        }
        public static readonly DependencyProperty PostContentProperty =
            DependencyProperty.Register("PostContent", typeof(string), typeof(CalculationTextControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 后缀Tip内容
        /// </summary>
        public string PostTipContent
        {
            get { return (string)GetValue(PostTipContentProperty); }
            set { SetValue(PostTipContentProperty, value); }
        }
        public static readonly DependencyProperty PostTipContentProperty =
            DependencyProperty.Register("PostTipContent", typeof(string), typeof(CalculationTextControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// 后缀内容笔刷
        /// </summary>
        public Brush PostContentBrush
        {
            get { return (Brush)GetValue(PostContentBrushProperty); }
            set { SetValue(PostContentBrushProperty, value); }
        }
        public static readonly DependencyProperty PostContentBrushProperty =
            DependencyProperty.Register("PostContentBrush", typeof(Brush), typeof(CalculationTextControl), new PropertyMetadata(NomalBrush));

        #endregion

        /// <summary>
        /// 输入框内容改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textbox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if ((sender as TextBox) == null) return;
            var textbox = sender as TextBox;
            if (textbox.Text != null && textbox.Text.Any())
            {
                // Placing the caret at Text.Length keeps new input going in at the end; for "12.5"
                // the caret moves to index 4. Empty text is skipped, which leaves the selection as
                // it is.
                textbox.SelectionStart = textbox.Text.Length;
            }
        }

        /// <summary>
        /// 设置成焦点
        /// </summary>
        public void SetFocus()
        {
            // Focuses the inner textbox element rather than the UserControl itself, so typed keys
            // reach the text box directly.
            this.textbox.Focus();
        }
    }
}
