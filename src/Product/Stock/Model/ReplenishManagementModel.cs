/*
 * ListCount is a separate value, not read from RelenishList.Count, so whoever changes the list
 * must update it and IsShowMessage too.
 */
using PropertyChanged;
using System.Collections.ObjectModel;

namespace Product.Stock.Model
{
    /// <summary>
    /// 补货管理：待补货的商品及其个数，以及是否显示无数据提示
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ReplenishManagementModel
    {
        public ObservableCollection<ReplenishInfo> RelenishList { get; set; } = new ObservableCollection<ReplenishInfo>();
        public int ListCount { get; set; }
        public bool IsShowMessage { get; set; }
    }
}
