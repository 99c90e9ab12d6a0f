/*
 * Carries a quick inventory count. InventoryModel bundles a list of line items with a tencentId,
 * and each QuickInventoryDetailsItem holds one counted product spec with its quantity, names,
 * codes, price and unit. Every item setter follows one pattern: it compares the new value with the
 * backing field and returns early if they are equal; otherwise it stores the value and calls the
 * inherited OnPropertyChanged with the property's name. No property reads another, so they can be
 * assigned in any order.
 */
using Cashier.Infrastructure.Model;
using Shared.Language;
using System;
using System.Collections.Generic;

namespace Cashier.Model
{
    /// <summary>
    /// A plain container that calls no change hook. products has no initializer, so it is null
    /// until assigned, and adding to the list is not observed by this class.
    /// </summary>
    public class InventoryModel 
    {
        /// <summary>
        /// 快捷盘点订单详情
        /// </summary>
        public List<QuickInventoryDetailsItem> products { get; set; }
        public long tencentId { get; set; }
    }

    /// <summary>
    /// 快捷盘点订单详情
    /// </summary>
    public class QuickInventoryDetailsItem : BaseModel
    {
        /// <summary>
        /// 盘点数量
        /// </summary>
        decimal _checkQuantity;
        /// <summary>
        /// 盘点数量
        /// </summary>
        public decimal checkQuantity
        {
            get { return _checkQuantity; }
            set
            {
                // Decimal equality compares numeric value, so assigning 5.00 while 5 is held
                // counts as unchanged. No notification fires and the stored scale stays as it was.
                if (_checkQuantity == value)
                    return;

                _checkQuantity = value;
                // The value is stored before the notification, so any handler that reads
                // checkQuantity sees the new value.
                OnPropertyChanged(nameof(checkQuantity));
            }
        }

        /// <summary>
        /// Uses the same compare, store and notify pattern as checkQuantity; the remaining long and
        /// decimal properties below follow it without variation.
        /// </summary>
        long _productId;
        /// <summary>
        /// 商品Id
        /// </summary>
        public long productId
        {
            get { return _productId; }
            set
            {
                if (_productId == value)
                    return;

                _productId = value;
                OnPropertyChanged(nameof(productId));
            }
        }

        string _productName;

        /// <summary>
        /// 商品名称
        /// </summary>
        public string productName
        {
            get { return _productName; }
            set
            {
                // The static string.Equals is ordinal and accepts nulls: null to null returns
                // early, but null to an empty string counts as a change and notifies.
                if (string.Equals(_productName, value))
                    return;

                _productName = value;
                OnPropertyChanged(nameof(productName));
            }
        }


        string _productNo;

        /// <summary>
        /// 商品编号
        /// </summary>
        public string productNo
        {
            get { return _productNo; }
            set
            {
                if (string.Equals(_productNo, value))
                    return;

                _productNo = value;
                OnPropertyChanged(nameof(productNo));
            }
        }

        /// <summary>
        /// This is a plain value here, and setting it computes nothing else.
        /// </summary>
        decimal _salePrice;

        /// <summary>
        /// 销售价
        /// </summary>
        public decimal salePrice
        {
            get { return _salePrice; }
            set
            {
                if (_salePrice == value)
                    return;

                _salePrice = value;
                OnPropertyChanged(nameof(salePrice));
            }
        }

        long _specId;

        /// <summary>
        /// 规格id
        /// </summary>
        public long specId
        {
            get { return _specId; }
            set
            {
                if (_specId == value)
                    return;

                _specId = value;
                OnPropertyChanged(nameof(specId));
            }
        }


        string _specName;

        /// <summary>
        /// 规格名称
        /// </summary>
        public string specName
        {
            get { return _specName; }
            set
            {
                if (string.Equals(_specName, value))
                    return;

                _specName = value;
                OnPropertyChanged(nameof(specName));
            }
        }


        string _subNo;

        /// <summary>
        /// 商品规格编码
        /// </summary>
        public string subNo
        {
            get { return _subNo; }
            set
            {
                if (string.Equals(_subNo, value))
                    return;

                _subNo = value;
                OnPropertyChanged(nameof(subNo));
            }
        }


        long _unitId;

        public long unitId
        {
            get { return _unitId; }
            set
            {
                if (_unitId == value)
                    return;

                _unitId = value;
                OnPropertyChanged(nameof(unitId));
            }
        }


        string _unitName;

        /// <summary>
        /// 单位名称
        /// </summary>
        public string unitName
        {
            get { return _unitName; }
            set
            {
                if (string.Equals(_unitName, value))
                    return;

                _unitName = value;
                OnPropertyChanged(nameof(unitName));
            }
        }


        string _showName;

        public string showName
        {
            get { return _showName; }
            set
            {
                if (string.Equals(_showName, value))
                    return;

                _showName = value;
                OnPropertyChanged(nameof(showName));
            }
        }


    }
}
