/*
 * Drives a dialog for choosing the sub-products of one optional group, where a set number of items
 * must be picked before the product can be added. OnNavigatedTo loads the group into DataModel as
 * a one-element OptionalProducts list and keeps the caller's callback. If an existing cart item is
 * passed, it also restores that item's counts. IncreaseCmd and ReduceCmd change a sub-product's
 * Count together with its group's Count, IsSelectFull and NeedNumb, then update CanClickConfirmBtn
 * and the button text. Confirm returns the result by invoking the callback, while Close only
 * closes the "MaskHost" mask.
 */
using Cashier.Dtos.Order;
using Cashier.Main.Business;
using Cashier.Main.Business.Order;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Model.ViewBindable;
using Cashier.UIPro.Windows;
using Infrastructure.DTO.Product;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Strings;
using System;
using System.Linq;
using System.Windows.Input;
using Cashier.UIPro.Prompt;
using System.Windows;

namespace Cashier.Main.ViewModels.Goods
{
    public class OptionProductsViewModel : BindableBase, INavigationAware
    {
        private readonly IContainerProvider _containerProvider;
        private readonly IEventAggregator _eventAggregator;
        private readonly NavManager _navManager;
        private readonly ShoppingCartService _shoppingCartService;

        public OptionProductsViewModel(IContainerProvider containerProvider,
            IEventAggregator eventAggregator, NavManager navManager, ShoppingCartService shoppingCartService)
        {
            _containerProvider = containerProvider;
            _eventAggregator = eventAggregator;
            _navManager = navManager;
            _shoppingCartService = shoppingCartService;
            // DataModel is created here, and OnNavigatedTo creates it again if OnNavigatedFrom has
            // set it to null.
            DataModel = new OptionProductsModel();
            InitCommand();
        }

        private OptionProductsModel _dataModel;

        public OptionProductsModel DataModel
        {
            get { return _dataModel; }
            set
            {
                if (Equals(_dataModel, value))
                {
                    return;
                }
                _dataModel = value; OnPropertyChanged(nameof(DataModel));
            }
        }

        /// <summary>
        /// Confirm is enabled only while every group is full. ReduceMethod always clears this flag,
        /// IncreaseMethod sets it when no group is left short, and Confirm refuses while it is
        /// false.
        /// </summary>
        private bool _canClickConfirmBtn = false;
        /// <summary>
        /// 可点击确认按钮
        /// </summary>
        public bool CanClickConfirmBtn
        {
            get { return _canClickConfirmBtn; }
            set
            {
                if (_canClickConfirmBtn == value)
                {
                    return;
                }
                _canClickConfirmBtn = value; OnPropertyChanged(nameof(CanClickConfirmBtn));
            }
        }
        /// <summary>
        /// The callback comes from the "Action" navigation parameter. Confirm calls it with whether
        /// a first group exists.
        /// </summary>
        private Action<bool> _closeAction;

        private Action<bool> CloseAction
        {
            get
            {
                return _closeAction;
            }
            set
            {
                if (Equals(_closeAction, value))
                {
                    return;
                }
                _closeAction = value; OnPropertyChanged(nameof(CloseAction));
            }
        }

        private PosProductModelDto _posProductModel;

        public PosProductModelDto PosProductModel
        {
            get { return _posProductModel; }
            set
            {
                if (Equals(_posProductModel, value))
                {
                    return;
                }
                _posProductModel = value; OnPropertyChanged(nameof(PosProductModel));
            }
        }

        private DelegateCommand _closeCommand;
        public DelegateCommand CloseCommand
        {
            get { return _closeCommand; }
            set
            {
                if (Equals(_closeCommand, value))
                {
                    return;
                }
                _closeCommand = value; OnPropertyChanged(nameof(CloseCommand));
            }
        }

        private DelegateCommand _confirmCommand;
        public DelegateCommand ConfirmCommand
        {
            get { return _confirmCommand; }
            set 
            {
                if (Equals(_confirmCommand, value))
                {
                    return;
                }
                _confirmCommand = value; OnPropertyChanged(nameof(ConfirmCommand));
            }
        }
        private ICommand _reduceCmd;
        public ICommand ReduceCmd { get => _reduceCmd; set => SetProperty(ref _reduceCmd, value); }
        private ICommand _increaseCmd;
        public ICommand IncreaseCmd { get => _increaseCmd; set => SetProperty(ref _increaseCmd, value); }

        private void InitCommand()
        {
            CloseCommand = new(Close);
            ConfirmCommand = new(Confirm);
            // The two DelegateCommand<SubProduct> commands receive the tapped sub-product as their
            // parameter.
            ReduceCmd = new DelegateCommand<SubProduct>(ReduceMethod);
            IncreaseCmd = new DelegateCommand<SubProduct>(IncreaseMethod);
        }

        /// <summary>
        /// Removes one unit; nothing happens when the sub-product's count is already 0. A group
        /// that loses a unit is no longer full, and confirm is disabled. Example: TotalCount 3 with
        /// Count 3 drops to 2, NeedNumb becomes 1, and the button asks for one more item.
        /// </summary>
        private void ReduceMethod(SubProduct sub)
        {
            if (sub.Count == 0) return;
            var op = DataModel.OptionalProducts.FirstOrDefault(t => t.GroupNo == sub.GroupNo);
            if (op == null) return;
            sub.Count--;
            op.Count--;
            op.IsSelectFull = false;
            op.NeedNumb = op.TotalCount - op.Count;
            CanClickConfirmBtn = false;
            SetOkBtnText(op.NeedNumb);
        }

        /// <summary>
        /// Adds one unit after checks in this order: stock (only while the group is not full), then
        /// whether the group is selectable (IsSelect), then whether the group is full or the item
        /// is non-repeatable and already picked.
        /// </summary>
        private void IncreaseMethod(SubProduct sub)
        {
            var op = DataModel.OptionalProducts.FirstOrDefault(t => t.GroupNo == sub.GroupNo);
            if (op == null)
            {
                return;
            }
            // overSellFlag is text, and only a value that parses to 1 allows selling beyond
            // StockQty.
            bool allowOverSell = int.TryParse(sub.overSellFlag, out var result) && result == 1;
            // Stock is checked here only while the group is not full. For example, with StockQty 2 and
            // Count 2, a further add is refused unless over-selling is allowed.
            if (!op.IsSelectFull && (sub.StockQty <= sub.Count && !allowOverSell))
            {
                ShowOutOfStockToast(sub);
                return;
            }
            // A group whose IsSelect is false refuses every addition with a warning.
            if (!op.IsSelect)
            {
                Toast.Show(Strings.OptionalPackToast1, IconTypeEnum.Warning);
                return;
            }
            if (op.IsSelectFull || (!sub.IsRepeatable && sub.Count > 0))
            {
                // In a group of one, tapping a different item swaps the choice: that item becomes
                // 1 and all others 0. The group count stays 1, so it stays full; an item without
                // stock is refused unless over-selling is allowed.
                if (op.TotalCount == 1 && sub.Count == 0)
                {
                    if (sub.StockQty <= sub.Count && !allowOverSell)
                    {
                        ShowOutOfStockToast(sub);
                        return;
                    }
                    foreach (var subproduct in op.SubProducts)
                    {
                        subproduct.Count = subproduct == sub ? 1 : 0;
                    }
                }
                else
                {
                    // Both warnings can show together when the group is full and the item is
                    // non-repeatable and already picked.
                    if (op.IsSelectFull)
                    {
                        Toast.Show(Strings.已选满请删减后再加, IconTypeEnum.Warning);
                    }
                    if (!sub.IsRepeatable && sub.Count > 0)
                    {
                        Toast.Show(Strings.OptionalPackToast3, IconTypeEnum.Warning);
                    }
                }
                return;
            }
            // Example: with TotalCount 2, the first add gives Count 1 and NeedNumb 1. The second
            // gives Count 2, marks the group full, sets NeedNumb to 0, and the button text
            // switches to Strings.加购.
            sub.Count++;
            op.Count++;
            if (op.Count >= op.TotalCount)
            {
                op.IsSelectFull = true;
            }
            op.NeedNumb = op.TotalCount - op.Count;
            // This path can only enable confirm; disabling is left to ReduceMethod.
            if (!(DataModel.OptionalProducts?.Any(p => !p.IsSelectFull) ?? false))
            {
                CanClickConfirmBtn = true;
            }
            SetOkBtnText(op.NeedNumb);
        }

        /// <summary>
        /// 显示缺货消息框
        /// </summary>
        private void ShowOutOfStockToast(SubProduct sub)
        {
            // The spec name is included in the out-of-stock message only when the sub-product has
            // one.
            if (!string.IsNullOrEmpty(sub.SpecName))
            {
                Toast.Show(string.Format(Strings.Stock_NoStockNameFormat, sub.Name, sub.SpecName), IconTypeEnum.Warning);
            }
            else
            {
                Toast.Show(string.Format(Strings.Stock_NoStockFormat, sub.Name), IconTypeEnum.Warning);
            }
            return;
        }

        private void Close()
        {
            // Closes without invoking CloseAction, so the caller's callback does not run when the
            // dialog is closed this way.
            _navManager.CloseMask("MaskHost");
        }

        private void Confirm()
        {
            // The command has no CanExecute, so the button can be tapped while the selection is
            // short, and this check refuses it.
            if (!CanClickConfirmBtn)
            {
                Toast.Show("【" + DataModel.Title + "】" + Strings.notFullySelected, IconTypeEnum.Warning);
                return;
            }
            // Only the first group is checked for at least one picked sub-product, which matches
            // OnNavigatedTo loading a single group.
            var subProducts = DataModel.OptionalProducts?[0]?.SubProducts?.Where(p => p.Count > 0);
            if (subProducts == null || !subProducts.Any())
            {
                Toast.Show("请选择可选商品", IconTypeEnum.Warning);
                return;
            }
            // The callback receives true when a first group exists. It is not called at all on the
            // refusal paths above.
            CloseAction?.Invoke(DataModel.OptionalProducts?[0] != null);
        }

        /// <summary>
        /// While items are still needed, the button text is Strings.还差, then the count, then
        /// Strings.件商品1. At zero or below, it is Strings.加购.
        /// </summary>
        private void SetOkBtnText(int OptionToTalCount)
        {
            if (OptionToTalCount > 0)
            {
                DataModel.OKBtnText = Strings.还差 + OptionToTalCount.ToString() + Strings.件商品1;
            }
            else
            {
                DataModel.OKBtnText = Strings.加购;
            }
        }

        /// <summary>
        /// Returning false makes Prism create a new instance for each navigation instead of reusing
        /// this one.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        /// <summary>
        /// 导航离开时触发
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Because DataModel is dropped here, OnNavigatedTo recreates it with ??=.
            DataModel = null;
        }

        /// <summary>
        /// 导航到此页面时触发
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Without a non-null "optionalProducts" parameter, the view keeps whatever state it
            // had and nothing else is set, including CloseAction.
            if (!navigationContext.Parameters.ContainsKey("optionalProducts"))
            {
                return;
            }
            var optionalProducts = navigationContext.Parameters.GetValue<OptionalProducts>("optionalProducts");
            if (optionalProducts == null)
            {
                return;
            }
            // Confirm starts disabled and is turned on below only when a restored selection
            // already fills the group.
            CanClickConfirmBtn = false;
            DataModel ??= new OptionProductsModel();
            DataModel.Title = optionalProducts.OptionalName;
            DataModel.TotalPrice = optionalProducts.SalePrice;
            DataModel.OptionalProducts = new()
            {
                optionalProducts
            };//更新可选项
            // OptionToTalCount falls back to 0 if the group entry is null.
            DataModel.OptionToTalCount = DataModel.OptionalProducts[0]?.TotalCount ?? 0;
            SetOkBtnText(DataModel.OptionToTalCount);
            PosProductModel = navigationContext.Parameters.GetValue<PosProductModelDto>("Product");
            var cartItem = navigationContext.Parameters.GetValue<ShoppingCartItem>("CartItem");
            CloseAction = navigationContext.Parameters.GetValue<Action<bool>>("Action");
            // Editing an existing cart line restores its choices. Each combo child is matched to a
            // sub-product by ProductId, and its ChildProductSelectCount, cast to int, becomes that
            // sub-product's Count.
            if (cartItem != null
                && cartItem.ShoppingCartComboChildProduct.IsNotNullAndEmpty()
                && DataModel.OptionalProducts.IsNotNullAndEmpty())
            {
                foreach (var childSkuItem in cartItem.ShoppingCartComboChildProduct)
                {
                    var existProduct = DataModel.OptionalProducts[0]?.SubProducts.Where(x => x.ProductId == childSkuItem.ProductId).FirstOrDefault();
                    if (existProduct != null)
                    {
                        existProduct.Count = (int)childSkuItem.ChildProductSelectCount;
                    }
                }
                // Group totals are then derived from the restored counts. Example: TotalCount 3
                // with restored counts 2 and 1 gives Count 3, IsSelectFull true and NeedNumb 0, so
                // confirm is enabled and the button shows Strings.加购.
                DataModel.OptionalProducts[0].Count = DataModel.OptionalProducts[0].SubProducts.Sum(x => (int)x.Count);
                DataModel.OptionalProducts[0].IsSelectFull = DataModel.OptionalProducts[0].Count == DataModel.OptionalProducts[0].TotalCount;
                DataModel.OptionalProducts[0].NeedNumb = DataModel.OptionalProducts[0].TotalCount - DataModel.OptionalProducts[0].Count;
                CanClickConfirmBtn = DataModel.OptionalProducts[0].IsSelectFull;
                SetOkBtnText(DataModel.OptionalProducts[0].NeedNumb);
            }
        }
    }
}
