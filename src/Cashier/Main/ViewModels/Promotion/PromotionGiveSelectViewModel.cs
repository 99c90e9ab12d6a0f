/*
 * Drives a modal for picking gift products under a promotion. On navigation it reads the activity
 * and two callbacks from the parameters. It then builds one gift rule from the activity's benefit
 * entries, fetches the matching products through the promotion service, and lowers each product's
 * shown stock by what the shopping cart already holds. Earlier picks are copied into the selected
 * list. The add and delete commands then keep three counts in step: the selected entry, the
 * matching product in the rule's list, and the rule total. Confirm hands copies of the picks with
 * a positive count to the confirm callback, and both confirm and close dismiss the mask host.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Prism.Commands;
using Prism.Common;
using Prism.Mvvm;
using Prism.Regions;
using Cashier.Main.Mask;
using Cashier.Model.Promotion;
using Cashier.UIPro.Prompt;
using Cashier.Infrastructure;
using Cashier.Main.ViewModels.Goods;
using Shared.Language.Helper;
using Cashier.Service.Interface;

namespace Cashier.Main.ViewModels.Promotion
{
    /// <summary>
    /// 赠品选择模态弹窗
    /// </summary>
    public class PromotionGiveSelectViewModel : BindableBase, INavigationAware
    {
        #region 依赖注入与私有字段
        private readonly IPromotionService _promotionService;
        private readonly IRegionManager _regionManager;
        private readonly NavManager _navManager;

        /// <summary>
        /// Set from the navigation parameters in OnNavigatedTo and cleared in OnNavigatedFrom.
        /// Confirm receives the copied picks and cancel runs on close, each only if it is set.
        /// </summary>
        public Action<List<GiftProductItem>> _onConfirm;
        public Action _onCancel;
        #endregion

        #region 属性绑定
        private PromotionActivityItem _activityItem = new PromotionActivityItem();
        public PromotionActivityItem ActivityItem
        {
            get => _activityItem;
            set
            {
                if (Equals(_activityItem, value)) return;
                _activityItem = value;
                RaisePropertyChanged(nameof(ActivityItem));
            }
        }

        private ObservableCollection<PromotionGiveRuleItem> _ruleItems = new ObservableCollection<PromotionGiveRuleItem>();
        public ObservableCollection<PromotionGiveRuleItem> RuleItems
        {
            get => _ruleItems;
            set
            {
                if (Equals(_ruleItems, value)) return;
                _ruleItems = value;
                // SelectedNumDesc sums over this collection, so it is refreshed when the whole
                // collection is swapped. Changes inside the collection are refreshed by the add
                // and delete handlers instead.
                RaisePropertyChanged(nameof(SelectedNumDesc));
                RaisePropertyChanged(nameof(RuleItems));
            }
        }

        private ObservableCollection<GiftProductItem> _selectedProductItems = new ObservableCollection<GiftProductItem>();
        public ObservableCollection<GiftProductItem> SelectedProductItems
        {
            get => _selectedProductItems;
            set
            {
                if (Equals(_selectedProductItems, value)) return;
                _selectedProductItems = value;
                RaisePropertyChanged(nameof(SelectedNumDesc));
                RaisePropertyChanged(nameof(SelectedProductItems));
            }
        }

        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                SetProperty(ref _title, value);
            }
        }

        /// <summary>
        /// 已选商品数量描述（例如："已选商品(12/50)"）
        /// </summary>
        public string SelectedNumDesc
        {
            get
            {
                // The denominator is the sum of every rule's limit and the numerator is the sum of
                // counts in the selected list. For example, one rule with limit 4 and picks of 2
                // and 1 give the label followed by (3/4). With no rules both sums are 0.
                int sum = RuleItems.Sum(x => x.MaxSelectNum);
                int selectedSum = SelectedProductItems.Sum(x => x.SelectedNum);
                return $"{LocalizationHelper.GetString("已选商品")}({selectedSum}/{sum})";
            }
        }

        // 绑定的 Command
        public ICommand CloseCommand { get; }
        public ICommand ConfirmCommand { get; }
        public ICommand AddGiveProductCmd { get; }
        public ICommand DeleteGiveProductCmd { get; }
        public ICommand LoadCmd { get; }
        #endregion

        #region 构造函数与命令
        public PromotionGiveSelectViewModel(
            IRegionManager regionManager,
            IPromotionService promotionService,
            NavManager navManager)
        {
            _regionManager = regionManager;
            _promotionService = promotionService;
            _navManager = navManager;

            CloseCommand = new DelegateCommand(OnClose);
            ConfirmCommand = new DelegateCommand(OnConfirm);
            AddGiveProductCmd = new DelegateCommand<GiftProductItem>(OnAddGiveProduct);
            DeleteGiveProductCmd = new DelegateCommand<GiftProductItem>(OnDeleteGiveProduct);
            LoadCmd = new DelegateCommand(OnLoad);
        }

        private void OnLoad() { }

        private void OnClose()
        {
            // Nothing is passed back on cancel. Edits made here sit only on the copies built in
            // InitData, so the caller's earlier picks keep their counts.
            _onCancel?.Invoke();
            _navManager.CloseMask("MaskHost");
        }
        /// <summary>
        /// Entries with a count of 0 are left out. Each kept entry is copied field by field, so the
        /// list handed over shares no objects with this popup's collections.
        /// </summary>
        private void OnConfirm()
        {
            // 创建干净的提交副本，避免购物车引用导致库存不刷新
            var cleanList = SelectedProductItems.Where(x => x.SelectedNum > 0).Select(x => new GiftProductItem
            {
                ProductId = x.ProductId,
                SpecId = x.SpecId,
                ProductName = x.ProductName,
                ShortName = x.ShortName,
                BarCode = x.BarCode,
                MnemonicCode = x.MnemonicCode,
                UnitName = x.UnitName,
                SalePrice = x.SalePrice,
                CategoryId = x.CategoryId,
                Image = x.Image,
                StockQty = x.StockQty,      // 保存的是修正后的真实库存
                ProductType = x.ProductType,
                RuleIndex = x.RuleIndex,
                SelectedNum = x.SelectedNum
            }).ToList();

            // With no confirm callback the copies are dropped, and the mask still closes.
            _onConfirm?.Invoke(cleanList); // 提交干净的对象给购物车
            _navManager.CloseMask("MaskHost");
        }

        /// <summary>
        /// Adds one unit of the given product under its rule, found by RuleIndex. A limit of 0 or
        /// less means no cap; otherwise the add is refused once the rule total reaches the limit.
        /// Example: with limit 3 and product A at 2, adding A raises the selected entry to 3,
        /// copies 3 back onto the passed item and recomputes the rule total as 3, so the next add
        /// shows the full toast.
        /// </summary>
        private void OnAddGiveProduct(GiftProductItem item)
        {
            if (item == null) return;

            var rule = RuleItems.FirstOrDefault(x => x.RuleIndex == item.RuleIndex);
            if (rule == null) return;

            if (rule.MaxSelectNum > 0 && rule.SelectedNum >= rule.MaxSelectNum)
            {
                Toast.Show(LocalizationHelper.GetString("已选满请删减后再加"), IconTypeEnum.Success);
                return;
            }

            // Selected entries are keyed by product id and rule index together, so the same
            // product under two rules stays as two entries.
            var exist = SelectedProductItems.FirstOrDefault(x => x.ProductId == item.ProductId && x.RuleIndex == item.RuleIndex);

            if (exist == null)
            {
                var newItem = new GiftProductItem
                {
                    ProductId = item.ProductId,
                    SpecId = item.SpecId,
                    ProductName = item.ProductName,
                    ShortName = item.ShortName,
                    BarCode = item.BarCode,
                    MnemonicCode = item.MnemonicCode,
                    UnitName = item.UnitName,
                    SalePrice = item.SalePrice,
                    CategoryId = item.CategoryId,
                    Image = item.Image,
                    StockQty = item.StockQty,
                    ProductType = item.ProductType,
                    RuleIndex = item.RuleIndex,
                    SelectedNum = 1
                };
                SelectedProductItems.Add(newItem);
                item.SelectedNum = 1; // 同步更新左侧原列表数量
            }
            else
            {
                exist.SelectedNum += 1;
                item.SelectedNum = exist.SelectedNum;
            }

            // The total is recomputed from the rule's own product list, not from the selected
            // list, so only counts that sit on objects in rule.ProductItems reach it.
            rule.SelectedNum = rule.ProductItems.Sum(x => x.SelectedNum);
            // Raised by hand because changing a count inside the collection does not run the
            // collection setter.
            RaisePropertyChanged(nameof(SelectedNumDesc));
        }

        private void OnDeleteGiveProduct(GiftProductItem item)
        {
            if (item == null) return;

            var rule = RuleItems.FirstOrDefault(x => x.RuleIndex == item.RuleIndex);
            if (rule == null) return;

            var exist = SelectedProductItems.FirstOrDefault(x => x.ProductId == item.ProductId && x.RuleIndex == item.RuleIndex);
            if (exist == null) return;

            // Deleting drops the whole entry whatever its count, not a single unit.
            SelectedProductItems.Remove(exist);

            // The product in the rule's list is reset to 0 so the left-hand list and the rule
            // total match the removal. If it is not found, only the selected entry goes.
            var origin = rule.ProductItems.FirstOrDefault(x => x.ProductId == exist.ProductId && x.RuleIndex == exist.RuleIndex);
            if (origin != null)
            {
                origin.SelectedNum = 0;
            }

            rule.SelectedNum = rule.ProductItems.Sum(x => x.SelectedNum);
            RaisePropertyChanged(nameof(SelectedNumDesc));
        }

        /// <summary>
        /// 扣除购物车中已添加的同款商品数量，让赠品弹窗显示"可用库存"而非"总库存"
        /// </summary>
        private void AdjustStockWithCart(ObservableCollection<GiftProductItem> products)
        {
            // Null or empty input returns before the cart is resolved.
            if (products == null || products.Count == 0) return;

            try
            {
                // The cart view model comes from the global container, so the adjustment uses
                // whatever the cart holds at this moment.
                var shoppingCart = GlobalContainer.Resolve<ShoppingCartViewModel>();
                var cartLookup = BuildCartLookup(shoppingCart);

                foreach (var prod in products)
                {
                    // Stock is held as text. Values that do not parse, and products not in the
                    // cart, keep their text unchanged.
                    if (decimal.TryParse(prod.StockQty, out decimal rawStock))
                    {
                        if (cartLookup.TryGetValue((prod.ProductId, prod.SpecId), out decimal inCartQty))
                        {
                            // Example: stock 10 with 3.5 in the cart gives 6.5, and stock 2 with 5
                            // in the cart is clamped to 0. The format keeps at most two decimals,
                            // so 6.50 shows as 6.5 and 10 as 10.
                            decimal realStock = Math.Max(0m, rawStock - inCartQty);
                            prod.StockQty = realStock.ToString("0.##");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part way leaves the products already processed adjusted and the rest
                // as fetched. The popup still opens.
                NLog.LogManager.GetCurrentClassLogger().Warn(ex, "AdjustStockWithCart 执行出错");
            }
        }

        /// <summary>
        /// 构建购物车库存查找表：(productId, specId) → 已添加数量
        /// </summary>
        private static Dictionary<(long productId, long specId), decimal> BuildCartLookup(ShoppingCartViewModel shoppingCart)
        {
            var result = new Dictionary<(long, long), decimal>();
            // A missing cart or item list gives an empty table, which leaves every stock
            // untouched.
            if (shoppingCart?.ShoppingCartItems == null) return result;

            try
            {
                foreach (var item in shoppingCart.ShoppingCartItems)
                {
                    if (item == null) continue;

                    // Cart items are read by reflection, trying each casing in turn because
                    // GetProperty matches names case-sensitively by default.
                    long productId = GetLongProp(item,
                        "ProductId", "productId");

                    long specId = GetLongProp(item,
                        "SpecId", "specId");

                    decimal qty = GetDecimalProp(item,
                        "Quantity", "quantity", "Qty", "qty");

                    // Items with no usable product id (missing, of another type, or not positive)
                    // are skipped. A missing spec id becomes 0, so it only matches products whose
                    // spec id is 0.
                    if (productId > 0)
                    {
                        var key = (productId, specId);
                        // Rows for the same product and spec are summed; for example, two lines of
                        // 2 and 3 give 5.
                        if (result.ContainsKey(key))
                            result[key] += qty;
                        else
                            result[key] = qty;
                    }
                }
            }
            catch { /* 忽略枚举异常 */ }

            // If enumeration throws, the rows read so far are still returned.
            return result;
        }

        /// <summary>
        /// 从对象的多个候选属性名中按反射获取 long 值（兼容不同命名风格）
        /// </summary>
        private static long GetLongProp(object obj, params string[] names)
        {
            // The first listed name whose property has exactly type long wins. An int or nullable
            // long property is passed over and yields 0 if no other name matches.
            var type = obj.GetType();
            foreach (var name in names)
            {
                var prop = type.GetProperty(name);
                if (prop != null && prop.PropertyType == typeof(long))
                    return (long)prop.GetValue(obj);
            }
            return 0L;
        }

        /// <summary>
        /// 从对象的多个候选属性名中按反射获取 decimal 值（兼容不同命名风格）
        /// </summary>
        private static decimal GetDecimalProp(object obj, params string[] names)
        {
            var type = obj.GetType();
            foreach (var name in names)
            {
                var prop = type.GetProperty(name);
                // Accepts decimal, int or double. A double outside the decimal range makes
                // Convert.ToDecimal throw, which ends the cart scan in BuildCartLookup's catch.
                if (prop != null && (prop.PropertyType == typeof(decimal) || prop.PropertyType == typeof(int) ||
                                     prop.PropertyType == typeof(double)))
                {
                    var val = prop.GetValue(obj);
                    return val != null ? Convert.ToDecimal(val) : 0m;
                }
            }
            return 0m;
        }
        #endregion

        #region INavigationAware 实现
        /// <summary>
        /// Returning false makes Prism create a new instance for each navigation instead of reusing
        /// this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => false;

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The collections are emptied in place so bound views keep their references.
            RuleItems.Clear();
            SelectedProductItems.Clear();

            // A missing activity falls back to an empty one, so Title and InitData can read it.
            ActivityItem = navigationContext.Parameters.GetValue<PromotionActivityItem>("ActivityItem") ?? new PromotionActivityItem();
            _onConfirm = navigationContext.Parameters.GetValue<Action<List<GiftProductItem>>>("OnConfirm");
            _onCancel = navigationContext.Parameters.GetValue<Action>("OnCancel");

            Title = ActivityItem.ActivityName;

            // Must follow the assignments above, since building the rule reads ActivityItem and
            // its earlier picks.
            InitData();
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // After navigating away, close and confirm no longer reach the caller's callbacks.
            _onConfirm = null;
            _onCancel = null;
        }
        #endregion

        #region 数据装载与降级处理
        private void InitData()
        {
            // Rules are built from Benefit whether or not the activity carries Gifts.
            BuildRulesFromBenefit();

            // 同步购物车传入的既有选中记录
            if (ActivityItem.SelectGiveProducts != null && ActivityItem.SelectGiveProducts.Count > 0)
            {
                foreach (var p in ActivityItem.SelectGiveProducts)
                {
                    // Earlier selections are added as copies, so counts raised here and then
                    // cancelled leave the caller's objects unchanged.
                    SelectedProductItems.Add(new GiftProductItem
                    {
                        ProductId = p.ProductId,
                        SpecId = p.SpecId,
                        ProductName = p.ProductName,
                        ShortName = p.ShortName,
                        BarCode = p.BarCode,
                        MnemonicCode = p.MnemonicCode,
                        UnitName = p.UnitName,
                        SalePrice = p.SalePrice,
                        CategoryId = p.CategoryId,
                        Image = p.Image,
                        StockQty = p.StockQty,
                        ProductType = p.ProductType,
                        RuleIndex = p.RuleIndex,
                        SelectedNum = p.SelectedNum
                    });
                }
            }

            // Picks are added after the rule is built, and the description is refreshed once at
            // the end.
            RaisePropertyChanged(nameof(SelectedNumDesc));
        }

        private void BuildRulesFromBenefit()
        {
            // Without benefit entries no rule is built. RuleItems stays empty, so add and delete
            // find no rule and do nothing.
            if (ActivityItem?.Benefit?.ItemsDiscount == null) return;
            var items = ActivityItem.Benefit.ItemsDiscount;

            // Spec ids arrive as strings. Empty or non-numeric ones are dropped and duplicates
            // merged; for example, "101", "101" and "x" give [101].
            var specIds = items.Where(x => !string.IsNullOrEmpty(x.SpecId) && long.TryParse(x.SpecId, out _))
                               .Select(x => long.Parse(x.SpecId)).Distinct().ToList();

            if (specIds.Count == 0) return;

            // A null reply from the service counts as no products, which still yields a rule with
            // an empty list.
            var products = _promotionService.GetGiftProducts(specIds) ?? new List<GiftProductItem>();

            foreach (var p in products)
            {
                // Every product is tagged with rule index "0" to match the single rule built
                // below, which is how the add and delete handlers find it.
                p.RuleIndex = "0";
            }

            // The limit is the count of all benefit entries, including duplicates and unparsable
            // ones. With the three entries above it is 3, though only one spec id is fetched. The
            // starting total is the sum of the earlier picks.
            var gift = new PromotionGiveRuleItem
            {
                RuleIndex = "0",
                RuleName = ActivityItem.ActivityName,
                MaxSelectNum = items.Count,
                SelectedNum = ActivityItem.SelectGiveProducts?.Sum(x => x.SelectedNum) ?? 0,
                ProductItems = new ObservableCollection<GiftProductItem>(products)
            };

            if (ActivityItem.SelectGiveProducts != null)
            {
                foreach (var sp in ActivityItem.SelectGiveProducts)
                {
                    // Earlier counts are restored onto the fetched products by product id alone,
                    // so the left-hand list shows them as already chosen.
                    var origin = gift.ProductItems.FirstOrDefault(x => x.ProductId == sp.ProductId);
                    if (origin != null) origin.SelectedNum = sp.SelectedNum;
                }
            }

            // Stock is adjusted before the rule is added, so the list shows the cart-reduced
            // figures from its first render.
            AdjustStockWithCart(gift.ProductItems);

            RuleItems.Add(gift);
        }
        #endregion
    }
}
