using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.Model;

namespace Cashier.Model.DbEntity
{
    /// <summary>
    /// 付款方式，定义了支持付款方式
    /// </summary>
    [DownloadDataMeta(DataCode = "PayMode", DataName = "付款方式")]
    public class PosPayMode : PosBase
    {
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// 付款方式(是否后台)
        /// </summary>
        public string Pmbackstage { get; set; }
        /// <summary>
        /// 参与积分互动
        /// </summary>
        public bool Pmintegral { get; set; }
        /// <summary>
        /// 付款方式名称
        /// </summary>
        public string Pmname { get; set; }
        /// <summary>
        ///是否为实收
        /// </summary>
        public string Pmnetreceipts { get; set; }
        /// <summary>
        /// 是否开启小票支付方式明细
        /// </summary>
        public bool Pmreception { get; set; }
        /// <summary>
        /// 可在会员卡内充值
        /// </summary>
        public bool Pmrecharge { get; set; }
        /// <summary>
        /// 付款方式标记
        /// </summary>
        public string Pmsign { get; set; }
        /// <summary>
        /// 门店Id
        /// </summary>
        public string StoreID { get; set; }
        /// <summary>
        /// 租户Id
        /// </summary>
        public string TenantID { get; set; }

        /// <summary>
        /// 内置的付款方式
        /// </summary>
        public bool BuiltIn { get; set; }
        /// <summary>
        /// 删除标志
        /// </summary>
        public bool DeleteFlag { get; set; }
        #region 本地辅助字段

        /// <summary>
        /// Local numeric id. The StoreID and TenantID fields above are strings, unlike the long ids
        /// used on PosOrderPay.
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// Local sort position, one of the helper fields in this region rather than part of the
        /// downloaded PayMode data.
        /// </summary>
        public int Sort { get; set; }
        /// <summary>
        /// 是否启用副卡付款
        /// </summary>
        public bool SecondaryCard { get; set; }

        /// <summary>
        /// Local flag, read with this payment mode, for whether the cash box opens.
        /// </summary>
        public bool openCashBox { get; set; }

        /// <summary>
        /// 取整方式
        /// </summary>
        public int RoundType { get; set; }

        /// <summary>
        /// 空实例
        /// </summary>
        public static PosPayMode Empty = new PosPayMode {Pmsign = "", Pmname = ""};

        #endregion
    }
}
