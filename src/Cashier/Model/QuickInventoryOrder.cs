/*
 * Groups quick inventory line items with the store and warehouse they belong to. Each setter
 * stores the value and calls OnPropertyChanged only when it differs from the held one.
 */
using Cashier.Infrastructure.Model;
using Shared.Language;
using System;
using System.Collections.Generic;

namespace Cashier.Model
{
    /// <summary>
    /// 快捷盘点订单详情
    /// </summary>
    public class QuickInventoryOrder : BaseModel
    {
        List<QuickInventoryDetailsItem> _quickInventoryDetails;

        /// <summary>
        /// 快捷盘点订单详情
        /// </summary>
        public List<QuickInventoryDetailsItem> quickInventoryDetails
        {
            get { return _quickInventoryDetails; }
            set
            {
                // List<T> does not override Equals, so this is a reference test. Reassigning the
                // same list returns early even after items are added or edited, while a new list
                // with identical items notifies.
                if (object.Equals(_quickInventoryDetails, value))
                    return;
                _quickInventoryDetails = value;
                OnPropertyChanged(nameof(quickInventoryDetails));
            }
        }

        /// <summary>
        /// Starts at 0, as _warehouseId does, so assigning 0 raises nothing.
        /// </summary>
        long _storeId;

        /// <summary>
        /// 门店ID
        /// </summary>
        public long storeId
        {
            get { return _storeId; }
            set
            {
                if (_storeId == value)
                    return;

                _storeId = value;
                OnPropertyChanged(nameof(storeId));
            }
        }

        long _warehouseId;
        /// <summary>
        /// 仓库Id
        /// </summary>
        public long warehouseId
        {
            get { return _warehouseId; }
            set
            {
                if (_warehouseId == value)
                    return;

                _warehouseId = value;
                OnPropertyChanged(nameof(warehouseId));
            }
        }
    }

}
