/*
 * Page state for one product's stock-warning and expiry-warning settings. It combines the
 * product's identity and display fields, the server's stock authority reply, and UI flags for the
 * tabs, switches and date picking. The reply object and the unit list are created up front, so
 * bindings have targets before any data arrives.
 */
using System.Collections.ObjectModel;
using Infrastructure.Enums;
using Prism.Mvvm;
using Product.Model;
using Product.Model.Response;

namespace Product.Stock.Model
{
    /// <summary>
    /// 单商品库存预警/保质期预警页数据（属性变更通知由 PropertyChanged.Fody 织入）
    /// </summary>
    public class InvAuthorityInfoModel : BindableBase
    {
        /// <summary>
        /// The product id and spec id are plain longs and stay 0 until set.
        /// </summary>
        public long ProductId { get; set; }

        public long SpecId { get; set; }

        public string PName { get; set; }

        public string BarCode { get; set; }

        public string CoverImageAddress { get; set; }

        public string GoodsBitmapImage { get; set; }

        public int PType { get; set; }

        /// <summary>
        /// WeightWay is the enum form; IsWeighWay is a separate flag that this class does not
        /// derive from it.
        /// </summary>
        public ProductWeightWay WeightWay { get; set; }

        /// <summary>
        /// 是否批次管理
        /// </summary>
        public bool BatchFlag { get; set; }

        /// <summary>
        /// 称重商品，库存预警保留小数
        /// </summary>
        public bool IsWeighWay { get; set; }

        public string TitleText { get; set; }

        /// <summary>
        /// 服务端返回的库存权限
        /// </summary>
        public InvAuthorityInfoResultModel InvAuthorityInfo { get; set; } = new InvAuthorityInfoResultModel();

        public bool IsVisTabBtn { get; set; }

        public bool IsCheckStockWarnBtn { get; set; }

        public bool IsCheckSellByDateWarnBtn { get; set; }

        public bool IsShowStockWarn { get; set; }

        /// <summary>
        /// 库存预警开关
        /// </summary>
        public bool IsStockShelfLift { get; set; }

        /// <summary>
        /// 保质期预警开关
        /// </summary>
        public bool IsExpireShelfLife { get; set; }

        /// <summary>
        /// These mirror the same-named flags of BatchNoExpireWarnModel but are held separately.
        /// </summary>
        public bool IsCloseExpire { get; set; }

        public bool IsCustomExpire { get; set; }

        /// <summary>
        /// 保质期单位：年、月、日
        /// </summary>
        public ObservableCollection<LabelInfo> SellByDateList { get; set; } = new ObservableCollection<LabelInfo>();

        public LabelInfo SelectSellByDate { get; set; }

        /// <summary>
        /// 生产日期 yyyy-MM-dd
        /// </summary>
        public string ProductionDate { get; set; }

        /// <summary>
        /// Year, Month and Day are separate ints next to the ProductionDate string; nothing here
        /// keeps them in step.
        /// </summary>
        public int Year { get; set; }

        public int Month { get; set; }

        public int Day { get; set; }

        /// <summary>
        /// IsShowDateTime and SelectDate are not linked to ProductionDate in this class.
        /// </summary>
        public bool IsShowDateTime { get; set; }

        public string SelectDate { get; set; }
    }
}
