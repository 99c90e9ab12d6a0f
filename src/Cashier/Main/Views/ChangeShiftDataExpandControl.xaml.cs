/*
 * A collapsible row that shows a type label and an amount over a list of ShiftDataItem entries.
 * All of its state is held in dependency properties, so XAML and callers can bind to it. Releasing
 * the left mouse button on it flips IsExpand, but only while IsShowArrow is true. A row with the
 * arrow hidden stays in whatever expanded state it was given.
 */
using Cashier.Model.Shift;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ChangeShiftDataExpandControl.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeShiftDataExpandControl : UserControl
    {
        /// <summary>
        /// Defaults to an empty string, so the label is blank until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty TypeNameProperty = DependencyProperty.Register("TypeName", typeof(string), typeof(ChangeShiftDataExpandControl), new PropertyMetadata(""));
        public string TypeName
        {
            get { return (string)GetValue(TypeNameProperty); }
            set { SetValue(TypeNameProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so a new row can be toggled unless a caller turns the arrow off.
        /// </summary>
        public static readonly DependencyProperty IsShowArrowProperty = DependencyProperty.Register("IsShowArrow", typeof(bool), typeof(ChangeShiftDataExpandControl), new PropertyMetadata(true));
        public bool IsShowArrow
        {
            get { return (bool)GetValue(IsShowArrowProperty); }
            set { SetValue(IsShowArrowProperty, value); }
        }

        /// <summary>
        /// Starts collapsed (false); after that it is changed only by the caller or by the mouse
        /// handler below.
        /// </summary>
        public static readonly DependencyProperty IsExpandProperty = DependencyProperty.Register("IsExpand", typeof(bool), typeof(ChangeShiftDataExpandControl), new PropertyMetadata(false));
        public bool IsExpand
        {
            get { return (bool)GetValue(IsExpandProperty); }
            set { SetValue(IsExpandProperty, value); }
        }

        public static readonly DependencyProperty AmountProperty = DependencyProperty.Register("Amount", typeof(string), typeof(ChangeShiftDataExpandControl), new PropertyMetadata(""));
        public string Amount
        {
            get { return (string)GetValue(AmountProperty); }
            set { SetValue(AmountProperty, value); }
        }

        /// <summary>
        /// No default value is given, so Items reads as null until it is set; anything that binds
        /// to it must allow for that.
        /// </summary>
        public static readonly DependencyProperty ItemsProperty = DependencyProperty.Register("Items", typeof(List<ShiftDataItem>), typeof(ChangeShiftDataExpandControl), new PropertyMetadata());
        public List<ShiftDataItem> Items
        {
            get { return (List<ShiftDataItem>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public ChangeShiftDataExpandControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each release toggles the state, so two clicks return to the starting state. When
        /// IsShowArrow is false the click is ignored, and the event is not marked handled.
        /// </summary>
        private void self_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (IsShowArrow)
            {
                IsExpand = !IsExpand;
            }
        }
    }
}
