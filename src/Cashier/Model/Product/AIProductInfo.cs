/*
 * Binds one product record to the UI: name, image string, product and spec ids, learn value, bar
 * code and weighing code. Most setters compare first and then call OnPropertyChanged themselves.
 * Learn and ShowLearn go through SetProperty instead, and Learn keeps ShowLearn in step with it as
 * text.
 */
using Prism.Mvvm;
using System;

namespace Cashier.Model.Product
{
    /// <summary>
    /// AI识别的商品记录
    /// </summary>
    public class AIProductInfo : BindableBase
    {
        /// <summary>
        /// 商品名
        /// </summary>
        public string Name { get { return _Name; } set { if (string.Equals(_Name, value, StringComparison.Ordinal)) return; _Name = value; OnPropertyChanged(nameof(Name)); } }
        private string _Name;
        /// <summary>
        /// 图片
        /// </summary>
        public string GoodsBitmapImage { get { return _GoodsBitmapImage; } set { if (string.Equals(_GoodsBitmapImage, value, StringComparison.Ordinal)) return; _GoodsBitmapImage = value; OnPropertyChanged(nameof(GoodsBitmapImage)); } }
        private string _GoodsBitmapImage;
        /// <summary>
        /// 商品ID
        /// </summary>
        public long Id { get { return _id; } set { if (_id == value) return; _id = value; OnPropertyChanged(nameof(Id)); } }
        private long _id;
        /// <summary>
        /// 商品规格ID
        /// </summary>
        public long SpecId { get { return _specId; } set { if (_specId == value) return; _specId = value; OnPropertyChanged(nameof(SpecId)); } }
        private long _specId;
        /// <summary>
        /// 是否学习
        /// </summary>
        public int Learn { get { return learn; } set { if (learn == value) return; SetProperty(ref learn, value); ShowLearn = value.ToString(); } }
        private int learn;
        /// <summary>
        /// ShowLearn can also be set directly, which leaves it out of step with Learn until Learn
        /// next changes.
        /// </summary>
        public string ShowLearn { get { return showLearn; } set { if (string.Equals(showLearn, value, StringComparison.Ordinal)) return; SetProperty(ref showLearn, value); } }
        private string showLearn;
        /// <summary>
        /// 条码
        /// </summary>
        public string BarCode { get { return _BarCode; } set { if (string.Equals(_BarCode, value, StringComparison.Ordinal)) return; _BarCode = value; OnPropertyChanged(nameof(BarCode)); } }
        private string _BarCode;
        /// <summary>
        /// 称重条码
        /// </summary>
        public string SteelyardCode { get { return _SteelyardCode; } set { if (string.Equals(_SteelyardCode, value, StringComparison.Ordinal)) return; _SteelyardCode = value; OnPropertyChanged(nameof(SteelyardCode)); } }
        private string _SteelyardCode;
    }
}
