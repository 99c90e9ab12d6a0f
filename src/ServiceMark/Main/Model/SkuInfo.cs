/*
 * Holds one purchasable SKU's data as serializable auto-properties, tied to its parent product
 * through ProductSpuId. It also carries a selection flag for the view and a PropertyChanged event
 * for binding.
 */
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace ServiceMark.Main.Model
{
    [Serializable]
    public class SkuInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// The field target puts NonSerialized on the event's backing field, so subscribers are
        /// skipped when the item is serialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
		/// 选中
		/// </summary>
		public bool IsCheck { get; set; }

        public long ProductSpuId { get; set; }

        public long ProductSkuId { get; set; }

        public string ProductName { get; set; }

        public string MainPicUrl { get; set; }

        public string Introduction { get; set; }


        public decimal SalePrice { get; set; }

        public int Number { get; set; }

        public string UnitName { get; set; }

        public int FreeType { get; set; }

        public string FreeLimitEndTime { get; set; }

        public bool IsFreeType { get; set; }

        public string FreeLimitEndTimeStr { get; set; }

        /// <summary>
        /// Typed as a string here, while the field of the same name on MarketSpuItemModel is a
        /// bool.
        /// </summary>
        public string IsFreeSwitch { get; set; }

    }
}
