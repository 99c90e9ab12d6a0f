/*
 * Bindable AI recognition settings: an on/off switch and a minimum weight, each raising Prism
 * change notifications only when its value changes.
 */
using Prism.Mvvm;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Cashier.Model.Sys.Ai
{
    
    public class AIRecognitionSetting : BindableBase
    {
        private bool _isEfficient;
        /// <summary>
        /// Backing field for MinimumWeighingWeight.
        /// </summary>
        private decimal _minWeight;

        /// <summary>
        /// 是否开启AI识别
        /// </summary>
        public bool IsEfficient
        {
            get => _isEfficient;
            set
            {
                if (_isEfficient == value)
                {
                    return;
                }
                SetProperty(ref _isEfficient, value);
            }
        }

        /// <summary>
        /// 最低计重要求
        /// </summary>
        public decimal MinimumWeighingWeight
        {
            get => _minWeight;
            set
            {
                // decimal.Equals compares by value, so changing 1.0 to 1.00 raises no
                // notification.
                if (decimal.Equals(_minWeight, value))
                {
                    return;
                }
                SetProperty(ref _minWeight, value);
            }
        }
        
    }
}
