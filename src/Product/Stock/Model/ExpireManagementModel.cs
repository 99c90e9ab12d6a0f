/*
 * Bindable state of the expiry management list; Fody weaves in the change notifications.
 */
using Product.Detail.Model;
using PropertyChanged;
using System.Collections.ObjectModel;

namespace Product.Stock.Model
{
    /// <summary>
    /// 保质期管理：状态筛选项、列出的批次，以及是否显示无数据提示
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ExpireManagementModel
    {
        /// <summary>
        /// Both collections are created up front and are observable, so views follow added or
        /// removed items.
        /// </summary>
        public ObservableCollection<ComboBoxInfo> ExpireStatus { get; set; } = new ObservableCollection<ComboBoxInfo>();
        public ObservableCollection<ExpireInfo> ExpirList { get; set; } = new ObservableCollection<ExpireInfo>();
        public bool IsShowMessage { get; set; }
    }
}
