/*
 * Models one gift rule that can be bound to a view: an amount or quantity threshold, the target
 * gift product and spec, how many gifts may be chosen, how many are chosen, and the gift list.
 * JsonProperty attributes map the stored fields to camelCase JSON names. Every setter returns
 * early on an unchanged value and otherwise also announces the computed flags that depend on it:
 * IsAmountRule and IsQuantityRule from RuleType, and SelectDesc and IsSelectFull from the two
 * counts.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Newtonsoft.Json;

namespace Cashier.Model.Promotion
{  
    /// <summary>
    /// 赠送规则
    /// </summary>
    public class PromotionGiveRuleItem : INotifyPropertyChanged
    {
        private string ruleIndex;
        /// <summary>
        /// 规则id
        /// </summary>
        [JsonProperty("ruleIndex")]
        public string RuleIndex
        {
            get => ruleIndex;
            set
            {
                if (string.Equals(ruleIndex, value, StringComparison.Ordinal)) return;
                ruleIndex = value;
                OnPropertyChanged(nameof(RuleIndex));
            }
        }

        /// <summary>
        /// Defaults to Amount, so a new instance, or JSON with no ruleType, reports IsAmountRule
        /// true and IsQuantityRule false.
        /// </summary>
        private PromotionGiveRuleType ruleType = PromotionGiveRuleType.Amount;
        /// <summary>
        /// 规则类型
        /// </summary>
        [JsonProperty("ruleType")]
        public PromotionGiveRuleType RuleType
        {
            get => ruleType;
            set
            {
                if (ruleType == value) return;
                ruleType = value;
                // Both flags are computed from RuleType, so both are announced whenever it
                // changes.
                OnPropertyChanged(nameof(IsAmountRule));
                OnPropertyChanged(nameof(IsQuantityRule));
                OnPropertyChanged(nameof(RuleType));
            }
        }

        private string ruleName;
        /// <summary>
        /// 规则名称
        /// </summary>
        [JsonProperty("ruleName")]
        public string RuleName
        {
            get => ruleName;
            set
            {
                if (string.Equals(ruleName, value, StringComparison.Ordinal)) return;
                ruleName = value;
                OnPropertyChanged(nameof(RuleName));
            }
        }

        private decimal thresholdAmount;
        /// <summary>
        /// 门槛金额
        /// </summary>
        [JsonProperty("thresholdAmount")]
        public decimal ThresholdAmount
        {
            get => thresholdAmount;
            set
            {
                // decimal equality ignores scale, so 300 and 300.00 count as the same threshold
                // and raise no notification.
                if (decimal.Equals(thresholdAmount, value)) return;
                thresholdAmount = value;
                OnPropertyChanged(nameof(ThresholdAmount));
            }
        }

        private int thresholdQuantity;
        /// <summary>
        /// 门槛数量
        /// </summary>
        [JsonProperty("thresholdQuantity")]
        public int ThresholdQuantity
        {
            get => thresholdQuantity;
            set
            {
                if (thresholdQuantity == value) return;
                thresholdQuantity = value;
                OnPropertyChanged(nameof(ThresholdQuantity));
            }
        }

        private long targetProductId;
        /// <summary>
        /// 赠品商品id
        /// </summary>
        [JsonProperty("targetProductId")]
        public long TargetProductId
        {
            get => targetProductId;
            set
            {
                if (targetProductId == value) return;
                targetProductId = value;
                OnPropertyChanged(nameof(TargetProductId));
            }
        }

        private string targetProductName;
        /// <summary>
        /// 赠品商品名称
        /// </summary>
        [JsonProperty("targetProductName")]
        public string TargetProductName
        {
            get => targetProductName;
            set
            {
                if (string.Equals(targetProductName, value, StringComparison.Ordinal)) return;
                targetProductName = value;
                OnPropertyChanged(nameof(TargetProductName));
            }
        }

        private long targetSpecId;
        /// <summary>
        /// 赠品规格
        /// </summary>
        [JsonProperty("targetSpecId")]
        public long TargetSpecId
        {
            get => targetSpecId;
            set
            {
                if (targetSpecId == value) return;
                targetSpecId = value;
                OnPropertyChanged(nameof(TargetSpecId));
            }
        }

        private int maxSelectNum;
        /// <summary>
        /// 最大可选赠品数量
        /// </summary>
        [JsonProperty("maxSelectNum")]
        public int MaxSelectNum
        {
            get => maxSelectNum;
            set
            {
                if (maxSelectNum == value) return;
                maxSelectNum = value;
                // SelectDesc and IsSelectFull both read MaxSelectNum. They have no JsonIgnore, so
                // Newtonsoft writes them out as read-only values when the rule is serialized.
                OnPropertyChanged(nameof(SelectDesc));
                OnPropertyChanged(nameof(IsSelectFull));
                OnPropertyChanged(nameof(MaxSelectNum));
            }
        }

        /// <summary>
        /// 赠送描述
        /// </summary>
        public string SelectDesc => $"最多可选{MaxSelectNum},已选";

        private int selectedNum = 0;
        /// <summary>
        /// 已选中数量
        /// </summary>
        [JsonProperty("selectedNum")]
        public int SelectedNum
        {
            get => selectedNum;
            set
            {
                // IsSelectFull is true only when MaxSelectNum is positive and equals this count.
                // For example, a max of 3 with 3 selected gives true, 2 selected gives false, and
                // a max of 0 is never full, even with 0 selected.
                if (selectedNum == value) return;
                selectedNum = value;
                OnPropertyChanged(nameof(IsSelectFull));
                OnPropertyChanged(nameof(SelectedNum));
            }
        }

        /// <summary>
        /// 选中数量是否已满
        /// </summary>
        public bool IsSelectFull => MaxSelectNum > 0 && MaxSelectNum == SelectedNum;

        /// <summary>
        /// 是否金额规则
        /// </summary>
        [JsonIgnore]
        public bool IsAmountRule => RuleType == PromotionGiveRuleType.Amount;

        /// <summary>
        /// 是否数量规则
        /// </summary>
        [JsonIgnore]
        public bool IsQuantityRule => RuleType == PromotionGiveRuleType.Quantity;

        /// <summary>
        /// Starts as an empty collection, so the getter returns a non-null list unless null is
        /// assigned. With no JsonProperty attribute, the JSON name is ProductItems.
        /// </summary>
        private ObservableCollection<GiftProductItem> productItems = new ObservableCollection<GiftProductItem>();
        /// <summary>
        /// 当前规则下的赠品列表
        /// </summary>
        public ObservableCollection<GiftProductItem> ProductItems
        {
            get
            {
                return productItems;
            }
            set
            {
                // Reference comparison: only a different collection instance raises a notification
                // here. Adding or removing items is reported through the collection's own
                // CollectionChanged event.
                if (Equals(productItems, value)) return;
                productItems = value;
                OnPropertyChanged(nameof(ProductItems));
            }
        }

        /// <summary>
        /// Keeps the event's handlers out of serializers that honor NonSerialized.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call does nothing when no handler is attached.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
