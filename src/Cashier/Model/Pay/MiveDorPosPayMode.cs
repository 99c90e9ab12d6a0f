using Cashier.Model.Common.Converter;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using Mapster;
using Newtonsoft.Json;
using System;

namespace Cashier.Model.Pay
{
    /// <summary>
    /// 应用层支付方式对象
    /// </summary>
    public class MiveDorPosPayMode : PosPayMode, ICloneable
    {
        /// <summary>
        /// 应收金额，20200615应收合并支付总金额
        /// </summary>
        public decimal MergeReceivableMoney { get; set; }

        /// <summary>
        /// MpPosPayMode
        /// </summary>
        public MiveDorPaymentMethod MiveDorPayType => EntityConverter.ConvertToPaymentMethod(Pmsign);

        public QueryMemberModel MemberInfo { get; set; }

        /// <summary>
        /// Adapt maps the members onto a new MiveDorPosPayMode. MiveDorPayType has no setter and on
        /// the clone is recomputed from its Pmsign.
        /// </summary>
        public object Clone()
        {
            return this.Adapt<MiveDorPosPayMode>();
        }
    }
}
