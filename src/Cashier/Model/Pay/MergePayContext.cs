using Cashier.Model.Pay.Item;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Cashier.Common.Model;
using Member.Share.Models;

namespace Cashier.Model.Pay
{
    /// <summary>
    /// 合并支付 交易订单实体对象
    /// </summary>
    public class MergePayContext
    {
        /// <summary>
        /// 房间 支付子项
        /// </summary>
        public ObservableCollection<PayResultItem> PayItems { get; set; }

        /// <summary>
        /// 商品数据源
        /// </summary>
        public IList<MiveDorPosPayMode> MiveDorPosPayModes { get; set; }

        /// <summary>
        /// 商品数据源
        /// </summary>
        public IList<SymeDorPayMode> PosPayModes { get; set; }

        /// <summary>
        /// 会员信息
        /// </summary>
        public MemberDetail MemberInfo { get; set; }
        
        /// <summary>
        /// 当前要支付的总额
        /// </summary>
        public decimal TotalReceivableMoney { get; set; }

        /// <summary>
        /// 找零金额
        /// </summary>
        public decimal changeAmount { get; set; }
    }
}
