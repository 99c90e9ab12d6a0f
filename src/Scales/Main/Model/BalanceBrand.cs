/*
 * Bindable scale-brand record whose two property setters store a new value and raise a change
 * notification only when it differs from the current one.
 */
using HardwareDevice.Model;
using System;

namespace Scales.Main.Model
{
    public class BalanceBrand:BaseModel
    {
        long _balanceId;
        /// <summary>
        /// 表ID（不识别的条码重）
        /// </summary>
        public long balanceId
        {
            get
            {
                return _balanceId;
            }
            set
            {
                // Returning early on an equal value means no PropertyChanged fires, so bound views
                // are not refreshed for a no-op assignment.
                if (_balanceId == value)
                {
                    return;
                }
                _balanceId = value;
                OnPropertyChanged(nameof(balanceId));
            }
        }

        string _balanceBrandName;
        /// <summary>
        /// 秤品牌名称
        /// </summary>
        public string balanceBrandName
        {
            get
            {
                return _balanceBrandName;
            }
            set
            {
                // The static string.Equals is ordinal and null-safe, so assigning null over null
                // raises nothing.
                if (string.Equals(_balanceBrandName, value))
                {
                    return;
                }
                _balanceBrandName = value;
                OnPropertyChanged(nameof(balanceBrandName));
            }
        }
    }
}
