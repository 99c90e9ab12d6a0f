/*
 * One category of the service market: its code, name and description, plus the services listed
 * under it. MarketSpuList starts null until it is assigned.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ServiceMark.Main.Model
{
    /// <summary>
    /// 服务市场的一个分类及其服务（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class MarketGroupInfo : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string CategoryCode { get; set; }

        public string CategoryName { get; set; }

        /// <summary>
        /// 分类说明
        /// </summary>
        public string Describe { get; set; }

        public ObservableCollection<MarketSpuItemModel> MarketSpuList { get; set; }
    }
}
