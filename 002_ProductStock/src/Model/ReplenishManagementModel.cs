using PropertyChanged;
using System.Collections.ObjectModel;

namespace Product.Stock.Model
{
    /// <summary>
    /// 补货管理: the products to restock, their count, and whether the no-data message shows.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ReplenishManagementModel
    {
        public ObservableCollection<ReplenishInfo> RelenishList { get; set; } = new ObservableCollection<ReplenishInfo>();
        public int ListCount { get; set; }
        public bool IsShowMessage { get; set; }
    }
}
