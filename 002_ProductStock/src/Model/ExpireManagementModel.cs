using Product.Detail.Model;
using PropertyChanged;
using System.Collections.ObjectModel;

namespace Product.Stock.Model
{
    /// <summary>
    /// 保质期管理: status filter entries, the listed batches, and whether the no-data message shows.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ExpireManagementModel
    {
        public ObservableCollection<ComboBoxInfo> ExpireStatus { get; set; } = new ObservableCollection<ComboBoxInfo>();
        public ObservableCollection<ExpireInfo> ExpirList { get; set; } = new ObservableCollection<ExpireInfo>();
        public bool IsShowMessage { get; set; }
    }
}
