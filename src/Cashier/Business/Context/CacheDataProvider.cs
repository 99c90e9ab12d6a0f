using Cashier.Common;
using Cashier.Common.Extens;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Validation;
using Cashier.Infrastructure.Global;
using Cashier.Main;
using Cashier.Main.Extens;
using Cashier.Model.DbEntity;
using Cashier.Model.Enums;
using NLog;

namespace Cashier.Business.Context
{
    /// <summary>
    /// 内存数据管理器，用于提供销售过程所需要的所有数据
    /// </summary>
    public class CacheDataProvider
    {
        #region 支付
        
        /// <summary>
        /// Finds the configured pay mode whose sign maps to the given type. If none is configured,
        /// N7, School and GroupMeal fall back to a new enabled mode on each call, with sign
        /// "-999" for N7 and the enum number for the other two. Any other missing type is
        /// passed to Assert.NotNull along with errorNotFound.
        /// </summary>
        public static SymeDorPayMode GetCurPayMode(PmSignType pmSignType, bool errorNotFound = false)
        {
            var paymentMethod = GlobalData.Instance.AllPayMasterList.Find(o => o.PmSign.PmsignToPaymentType() == pmSignType);
            if (paymentMethod == null)
            {
                //7点与收银对接没有声明7点的支付方式，所以找不到7点对应的用户实际配置的支付方式
                //而学银对接有声明学银支付方式，所以支付方式可以从对应的payment中列表中获取
                if (pmSignType == PmSignType.N7)
                {
                    return new SymeDorPayMode
                    {
                        PmName = PayConsts.N7Payment,
                        PmSign = "-999",
                        Enabled = true,
                    };
                }
                if (pmSignType == PmSignType.SchoolPay)
                {
                    return new SymeDorPayMode
                    {
                        PmName = PayConsts.SchoolPayment,
                        PmSign = ((int)PmSignType.SchoolPay).ToString(),
                        Enabled = true,
                    };
                }
                if (pmSignType == PmSignType.GroupMealPay)
                {
                    return new SymeDorPayMode
                    {
                        PmName = PayConsts.GroupMealPayment,
                        PmSign = ((int)PmSignType.GroupMealPay).ToString(),
                        Enabled = true,
                    };
                }
            }
            Assert.NotNull(errorNotFound, paymentMethod, () => $"支付方式[{pmSignType}]不存在");
            return paymentMethod;
        }
        #endregion
    }
}
