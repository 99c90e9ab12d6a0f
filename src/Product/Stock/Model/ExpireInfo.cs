using PropertyChanged;

namespace Product.Stock.Model
{
    /// <summary>
    /// One batch row of the expiry list, also handed to the warning editor as JSON.
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ExpireInfo
    {
        public long Id { get; set; }
        public string BatchNo { get; set; }
        /// <summary>
        /// BatchNo with its middle masked, e.g. "AB1***678XY"
        /// </summary>
        public string BatchNoListShowText { get; set; }
        public string CoverImageAddress { get; set; }
        public string GoodsBitmapImage { get; set; }
        public string DataStatus { get; set; }
        public string DataStatusText { get; set; }
        public string ExpireDays { get; set; }
        public string ProductBarCode { get; set; }
        public string ProductName { get; set; }
        public string ProductExpireDays { get; set; }
        public string ProductProductionTime { get; set; }
        public string Ptype { get; set; }
        public decimal ResidualNum { get; set; }
        public string UnitName { get; set; }
        public string WeightWay { get; set; }
    }
}
