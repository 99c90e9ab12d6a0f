/*
 * Fills the container for the product module: one shared navigator, the product and stock pages as
 * navigation targets, and their pop-ups as dialogs. RegisterForNavigation without a name registers
 * each view under its class name and ties the given view model to it, so a navigation string must
 * equal the class name exactly. RegisterDialog takes its name explicitly, and a dialog service
 * caller must pass that same string.
 */
using Prism.Ioc;
using Product.Core.Interfaces;
using Product.Main.CommonHelper;
using Product.Main.ViewModel;
using Product.Main.ViewModel.MultipleSpec;
using Product.Main.ViewModel.Pack;
using Product.Main.Views;
using Product.Main.Views.LabelPrinting;
using Product.Main.Views.MultipleSpec;
using Product.Main.Views.Pack;
using Product.Stock.StockCheck.ViewModels;
using Product.Stock.ViewModels;
using Product.Stock.ViewModels.Batch;
using Product.Stock.ViewModels.Betch;
using Product.Stock.ViewModels.Bullet;
using Product.Stock.ViewModels.Common;
using Product.Stock.ViewModels.StockCheck;
using Product.Stock.Views;
using Product.Stock.Views.Batch;
using Product.Stock.Views.Betch;
using Product.Stock.Views.Bullet;
using Product.Stock.Views.Common;
using Product.Stock.Views.StockCheck;

namespace Product.Main
{
    public partial class ProductMainModule
    {
        /// <summary>
        /// Registers the views that callers open by name (region navigation and dialogs) with their
        /// view models, for the product screens and the stock screens they open.
        /// </summary>
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // One navigator for all product screens: it keeps the views it hid for reuse.
            containerRegistry.RegisterSingleton<INavRegionManager, NavRegionManager>();

            // The navigation key here is the type name, e.g. "ProductListView"; renaming a view
            // class changes the key every caller has to use.
            containerRegistry.RegisterForNavigation<ProductListView, ProductListViewModel>();
            containerRegistry.RegisterForNavigation<NumberKeyBoardView, NumberKeyBoardViewModel>();
            // The keys of AddProductView, FastAddProductView, BatchAddProductView,
            // LabelPrintingView and UpdateProductPriceView are the strings kept in
            // ProductViewNames, so a class name and its constant have to change together.
            containerRegistry.RegisterForNavigation<AddProductView, AddProductViewModel>();
            containerRegistry.RegisterForNavigation<FastAddProductView, FastAddProductViewModel>();
            containerRegistry.RegisterForNavigation<BatchAddProductView, BatchAddProductViewModel>();
            containerRegistry.RegisterForNavigation<CloudProductView, CloudProductViewModel>();
            containerRegistry.RegisterForNavigation<AiCreateImageView, AiCreateImageViewModel>();
            containerRegistry.RegisterForNavigation<SelectImageView, SelectImageViewModel>();
            containerRegistry.RegisterForNavigation<UploadImageView, UploadImageViewModel>();
            containerRegistry.RegisterForNavigation<SelectedTypeView, SelectedTypeViewModel>();
            containerRegistry.RegisterForNavigation<CategorySelectedView, CategorySelectedViewModel>();
            containerRegistry.RegisterForNavigation<UnitSelectView, UnitSelectViewModel>();
            containerRegistry.RegisterForNavigation<ProductGetOrderView, ProductGetOrderViewModel>();
            containerRegistry.RegisterForNavigation<NumberKeyBoardView, NumberKeyBoardViewModel>();
            containerRegistry.RegisterForNavigation<LabelPrintingView, LabelPrintingViewModel>();
            containerRegistry.RegisterForNavigation<BatchQuantityEditView, BatchQuantityEditViewModel>();
            containerRegistry.RegisterForNavigation<ProductCategoryTypeView, ProductCategoryTypeViewModel>();
            containerRegistry.RegisterForNavigation<ProductInStockView, ProductInStockViewModel>();
            containerRegistry.RegisterForNavigation<MakeAnInventoryView, MakeAnInventoryViewModel>();
            containerRegistry.RegisterForNavigation<UpdateProductPriceView, UpdateProductPriceViewModel>();
            // The three pack screens are separate targets, so each can be navigated to on its own
            // by its class name.
            containerRegistry.RegisterForNavigation<ProductPackMainView, ProductPackMainViewModel>();
            containerRegistry.RegisterForNavigation<ProductPackList, ProductPackListViewModel>();
            containerRegistry.RegisterForNavigation<AddProductPack, AddProductPackViewModel>();
            containerRegistry.RegisterForNavigation<UnboxingView, UnboxingViewModel>();
            // MultipleSpecProductListViewModel opens AddMultiSpecRelationView by this type-name
            // key, passing isedit, isViewMultiSpecData and jsondata as navigation parameters.
            containerRegistry.RegisterForNavigation<MultipleSpecProductListView, MultipleSpecProductListViewModel>();
            containerRegistry.RegisterForNavigation<AddMultiSpecRelationView, AddMultiSpecRelationViewModel>();

            // Each dialog name here repeats its view class name; a caller of the dialog service
            // must pass this exact string, or no dialog is found.
            containerRegistry.RegisterDialog<AddImageView, AddImageViewModel>("AddImageView");
            containerRegistry.RegisterDialog<ClearOrderView, ClearOrderViewModel>("ClearOrderView");
            // The registered name copies the class name letter for letter, capitals included, and
            // callers must match it the same way.
            containerRegistry.RegisterDialog<TaxRateSelectDIalog, TaxRateSelectDIalogViewModel>("TaxRateSelectDIalog");
            containerRegistry.RegisterDialog<AddPackType, AddPackTypeViewModel>("AddPackType");
            containerRegistry.RegisterDialog<SelectAddType, SelectAddTypeViewModel>("SelectAddType");
            containerRegistry.RegisterDialog<SelectDateTimeView, SelectDateTimeViewModel>("SelectDateTimeView");
            containerRegistry.RegisterDialog<SelectedGoodsView, SelectedGoodsViewModel>("SelectedGoodsView");

            // Stock screens (Product.Stock has no module of its own).
            containerRegistry.RegisterForNavigation<StockMainView, StockMainViewModel>();
            // Stock screens are resolved from the same container and navigated the same way, by
            // type name.
            containerRegistry.RegisterForNavigation<StockListView, StockListViewModel>();
            // The batch in-stock and out-stock pages come from the Betch namespaces, while
            // BatchCancelStockView comes from Batch, so both sets of using directives are needed.
            containerRegistry.RegisterForNavigation<BetchInStockView, BetchInStockViewModel>();
            containerRegistry.RegisterForNavigation<BetchOutStockView, BetchOutStockViewModel>();
            containerRegistry.RegisterForNavigation<BatchCancelStockView, BatchCancelStockViewModel>();
            containerRegistry.RegisterForNavigation<StockCheckView, StockCheckViewModel>();
            containerRegistry.RegisterForNavigation<ExpireManagementView, ExpireManagementViewModel>();
            containerRegistry.RegisterForNavigation<StockSellByDateWarningView, StockSellByDateWarningViewModel>();
            containerRegistry.RegisterForNavigation<RecordsView, RecordsViewModel>();
            containerRegistry.RegisterForNavigation<TypeSelectedView, TypeSelectedViewModel>();
            containerRegistry.RegisterForNavigation<SupplierSelectedView, SupplierSelectedViewModel>();
            containerRegistry.RegisterForNavigation<BatchNoExpireWarnView, BatchNoExpireWarnViewModel>();
            containerRegistry.RegisterForNavigation<InStockDetailView, InStockDetailViewModel>();
            containerRegistry.RegisterForNavigation<InvCheckDetailView, InvCheckDetailViewModel>();
            containerRegistry.RegisterForNavigation<InvCheckRecordView, InvCheckRecordViewModel>();
            containerRegistry.RegisterForNavigation<InvWasteDetailView, InvWasteDetailViewModel>();
            containerRegistry.RegisterForNavigation<InventorySettingView, InventorySettingViewModel>();
            containerRegistry.RegisterForNavigation<ReplenishManagementView, ReplenishManagementViewModel>();

            // DateSelectedView is both navigated to and shown as a dialog, under the same name.
            containerRegistry.RegisterDialog<DateSelectedView, DateSelectedViewModel>("DateSelectedView");
            // These pickers are shown as dialogs rather than navigated to, so only the name
            // strings given here reach them.
            containerRegistry.RegisterDialog<AddSupplierView, AddSupplierViewModel>("AddSupplierView");
            containerRegistry.RegisterDialog<ConditionAddView, ConditionAddViewModel>("ConditionAddView");
            containerRegistry.RegisterDialog<SelectProductView, SelectProductViewModel>("SelectProductView");
            containerRegistry.RegisterDialog<AveragePurchasePriceTipView, AveragePurchasePriceTipViewModel>("AveragePurchasePriceTipView");
            containerRegistry.RegisterDialog<BatchInfoView, BatchInfoViewModel>("BatchInfoView");
            containerRegistry.RegisterDialog<OperationView, OperationViewModel>("OperationView");
            containerRegistry.RegisterDialog<RegistrationView, RegistrationViewModel>("RegistrationView");
            containerRegistry.RegisterDialog<AreaView, AreaViewModel>("AreaView");
            containerRegistry.RegisterDialog<BatchSelectedView, BatchSelectedViewModel>("BatchSelectedView");
        }
    }
}
