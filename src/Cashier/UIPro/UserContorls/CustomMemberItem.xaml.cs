/*
 * A WPF user control that stores one member row's data as dependency properties: three display
 * strings (left, center, right), a search string, one boolean match flag per slot and a flag for a
 * line. The code-behind computes nothing, and values arrive only through setters or bindings.
 * Nothing here links SerachText to the match flags, so whoever fills the control must set each
 * flag itself. Strings default to empty rather than null, the match flags default to false and
 * LineIsVis defaults to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UIPro.UserContorls
{
    /// <summary>
    /// CustomMemberItem.xaml 的交互逻辑
    /// </summary>
    public partial class CustomMemberItem : UserControl
    {
        public CustomMemberItem()
        {
            // Loads the paired XAML; the named elements and any bindings inside the control exist
            // only after this call.
            InitializeComponent();
        }

        /// <summary>
        /// The CLR wrapper only forwards to GetValue/SetValue. Bindings and styles write the
        /// dependency property directly and bypass this setter, so logic placed here would not run
        /// for them.
        /// </summary>
        public string SerachText
        {
            get { return (string)GetValue(SerachTextProperty); }
            set { SetValue(SerachTextProperty, value); }
        }

        public static readonly DependencyProperty SerachTextProperty =
            DependencyProperty.Register("SerachText", typeof(string), typeof(CustomMemberItem), new PropertyMetadata(""));





        public string LeftText
        {
            get { return (string)GetValue(LeftTextProperty); }
            set { SetValue(LeftTextProperty, value); }
        }

        public static readonly DependencyProperty LeftTextProperty =
            DependencyProperty.Register("LeftText", typeof(string), typeof(CustomMemberItem), new PropertyMetadata(""));


        public bool LeftMatch
        {
            get { return (bool)GetValue(LeftMatchProperty); }
            set { SetValue(LeftMatchProperty, value); }
        }

        public static readonly DependencyProperty LeftMatchProperty =
            DependencyProperty.Register(name: "LeftMatch", typeof(bool), typeof(CustomMemberItem), new PropertyMetadata(false));




        public bool CenterMatch
        {
            get { return (bool)GetValue(CenterMatchProperty); }
            set { SetValue(CenterMatchProperty, value); }
        }

        public static readonly DependencyProperty CenterMatchProperty =
            DependencyProperty.Register(name: "CenterMatch", typeof(bool), typeof(CustomMemberItem), new PropertyMetadata(false));



        public bool RightMatch
        {
            get { return (bool)GetValue(RightMatchProperty); }
            set { SetValue(RightMatchProperty, value); }
        }

        public static readonly DependencyProperty RightMatchProperty =
            DependencyProperty.Register(name: "RightMatch", typeof(bool), typeof(CustomMemberItem), new PropertyMetadata(false));

        public string CenterText
        {
            get { return (string)GetValue(CenterTextProperty); }
            set { SetValue(CenterTextProperty, value); }
        }

        public static readonly DependencyProperty CenterTextProperty =
            DependencyProperty.Register("CenterText", typeof(string), typeof(CustomMemberItem), new PropertyMetadata(""));




        public string RightText
        {
            get { return (string)GetValue(RightTextProperty); }
            set { SetValue(RightTextProperty, value); }
        }

        public static readonly DependencyProperty RightTextProperty =
            DependencyProperty.Register("RightText", typeof(string), typeof(CustomMemberItem), new PropertyMetadata(""));






        /// <summary>
        /// The only flag that defaults to true, so it reads true until a caller sets it to false.
        /// </summary>
        public bool LineIsVis
        {
            get { return (bool)GetValue(LineIsVisProperty); }
            set { SetValue(LineIsVisProperty, value); }
        }

        public static readonly DependencyProperty LineIsVisProperty =
            DependencyProperty.Register(name: "LineIsVis", typeof(bool), typeof(CustomMemberItem), new PropertyMetadata(true));







    }
}
