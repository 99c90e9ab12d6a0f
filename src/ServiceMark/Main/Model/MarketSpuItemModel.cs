/*
 * Holds one marketplace product's data as a flat, serializable set of auto-properties. These cover
 * identity and category, sale terms such as price, unit and sale model, free-period bounds and
 * remaining-time text, and view state such as selection and button visibility. The class computes
 * and checks nothing. Dates, counts and remaining days are kept as strings, so any formatting or
 * parsing is done by the code that fills or reads them. It supports binary serialization and
 * exposes a PropertyChanged event for data binding.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json.Serialization;

namespace ServiceMark.Main.Model
{
    [Serializable]
    public class MarketSpuItemModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Puts NonSerialized on the event's backing delegate field, so serializing an item leaves
        /// out the objects subscribed to it.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsCheck { get; set; }

        /// <summary>
        /// 是否临期
        /// </summary>
        public bool IsExpiringSoon { get; set; }
        public bool IsUseAll { get; set; }

        /// <summary>
        /// 免费剩余时间文案
        /// 4天23.4时 4天1小时02分16秒  1小时02分16秒  02分16秒
        /// </summary>
        public string RemainingTime { get; set; }

        /// <summary>
        /// 免费剩余时间文案提示
        /// 生成日期
        /// </summary>
        public string FreeLimitEndTimeStr { get; set; }

        public string RemainingText { get; set; }

        public string RemainingNum { get; set; }

        public string RemainingUnitName { get; set; }

        /// <summary>
        /// Defaults to true, so the open button is shown unless code clears this flag.
        /// </summary>
        public bool IsShowOpenBtn { get; set; } = true;

        /// <summary>
        /// Defaults to false, the opposite of IsShowOpenBtn.
        /// </summary>
        public bool IsShowStartText { get; set; } = false;

        public string BtnBuyText { get; set; }

        public bool RealFreeStatus { get; set; }

        public long SpuId { get; set; }

        public string CategoryCode { get; set; }

        public string CategoryLogo { get; set; }

        public string CategoryName { get; set; }

        public string Describe { get; set; }

        public string Content { get; set; }

        public string ExpirationTime { get; set; }

        public string FunctionCode { get; set; }

        public string FunctionCodeName { get; set; }

        public string Introduction { get; set; }

        public string IntroductionPicUrl { get; set; }

        public string MainPicUrl { get; set; }

        public bool IsFree { get; set; }

        public bool IsFreeSwitch { get; set; }

        public int Number { get; set; }

        public string ProductSpuCode { get; set; }

        public string RemainingCount { get; set; }

        public string RemainingDays { get; set; }

        public string SaleModel { get; set; }

        /// <summary>
        /// Price is a decimal, while most count and time values in this class are strings.
        /// </summary>
        public decimal SalePrice { get; set; }

        public int Status { get; set; }

        public int TotalCount { get; set; }

        public int Unit { get; set; }

        public string UnitConvert { get; set; }

        public string UnitName { get; set; }

        public string ContactsPhone { get; set; }

        public string FreeLimitBeginTime { get; set; }

        /// <summary>
        /// Begin and end are stored as raw strings with no parsing here, and FreeLimitEndTimeStr
        /// carries its own display text.
        /// </summary>
        public string FreeLimitEndTime { get; set; }

        public int RoleSaleModel { get; set; }
    }
}
