/*
 * Bindable state of the service market home page: the title, whether the activation-code entry
 * shows, the categories with their services, an empty-state flag, and which service is selected or
 * should be.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace ServiceMark.Main.Model
{
    /// <summary>
    /// 服务市场首页的数据（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class ServiceMarkMainModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get; set; }

        /// <summary>
        /// 是否显示激活码开通入口
        /// </summary>
        public bool ActiveCodeOpenVis { get; set; }

        /// <summary>
        /// Starts null, unlike the collections in BuyServiceModel.
        /// </summary>
        public ObservableCollection<MarketGroupInfo> DataList { get; set; }

        public bool IsShowNoMessage { get; set; }

        /// <summary>
        /// 要选中的服务功能码；为空时选中第一个
        /// </summary>
        public string FunctionCode { get; set; }

        /// <summary>
        /// 当前选中的服务
        /// </summary>
        public MarketSpuItemModel SelectedMarket { get; set; }
    }
}
