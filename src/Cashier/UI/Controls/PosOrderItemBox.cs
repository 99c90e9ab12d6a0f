/*
 * A ListBox for POS order lines that wraps each line in a PosOrderItemBoxItem and swallows touch
 * boundary feedback. When an item loads, it looks up its named template parts and keeps them in
 * fields. The border part is given a left-button handler that selects the item, so a click
 * anywhere on the border selects that line.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// POS订单类
    /// </summary>
    /// 
    public class PosOrderItemBox : ListBox
    {
        /// <summary>
        /// 列表头部内容，由控件样式显示在商品列表上方
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(PosOrderItemBox), new PropertyMetadata(null));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new PosOrderItemBoxItem();
        }
        /// <summary>
        /// Marking the feedback handled stops WPF's default behaviour of nudging the whole window
        /// when a touch pan reaches the end of the list.
        /// </summary>
        protected override void OnManipulationBoundaryFeedback(ManipulationBoundaryFeedbackEventArgs e)
        {
            e.Handled = true;
        }
    }

    /// <summary>
    /// Posj订单记录中 商品列表，每一个商品
    /// </summary>
    public class PosOrderItemBoxItem : ListBoxItem
    {

        /// <summary>
        /// 促销类型
        /// </summary>
        private TextBlock PART_PromotionInfo;
        /// <summary>
        /// 商品名称
        /// </summary>
        private TextBlock PART_Name;
        private Border bd;
        private TextBlock PART_Index;
        private TextBlock PART_Trimit;

        public PosOrderItemBoxItem()
        {
            Loaded += PosOrderItemBoxItem_Loaded;
        }
        /// <summary>
        /// Loaded can fire more than once, so each part is looked up only while its field is still
        /// null, and the border's click handler is attached only once. A missing part, or one of
        /// the wrong type, leaves the field null, and the lookup is tried again on the next Loaded.
        /// </summary>
        private void PosOrderItemBoxItem_Loaded(object sender, RoutedEventArgs e)
        {
            if (PART_Name == null)
            {
                PART_Name = GetTemplateChild("PART_Name") as TextBlock;
            }
            if (PART_PromotionInfo == null)
            {
                PART_PromotionInfo = GetTemplateChild("PART_PromotionInfo") as TextBlock;
            }
            if (PART_Index == null)
            {
                PART_Index = GetTemplateChild("PART_Index") as TextBlock;
            }
            if (bd == null)
            {
                bd = GetTemplateChild("bd") as Border;
                if (bd != null)
                {
                    bd.MouseLeftButtonDown += Bd_MouseLeftButtonDown;
                }
            }
            if (PART_Trimit == null)
            {
                PART_Trimit = GetTemplateChild("PART_Trimit") as TextBlock;
            }
        }

        /// <summary>
        /// Sets selection directly, so pressing the border selects this line even where the
        /// template's own content would otherwise take the click.
        /// </summary>
        private void Bd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.IsSelected = true;
        }
    }

}
