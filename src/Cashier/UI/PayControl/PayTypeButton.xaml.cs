/*
 * A Button for choosing a payment type. It carries display and state values as dependency
 * properties for its template and bindings, and it runs its Command on touch. Touch down and move
 * go to TouchHelper. Touch up executes Command with CommandParameter only when
 * TouchHelper.HandleTouchUp returns true and CanExecute allows it. This code reads none of the
 * properties itself.
 */
using Cashier.Common.Enums;
using Cashier.Model.Enums;
using Cashier.UI.Common;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.PayControl
{
    /// <summary>
    /// Interaction logic for PayTypeButton.xaml
    /// </summary>
    public partial class PayTypeButton : Button
    {
        /// <summary>
        /// The boolean flags default to false, and the string properties other than PmSign default
        /// to an empty string, so bindings see "" rather than null before a value is set.
        /// </summary>
        public static readonly DependencyProperty IsOnlinePayProperty =
           DependencyProperty.Register("IsOnlinePay", typeof(bool), typeof(PayTypeButton), new PropertyMetadata(false));

        public static readonly DependencyProperty IsNotConnectProperty =
            DependencyProperty.Register("IsNotConnect", typeof(bool), typeof(PayTypeButton), new PropertyMetadata(false));

        public static readonly DependencyProperty IsNotActiveGroupProperty =
            DependencyProperty.Register("IsNotActiveGroup", typeof(bool), typeof(PayTypeButton), new PropertyMetadata(false));
        public static readonly DependencyProperty ImageSourceProperty =
            DependencyProperty.Register("ImageSource", typeof(string), typeof(PayTypeButton), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(PayTypeButton), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty ShortcutKeyProperty =
            DependencyProperty.Register("ShortcutKey", typeof(string), typeof(PayTypeButton), new PropertyMetadata(""));

        /// <summary>
        /// The default payment method is None until it is bound.
        /// </summary>
        public static readonly DependencyProperty MiveDorPayTypeProperty =
            DependencyProperty.Register("MiveDorPayType", typeof(MiveDorPaymentMethod), typeof(PayTypeButton), new PropertyMetadata(MiveDorPaymentMethod.None));
        /// <summary>
        /// The default List is one object, created at registration and shared by every
        /// PayTypeButton that has not set its own list. Adding to it through one button shows on
        /// all such buttons.
        /// </summary>
        public static readonly DependencyProperty LableListProperty =
            DependencyProperty.Register("LableList", typeof(List<string>), typeof(PayTypeButton), new PropertyMetadata(new List<string>()));
        /// <summary>
        /// The default sign type is Other.
        /// </summary>
        public static readonly DependencyProperty PmSignTypeProperty =
            DependencyProperty.Register("PmSignType", typeof(PmSignType), typeof(PayTypeButton), new PropertyMetadata(PmSignType.Other));
        /// <summary>
        /// Registered without metadata, so PmSign defaults to null, unlike the other string
        /// properties.
        /// </summary>
        public static readonly DependencyProperty PmSignProperty =
            DependencyProperty.Register("PmSign", typeof(string), typeof(PayTypeButton));

        /// <summary>
        /// The handlers are attached after InitializeComponent, and each instance handles its own
        /// touch events for its lifetime.
        /// </summary>
        public PayTypeButton()
        {
            InitializeComponent();
            TouchDown += PayTypeButton_TouchDown;
            TouchUp += PayTypeButton_TouchUp;
            TouchMove += PayTypeButton_TouchMove;
        }
        #region 依赖属性

        public bool IsOnlinePay
        {
            get { return (bool)this.GetValue(IsOnlinePayProperty); }
            set { this.SetValue(IsOnlinePayProperty, value); }
        }

        public bool IsNotConnect
        {
            get { return (bool)this.GetValue(IsNotConnectProperty); }
            set { this.SetValue(IsNotConnectProperty, value); }
        }
        public bool IsNotActiveGroup
        {
            get { return (bool)this.GetValue(IsNotActiveGroupProperty); }
            set { this.SetValue(IsNotActiveGroupProperty, value); }
        }
        public string ImageSource
        {
            get { return (string)this.GetValue(ImageSourceProperty); }
            set { this.SetValue(ImageSourceProperty, value); }
        }

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }

        public string ShortcutKey
        {
            get { return (string)this.GetValue(ShortcutKeyProperty); }
            set { this.SetValue(ShortcutKeyProperty, value); }
        }

        public MiveDorPaymentMethod MiveDorPayType
        {
            get { return (MiveDorPaymentMethod)this.GetValue(MiveDorPayTypeProperty); }
            set { this.SetValue(MiveDorPayTypeProperty, value); }
        }
        /// <summary>
        /// Returns null when null has been set explicitly; otherwise it returns the shared default
        /// list or the list that was set.
        /// </summary>
        public List<string>? LableList
        {
            get { return (List<string>)this.GetValue(LableListProperty); }
            set { this.SetValue(LableListProperty, value); }
        }

        public PmSignType PmSignType
        {
            get { return (PmSignType)this.GetValue(PmSignTypeProperty); }
            set { this.SetValue(PmSignTypeProperty, value); }
        }
        public string PmSign
        {
            get { return (string)this.GetValue(PmSignProperty); }
            set { this.SetValue(PmSignProperty, value); }
        }

        #endregion


        #region---Touch触摸事件
        private void PayTypeButton_TouchDown(object? sender, TouchEventArgs e)
        {
            TouchHelper.HandleTouchDown(sender, e);
        }

        /// <summary>
        /// Touch input runs the command directly here. A true result from HandleTouchUp is the only
        /// path to Execute, and CanExecute is checked with the same CommandParameter that Execute
        /// receives.
        /// </summary>
        private void PayTypeButton_TouchUp(object? sender, TouchEventArgs e)
        {
            if (TouchHelper.HandleTouchUp(sender, e))
            {
                if (Command != null && Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
        }

        private void PayTypeButton_TouchMove(object? sender, TouchEventArgs e)
        {
            TouchHelper.HandleTouchMove(sender, e);
        }
        #endregion
    }
}
