/*
 * Code-behind for a merge-payment control that only loads its markup. It also holds a static class
 * of attached properties (number, title, command and parameter, clear visibility, input amount)
 * that any element can carry. Several of these share names and defaults with dependency properties
 * on MergePayBlock, such as Number at 1, Title and InputMoney at an empty string, and ClearVis at
 * false. Each Get/Set pair reads or writes the value on the given object and falls back to the
 * registered default when nothing is set.
 */
using System.Windows;

namespace Cashier.UI.Controls.Pay.Merge
{
    /// <summary>
    /// MergeAddPayType.xaml 的交互逻辑
    /// </summary>
    public partial class MergeAddPayType
    {
        public MergeAddPayType()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Being static, this class cannot be instantiated; it only owns the attached properties.
    /// </summary>
    public static class MergeAttachedProperties
    {

        /// <summary>
        /// The default 1 is an int literal, which matches the registered int type as metadata
        /// requires.
        /// </summary>
        public static readonly DependencyProperty NumberProperty =
            DependencyProperty.RegisterAttached("Number", typeof(int), typeof(MergeAttachedProperties), new PropertyMetadata(1));

        public static int GetNumber(DependencyObject obj)
        {
            return (int)obj.GetValue(NumberProperty);
        }

        public static void SetNumber(DependencyObject obj, int value)
        {
            obj.SetValue(NumberProperty, value);
        }

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.RegisterAttached("Title", typeof(string), typeof(MergeAttachedProperties), new PropertyMetadata(""));

        public static string GetTitle(DependencyObject obj)
        {
            return (string)obj.GetValue(TitleProperty);
        }

        public static void SetTitle(DependencyObject obj, string value)
        {
            obj.SetValue(TitleProperty, value);
        }

        /// <summary>
        /// Typed as ICommand with a null default, so an element has no command until one is
        /// attached. This class only stores the command and never executes it.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(System.Windows.Input.ICommand), typeof(MergeAttachedProperties), new PropertyMetadata(null));

        public static System.Windows.Input.ICommand GetCommand(DependencyObject obj)
        {
            return (System.Windows.Input.ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, System.Windows.Input.ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Typed as object, so any value, including null, can be attached as the parameter.
        /// </summary>
        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(MergeAttachedProperties), new PropertyMetadata(null));

        public static object GetCommandParameter(DependencyObject obj)
        {
            return obj.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(DependencyObject obj, object value)
        {
            obj.SetValue(CommandParameterProperty, value);
        }

        public static readonly DependencyProperty ClearVisProperty =
            DependencyProperty.RegisterAttached("ClearVis", typeof(bool), typeof(MergeAttachedProperties), new PropertyMetadata(false));

        public static bool GetClearVis(DependencyObject obj)
        {
            return (bool)obj.GetValue(ClearVisProperty);
        }

        public static void SetClearVis(DependencyObject obj, bool value)
        {
            obj.SetValue(ClearVisProperty, value);
        }

        /// <summary>
        /// The amount is kept as text, with an empty-string default; nothing here parses it as a
        /// number.
        /// </summary>
        public static readonly DependencyProperty InputMoneyProperty =
           DependencyProperty.RegisterAttached("InputMoney", typeof(string), typeof(MergeAttachedProperties), new PropertyMetadata(""));

        public static string GetInputMoney(DependencyObject obj)
        {
            return (string)obj.GetValue(InputMoneyProperty);
        }

        public static void SetInputMoney(DependencyObject obj, string value)
        {
            obj.SetValue(InputMoneyProperty, value);
        }
    }
}
