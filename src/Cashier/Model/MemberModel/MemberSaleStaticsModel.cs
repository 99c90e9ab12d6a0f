/*
 * A bindable row of a member's purchase statistics for one product spec: name, bar code, spec,
 * prices, discount, quantity, totals, last sale date and promotion text. Every property has the
 * same shape. A private backing field sits behind a setter that returns early when the new value
 * equals the old one. Otherwise the setter stores the value and calls the inherited
 * OnPropertyChanged with the property's nameof name. Only assignments that change a value reach
 * OnPropertyChanged, so reassigning identical data makes no call.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Model.MemberModel
{
    /// <summary>
    /// 会员售卖统计模型
    /// </summary>
    public class MemberSaleStaticsModel : BaseModel
    {
        /// <summary>
        /// Row position, stored as a plain int. The default 0 stays until a caller sets it, so
        /// setting 0 on a fresh instance makes no OnPropertyChanged call.
        /// </summary>
        private int _Index;
        public int Index
        {
            get { return _Index; }
            set
            {
                // Value types compare with ==, so the guard is exact. Changing 3 to 4 calls
                // OnPropertyChanged once, and setting 4 again calls nothing.
                if (_Index == value)
                    return;
                _Index = value;
                // nameof keeps the passed name in step with the property if the property is
                // renamed.
                OnPropertyChanged(nameof(Index));
            }
        }
        /// <summary>
        /// 商品名称
        /// </summary>
        private string _ProductName;
        public string ProductName
        {
            get { return _ProductName; }
            set
            {
                // Ordinal comparison is exact about case and culture, so "Milk" to "milk" counts
                // as a change, while null to null or equal text does not. string.Equals accepts
                // null on either side, so clearing the name works.
                if (string.Equals(_ProductName, value, System.StringComparison.Ordinal))
                    return;
                _ProductName = value;
                OnPropertyChanged(nameof(ProductName));
            }
        }
        /// <summary>
        /// 商品条码
        /// </summary>
        private string _ProductBarCode;
        public string ProductBarCode
        {
            get { return _ProductBarCode; }
            set
            {
                if (string.Equals(_ProductBarCode, value, System.StringComparison.Ordinal))
                    return;
                _ProductBarCode = value;
                OnPropertyChanged(nameof(ProductBarCode));
            }
        }

        /// <summary>
        /// 上次价格
        /// </summary>
        private decimal _PreviousPrice;
        public decimal PreviousPrice
        {
            get { return _PreviousPrice; }
            set
            {
                // decimal.Equals ignores scale, so 2.5m and 2.50m are equal. Assigning 2.50m over
                // 2.5m returns early, keeps the stored 2.5m and makes no call, which matters if a
                // view shows trailing zeros.
                if (decimal.Equals(_PreviousPrice, value))
                    return;
                _PreviousPrice = value;
                OnPropertyChanged(nameof(PreviousPrice));
            }
        }
        /// <summary>
        /// 当前售价
        /// </summary>
        private decimal _CurrentSalePrice;
        public decimal CurrentSalePrice
        {
            get { return _CurrentSalePrice; }
            set
            {
                if (decimal.Equals(_CurrentSalePrice, value))
                    return;
                _CurrentSalePrice = value;
                OnPropertyChanged(nameof(CurrentSalePrice));
            }
        }

        /// <summary>
        /// 本次价格
        /// </summary>
        private string _CurrentPrice;
        /// <summary>
        /// Unlike PreviousPrice and CurrentSalePrice, this price is a string and is compared as
        /// text, so "10" and "10.0" count as different values.
        /// </summary>
        public string CurrentPrice
        {
            get { return _CurrentPrice; }
            set
            {
                if (string.Equals(_CurrentPrice, value, System.StringComparison.Ordinal))
                    return;
                _CurrentPrice = value;
                OnPropertyChanged(nameof(CurrentPrice));
            }
        }
        /// <summary>
        /// 优惠金额
        /// </summary>
        private decimal _DisCountAmount;
        public decimal DisCountAmount
        {
            get { return _DisCountAmount; }
            set
            {
                if (decimal.Equals(_DisCountAmount, value))
                    return;
                _DisCountAmount = value;
                OnPropertyChanged(nameof(DisCountAmount));
            }
        }
        /// <summary>
        /// 优惠比
        /// </summary>
        private string _CurrentDisCountRate;
        /// <summary>
        /// The discount rate is also text, so any formatting such as a percent sign is kept as
        /// given and compared ordinally.
        /// </summary>
        public string CurrentDisCountRate
        {
            get { return _CurrentDisCountRate; }
            set
            {
                if (string.Equals(_CurrentDisCountRate, value, System.StringComparison.Ordinal))
                    return;
                _CurrentDisCountRate = value;
                OnPropertyChanged(nameof(CurrentDisCountRate));
            }
        }
        /// <summary>
        /// 总数量
        /// </summary>
        private string _TotalQuantity;
        /// <summary>
        /// Quantity is a string while TotalAmount is a decimal: "2" and "2.0" differ here, whereas
        /// 2m and 2.0m would be equal for the amount.
        /// </summary>
        public string TotalQuantity
        {
            get { return _TotalQuantity; }
            set
            {
                if (string.Equals(_TotalQuantity, value, System.StringComparison.Ordinal))
                    return;
                _TotalQuantity = value;
                OnPropertyChanged(nameof(TotalQuantity));
            }
        }
        /// <summary>
        /// 总金额
        /// </summary>
        private decimal _TotalAmount;
        public decimal TotalAmount
        {
            get { return _TotalAmount; }
            set
            {
                if (decimal.Equals(_TotalAmount, value))
                    return;
                _TotalAmount = value;
                OnPropertyChanged(nameof(TotalAmount));
            }
        }
        /// <summary>
        /// 最近消费日期
        /// </summary>
        private string  _RecentlySaleDate;
        /// <summary>
        /// The sale date is held as text, so no date parsing or validation happens when it is set.
        /// </summary>
        public string RecentlySaleDate
        {
            get { return _RecentlySaleDate; }
            set
            {
                if (string.Equals(_RecentlySaleDate, value, System.StringComparison.Ordinal))
                    return;
                _RecentlySaleDate = value;
                OnPropertyChanged(nameof(RecentlySaleDate));
            }
        }
        /// <summary>
        /// 规格Id
        /// </summary>
        private string _SpecId;
        public string SpecId
        {
            get { return _SpecId; }
            set
            {
                if (string.Equals(_SpecId, value, System.StringComparison.Ordinal))
                    return;
                _SpecId = value;
                OnPropertyChanged(nameof(SpecId));
            }
        }
        /// <summary>
        /// 商品规格名称
        /// </summary>
        private string _SpecName;
        public string SpecName
        {
            get { return _SpecName; }
            set
            {
                if (string.Equals(_SpecName, value, System.StringComparison.Ordinal))
                    return;
                _SpecName = value;
                OnPropertyChanged(nameof(SpecName));
            }
        }
        /// <summary>
        /// 优惠活动
        /// </summary>
        private string _PromotionInfo;
        public string PromotionInfo
        {
            get { return _PromotionInfo; }
            set
            {
                if (string.Equals(_PromotionInfo, value, System.StringComparison.Ordinal))
                    return;
                _PromotionInfo = value;
                OnPropertyChanged(nameof(PromotionInfo));
            }
        }
    }
}
