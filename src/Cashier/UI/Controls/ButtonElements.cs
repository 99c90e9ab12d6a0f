/*
 * Registers four attached properties (payment method, sign type, label list and an inactive-group
 * flag), each with static Set and Get accessors that write and read the element's value. All four
 * use the Inherits option, so a value set on a container flows down to descendants that have no
 * value of their own. Elements with no value anywhere above them read the registered default.
 */
using System.Collections.Generic;
using System.Windows;
using Cashier.Common.Enums;
using Cashier.Model.Enums;

namespace Cashier.UI.Controls
{
    public class ButtonElements
    {
        /// <summary>
        /// When neither the element nor any ancestor sets it, this reads as Merge.
        /// </summary>
        public static readonly DependencyProperty PayTypeProperty = DependencyProperty.RegisterAttached(
            "PayType", typeof(MiveDorPaymentMethod), typeof(ButtonElements),
            new FrameworkPropertyMetadata(MiveDorPaymentMethod.Merge, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Setting a value here overrides inheritance for this element and becomes the inherited
        /// value for its descendants.
        /// </summary>
        public static void SetPayType(DependencyObject element, MiveDorPaymentMethod value)
        {
            element.SetValue(PayTypeProperty, value);
        }

        public static MiveDorPaymentMethod GetPayType(DependencyObject element)
        {
            return (MiveDorPaymentMethod)element.GetValue(PayTypeProperty);
        }
        public static readonly DependencyProperty PmSignTypeProperty = DependencyProperty.RegisterAttached(
            "PmSignType", typeof(PmSignType), typeof(ButtonElements),
            new FrameworkPropertyMetadata(PmSignType.None, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetPmSignType(DependencyObject element, PmSignType value)
        {
            element.SetValue(PmSignTypeProperty, value);
        }

        public static PmSignType GetPmSignType(DependencyObject element)
        {
            return (PmSignType)element.GetValue(PmSignTypeProperty);
        }
        
        /// <summary>
        /// The default list is created once at registration, so all elements that get no value read
        /// the same List instance, and changing that list changes what each of them reads.
        /// </summary>
        public static readonly DependencyProperty LableListProperty = DependencyProperty.RegisterAttached(
            "LableList", typeof(List<string>), typeof(ButtonElements),new FrameworkPropertyMetadata(new List<string>(), FrameworkPropertyMetadataOptions.Inherits));

        public static void SetLableList(DependencyObject element, List<string> value)
        {
            element.SetValue(LableListProperty, value);
        }

        public static List<string> GetLableList(DependencyObject element)
        {
            return (List<string>)element.GetValue(LableListProperty);
        }
        /// <summary>
        /// Defaults to false and inherits down the tree like the other three properties.
        /// </summary>
        public static readonly DependencyProperty IsNotActiveGroupProperty = DependencyProperty.RegisterAttached(
            "IsNotActiveGroup", typeof(bool), typeof(ButtonElements),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        public static void SetIsNotActiveGroup(DependencyObject element, bool value)
        {
            element.SetValue(IsNotActiveGroupProperty, value);
        }

        public static bool GetIsNotActiveGroup(DependencyObject element)
        {
            return (bool)element.GetValue(IsNotActiveGroupProperty);
        }

    }
}
