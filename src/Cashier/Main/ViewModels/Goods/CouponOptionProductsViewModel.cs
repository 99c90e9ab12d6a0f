/*
 * Drives a screen where the cashier picks the items for a group-buy coupon, with one page per
 * coupon use. OnNavigatedTo takes the product list, coupon data, use count and a callback from the
 * navigation parameters. GetNewPage builds each page from ProductData: fixed items are merged into
 * one group, and option groups are cloned once per unit of TgProdNum. LoadPage keeps Pages and
 * OptionalProducts_List the same length as UseCount, and SelectPageIndex binds one page's groups
 * to OptionalProducts. The increase and reduce commands change counts, then refresh the page's
 * IsDone flag and the OK button text; IsCopyData copies one finished page's choices to every other
 * page. SubmitMethod passes all page lists to the callback only once every page is done.
 */
using Cashier.Common.Base;
using Cashier.Common.Util;
using Cashier.Main.Business;
using Cashier.Main.Mask;
using Cashier.Main.Models;
using Cashier.Service.Pay.Coupon;
using Cashier.UIPro.Prompt;
using Cashier.UIPro.Windows;
using Infrastructure.Enums;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using static Cashier.Main.Business.ShoppingCartService;
using IconTypeEnum = Cashier.UIPro.Prompt.IconTypeEnum;

namespace Cashier.Main.ViewModels.Goods
{
    /// <summary>
    /// 团购券选商品质显示
    /// </summary>
    public class CouponOptionProductsViewModel : BindableBase, Prism.Regions.INavigationAware
    {
        private readonly Prism.Regions.IRegionManager _regionManager;
        private readonly CouponService _couponService;
        private readonly IEventAggregator _ea;
        /// <summary>
        /// Used to resolve ShoppingCartService on demand, both in SetOKButtonContent and in
        /// GetNewPage.
        /// </summary>
        private readonly IContainerProvider _containerProvider;
        private readonly NavManager _navManager;
        /// <summary>
        /// 日志
        /// </summary>
        protected Prism.Regions.IRegionNavigationJournal _journal;

        #region 货物
        /// <summary>
        /// 关闭界面回调方法
        /// </summary>
        private Action<List<ObservableCollection<OptionalProducts>>> CloseAction
        {
            get => _CloseAction;
            set
            {
                if (Equals(_CloseAction, value)) return;
                _CloseAction = value;
                RaisePropertyChanged(nameof(CloseAction));
            }
        }
        /// <summary>
        /// Callback taken from the "action" navigation parameter; SubmitMethod calls it with
        /// OptionalProducts_List once every page is done.
        /// </summary>
        private Action<List<ObservableCollection<OptionalProducts>>> _CloseAction;

        /// <summary>
        /// 减少数量指令
        /// </summary>
        public Prism.Commands.DelegateCommand ReduceCountCommand
        {
            get { return _ReduceCountCommand; }
            set
            {
                if (Equals(_ReduceCountCommand, value)) return;
                _ReduceCountCommand = value;
                RaisePropertyChanged(nameof(ReduceCountCommand));
            }
        }
        private Prism.Commands.DelegateCommand _ReduceCountCommand;
        /// <summary>
        /// 增加数量指令
        /// </summary>
        public Prism.Commands.DelegateCommand AddCountCommand
        {
            get { return _AddCountCommand; }
            set
            {
                if (Equals(_AddCountCommand, value)) return;
                _AddCountCommand = value;
                RaisePropertyChanged(nameof(AddCountCommand));
            }
        }
        private Prism.Commands.DelegateCommand _AddCountCommand;
        /// <summary>
        /// 关闭指令
        /// </summary>
        public Prism.Commands.DelegateCommand CloseCommand
        {
            get { return _CloseCommand; }
            set
            {
                if (Equals(_CloseCommand, value)) return;
                _CloseCommand = value;
                RaisePropertyChanged(nameof(CloseCommand));
            }
        }
        private Prism.Commands.DelegateCommand _CloseCommand;
        /// <summary>
        /// 返回指令
        /// </summary>
        public Prism.Commands.DelegateCommand ReturnCommand
        {
            get { return _ReturnCommand; }
            set
            {
                if (Equals(_ReturnCommand, value)) return;
                _ReturnCommand = value;
                RaisePropertyChanged(nameof(ReturnCommand));
            }
        }
        private Prism.Commands.DelegateCommand _ReturnCommand;
        /// <summary>
        /// 减少数量指令
        /// </summary>
        public ICommand ReduceCmd
        {
            get => _ReduceCmd;
            set
            {
                if (Equals(_ReduceCmd, value)) return;
                _ReduceCmd = value;
                RaisePropertyChanged(nameof(ReduceCmd));
            }
        }
        /// <summary>
        /// 增加数量指令
        /// </summary>
        public ICommand IncreaseCmd
        {
            get => _IncreaseCmd;
            set
            {
                if (Equals(_IncreaseCmd, value)) return;
                _IncreaseCmd = value;
                RaisePropertyChanged(nameof(IncreaseCmd));
            }
        }
        /// <summary>
        /// 展示数量选择器
        /// </summary>
        public ICommand ShowCountSelectorCommand
        {
            get => _ShowCountSelectorCommand;
            set
            {
                if (Equals(_ShowCountSelectorCommand, value)) return;
                _ShowCountSelectorCommand = value;
                RaisePropertyChanged(nameof(ShowCountSelectorCommand));
            }
        }
        private ICommand _ReduceCmd;
        private ICommand _IncreaseCmd;
        private ICommand _ShowCountSelectorCommand;

        /// <summary>
        /// 提交指令
        /// </summary>
        public DelegateCommandAsync SubmitCommand
        {
            get { return _SubmitCommand; }
            set
            {
                if (Equals(_SubmitCommand, value)) return;
                _SubmitCommand = value;
                RaisePropertyChanged(nameof(SubmitCommand));
            }
        }
        private DelegateCommandAsync _SubmitCommand;
        /// <summary>
        /// 组合商品
        /// </summary>
        public ObservableCollection<OptionalProducts> OptionalProducts
        {
            get
            {
                return _OptionalProducts;
            }
            set
            {
                if (Equals(_OptionalProducts, value)) return;
                _OptionalProducts = value;
                RaisePropertyChanged(nameof(OptionalProducts));
            }
        }
        /// <summary>
        /// The groups shown for the current page. The SelectPageIndex setter points it at an entry
        /// of OptionalProducts_List, and the increase and reduce handlers find groups in it by Id.
        /// </summary>
        private ObservableCollection<OptionalProducts> _OptionalProducts;
        /// <summary>
        /// 页
        /// </summary>
        public ObservableCollection<CouponPageItem> Pages
        {
            get
            {
                return _Pages;
            }
            set
            {
                if (Equals(_Pages, value)) return;
                _Pages = value;
                RaisePropertyChanged(nameof(Pages));
            }
        }
        private ObservableCollection<CouponPageItem> _Pages;
        /// <summary>
        /// 目前张数的可选商品信息list
        /// </summary>
        public List<ObservableCollection<OptionalProducts>> OptionalProducts_List
        {
            get
            {
                return _OptionalProducts_List;
            }
            set
            {
                if (Equals(_OptionalProducts_List, value)) return;
                _OptionalProducts_List = value;
                RaisePropertyChanged(nameof(OptionalProducts_List));
            }
        }
        /// <summary>
        /// One collection of groups per coupon use, kept index-aligned with Pages, so entry i
        /// always belongs to Pages[i]. LoadPage adds and removes entries together with pages.
        /// </summary>
        private List<ObservableCollection<OptionalProducts>> _OptionalProducts_List;
        /// <summary>
        /// 优惠券数据
        /// </summary>
        public Cashier.ApplicationLayer.Models.Coupon.Response.GroupBuyQueryCouponResp CouponData
        {
            get
            {
                return _CouponData;
            }
            set
            {
                if (Equals(_CouponData, value)) return;
                _CouponData = value;
                // CanClickAdd is computed from CouponData.CouponNum, so it is re-raised whenever
                // the coupon changes.
                RaisePropertyChanged(nameof(CanClickAdd));
                RaisePropertyChanged(nameof(CouponData));
            }
        }
        private Cashier.ApplicationLayer.Models.Coupon.Response.GroupBuyQueryCouponResp _CouponData;
        /// <summary>
        /// 组合商品集合
        /// </summary>
        public List<global::Infrastructure.DTO.Product.PosProductModelDto> ProductData
        {
            set
            {
                if (Equals(_ProductData, value)) return;
                _ProductData = value;
                RaisePropertyChanged(nameof(ProductData));
            }
            get
            {
                return _ProductData;
            }
        }
        /// <summary>
        /// Source rows for GetNewPage; SetOKButtonContent also looks up the default children of
        /// ProductType 2 items here by specId.
        /// </summary>
        private List<global::Infrastructure.DTO.Product.PosProductModelDto> _ProductData;
        /// <summary>
        /// 团购券图片
        /// </summary>
        public System.Windows.Media.ImageSource CouponSource_Logo
        {
            get
            {
                return _CouponSource_Logo;
            }
            set
            {
                if (Equals(_CouponSource_Logo, value)) return;
                _CouponSource_Logo = value;
                RaisePropertyChanged(nameof(CouponSource_Logo));
            }
        }
        private System.Windows.Media.ImageSource _CouponSource_Logo;
        /// <summary>
        /// OK按钮内容
        /// </summary>
        public string OKButtonContent
        {
            get { return _OKButtonContent; }
            set
            {
                if (string.Equals(_OKButtonContent, value, StringComparison.Ordinal)) return;
                _OKButtonContent = value;
                RaisePropertyChanged(nameof(OKButtonContent));
            }
        }
        private string _OKButtonContent;
        /// <summary>
        /// 使用张数
        /// </summary>
        public int UseCount
        {
            get { return _UseCount; }
            set
            {
                if (_UseCount == value) return;
                _UseCount = value;
                // Both button states are computed from UseCount, so they are re-raised here.
                RaisePropertyChanged(nameof(CanClickReduce));
                RaisePropertyChanged(nameof(CanClickAdd));
                RaisePropertyChanged(nameof(UseCount));
                // Each real change rebuilds the page list. For example, going from 2 to 3 appends
                // one page through LoadPage.
                LoadPage();
            }
        }
        private int _UseCount;
        /// <summary>
        /// 选好一张是直接选择下一张还是按照第一张的选择选择下一张的提示窗口
        /// </summary>
        public bool ShowPop
        {
            get { return _ShowPop; }
            set
            {
                if (_ShowPop == value) return;
                _ShowPop = value;
                RaisePropertyChanged(nameof(ShowPop));
            }
        }
        private bool _ShowPop;
        /// <summary>
        /// 是否一套选完，改变选择按钮
        /// </summary>
        public bool IsCopyData
        {
            get { return _IsCopyData; }
            set
            {
                if (_IsCopyData == value) return;
                var val = value;
                // Copy mode is on, but the user is on a page other than the copy source. Because
                // equal values return early, the requested value here is false. The user may only
                // switch the source to the current page, and only once that page is complete.
                if (!IsCopyDataAndIsNowPage && _IsCopyData)
                {
                    if (!Pages[SelectPageIndex].IsDone)
                    {
                        Cashier.UIPro.Prompt.Toast.Show("请先选完当前套餐", IconTypeEnum.Error);
                        return;
                    }
                    else if (CyMessageBox.Show($"改成都按第{SelectPageIndex + 1}张选吗？", "", "确认切换") == true)
                    {
                        // Confirmed, so copy mode stays on but is re-applied from the current
                        // page. If the user declines, val stays false and copy mode is turned off
                        // below.
                        val = true;
                    }
                }
                // Turning copy mode on always needs the current page to be fully chosen, since its
                // counts become the template for all pages.
                if (val)
                {
                    if (!Pages[SelectPageIndex].IsDone)
                    {
                        Cashier.UIPro.Prompt.Toast.Show("请先选完当前套餐", IconTypeEnum.Error);
                        return;
                    }
                }

                if (val)
                {
                    // CopyStr being non-empty is what LoadPage uses to fill newly added pages from
                    // a finished page.
                    CopyStr = $"(目前都按第{SelectPageIndex + 1}张选)";
                    CopyPageIndex = SelectPageIndex;
                    _IsCopyData = val;
                    RaisePropertyChanged(nameof(IsCopyData));
                    // Copies from the source page by matching GroupName and product Name. Every
                    // page comes from GetNewPage over the same ProductData, so the names line up;
                    // First would throw if one were missing.
                    var cp = OptionalProducts_List[SelectPageIndex];
                    if (cp.Count != 0)
                    {
                        foreach (var item in OptionalProducts_List)
                        {
                            if (item == cp)
                                continue;
                            foreach (var group in item)
                            {
                                foreach (var product in group.SubProducts)
                                {
                                    // Both the count and the reduce-button state are copied for
                                    // each sub-product of every non-source page.
                                    product.Count = cp.First(q => q.GroupName == group.GroupName).SubProducts.First(q => q.Name == product.Name).Count;
                                    product.CanClickReduce = cp.First(q => q.GroupName == group.GroupName).SubProducts.First(q => q.Name == product.Name).CanClickReduce;
                                }
                                // Marks each copied group as full with nothing left to pick,
                                // matching the complete source page.
                                group.NeedNumb = 0;
                                group.Count = cp.First(q => q.GroupName == group.GroupName).Count;
                                group.IsSelectFull = true;
                            }
                        }
                    }

                    // After copying, every page counts as complete, so the OK button can show that
                    // all pages are chosen.
                    foreach (var item in Pages)
                    {
                        item.IsDone = true;
                    }
                    SetOKButtonContent();
                    // Recomputes whether the visible page is the copy source now that
                    // CopyPageIndex points at it.
                    ChangeIsCopyDataAndIsNowPage();
                }
                else
                {
                    // Leaving copy mode keeps every page's current counts and only clears the
                    // flag, the source marker and the hint text.
                    _IsCopyData = val;
                    RaisePropertyChanged(nameof(IsCopyData));
                    ChangeIsCopyDataAndIsNowPage();
                    CopyStr = "";
                }
            }
        }
        private bool _IsCopyData;
        /// <summary>
        /// 是否复制数据而且时复制页
        /// </summary>
        public bool IsCopyDataAndIsNowPage
        {
            get { return _IsCopyDataAndIsNowPage; }
            set
            {
                if (_IsCopyDataAndIsNowPage == value) return;
                _IsCopyDataAndIsNowPage = value;
                RaisePropertyChanged(nameof(IsCopyDataAndIsNowPage));
            }
        }
        private bool _IsCopyDataAndIsNowPage;
        /// <summary>
        /// 复制数据的是第几页
        /// </summary>
        public int CopyPageIndex
        {
            get { return _CopyPageIndex; }
            set
            {
                if (_CopyPageIndex == value) return;
                _CopyPageIndex = value;
                RaisePropertyChanged(nameof(CopyPageIndex));
            }
        }
        private int _CopyPageIndex;
        /// <summary>
        /// 选择全部都选其中一张的时提示内容
        /// </summary>
        public string CopyStr
        {
            get { return _CopyStr; }
            set
            {
                if (string.Equals(_CopyStr, value, StringComparison.Ordinal)) return;
                _CopyStr = value;
                RaisePropertyChanged(nameof(CopyStr));
            }
        }
        private string _CopyStr;
        /// <summary>
        /// 是否能点击下一步
        /// </summary>
        public bool CanClickNextPage
        {
            get { return _CanClickNextPage; }
            set
            {
                if (_CanClickNextPage == value) return;
                _CanClickNextPage = value;
                RaisePropertyChanged(nameof(CanClickNextPage));
            }
        }
        private bool _CanClickNextPage;
        /// <summary>
        /// 改变选择的张数下标
        /// </summary>
        public int SelectPageIndex
        {
            get { return _SelectPageIndex; }
            set
            {
                if (_SelectPageIndex == value) return;
                _SelectPageIndex = value;
                RaisePropertyChanged(nameof(SelectPageIndex));
                // A negative index leaves the bound group list unchanged.
                if (value >= 0)
                {
                    // Binds the chosen page's own collection, so edits made by the increase and
                    // reduce handlers go straight into that OptionalProducts_List entry.
                    OptionalProducts = OptionalProducts_List[value];
                }
                // The button text and the copy-source flag depend on which page is shown, so both
                // are refreshed on every page switch.
                SetOKButtonContent();
                ChangeIsCopyDataAndIsNowPage();
            }
        }
        private int _SelectPageIndex;
        /// <summary>
        /// 是否能点击减少
        /// </summary>
        public bool CanClickReduce
        {
            get
            {
                // At least one coupon use must remain; UseCount 1 or less disables reducing.
                if (UseCount <= 1)
                    return false;
                return true;
            }
        }
        /// <summary>
        /// 是否能点击添加
        /// </summary>
        public bool CanClickAdd
        {
            get
            {
                if (CouponData == null)
                    return false;
                // Adding is allowed only while uses stay below the coupon's CouponNum. For
                // example, CouponNum 3 with UseCount 3 gives false.
                if (UseCount < CouponData.CouponNum)
                    return true;
                return false;
            }
        }
        #endregion

        public CouponOptionProductsViewModel(Prism.Regions.IRegionManager regionManager, CouponService couponService, IEventAggregator ea, IContainerProvider provider, NavManager navManager)
        {
            _regionManager = regionManager;
            _couponService = couponService;
            _ea = ea;
            _containerProvider = provider;
            _navManager = navManager;

            // Empty collections keep bindings valid until OnNavigatedTo fills in the real data.
            OptionalProducts = new ObservableCollection<OptionalProducts>();
            Pages = new ObservableCollection<CouponPageItem>();
            InitCommand();
        }

        private void InitCommand()
        {
            CloseCommand = new Prism.Commands.DelegateCommand(CloseMethod);
            ReturnCommand = new Prism.Commands.DelegateCommand(ReturnMethod);
            ReduceCountCommand = new Prism.Commands.DelegateCommand(ReduceCountMethod);
            AddCountCommand = new Prism.Commands.DelegateCommand(AddCountMethod);
            // The typed commands receive the clicked SubProduct as their parameter; its Id names
            // the group it belongs to.
            ReduceCmd = new Prism.Commands.DelegateCommand<SubProduct>(ReduceMethod);
            IncreaseCmd = new Prism.Commands.DelegateCommand<SubProduct>(IncreaseMethod);
            SubmitCommand = new DelegateCommandAsync(SubmitMethod);
            ShowCountSelectorCommand = new Prism.Commands.DelegateCommand<SubProduct>(ShowCountSelectorMethod);
        }

        private void ShowCountSelectorMethod(SubProduct product)
        {
            // Sub-products carry their group's Id (set in GetNewPage), which is how the group is
            // found.
            var og = OptionalProducts.First(q => q.Id == product.Id);
            // A fixed group is full and needs nothing, so its counts cannot be edited; any other
            // group passes this check with no further action here.
            if (og.IsSelectFull && og.NeedNumb == 0)
            {
                Cashier.UIPro.Prompt.Toast.Show("固定商品不可修改", IconTypeEnum.Error);
                return;
            }
        }

        private void IncreaseMethod(SubProduct product)
        {
            // Finds the clicked sub-product's group on the current page; First throws if no group
            // has that Id.
            var item = OptionalProducts.First(q => q.Id == product.Id);
            if (item.IsSelectFull)
            {
                // On a full group with TotalCount 1, a click moves the single pick: every sibling
                // is zeroed and the clicked product gets count 1. The toast is still shown, and
                // the return skips the state refresh at the end of the method.
                if (item.TotalCount == 1)
                {
                    if (item.SubProducts != null)
                    {
                        foreach (var g in item.SubProducts)
                        {
                            g.Count = decimal.Zero;
                        }
                    }
                    item.Count = 1;
                    product.Count = decimal.One;
                    product.CanClickReduce = true;
                }
                // Whenever the group was already full, this toast is shown and the method returns
                // early.
                Cashier.UIPro.Prompt.Toast.Show("已选满，请删减后再加", IconTypeEnum.Error);
                return;
            }
            else
            {
                // Nothing is added once the group holds TotalCount picks.
                if (item.Count < item.TotalCount)
                {
                    // Repeatable groups let one product be picked several times; each click adds
                    // one to both the product and the group.
                    if (item.IsRepeatable)
                    {
                        item.Count++;

                        product.Count++;
                        product.CanClickReduce = true;
                    }
                    else
                    {
                        // In a non-repeatable group, a product already at count 1 cannot be added
                        // again.
                        if (product.Count == decimal.One)
                        {
                            Cashier.UIPro.Prompt.Toast.Show("不可重复选", IconTypeEnum.Error);
                        }
                        else
                        {
                            item.Count++;
                            product.Count++;
                            product.CanClickReduce = true;
                        }
                    }
                }
            }
            // Recomputes fullness and the remaining need. For example, TotalCount 2 with Count 2
            // gives full and NeedNumb 0, and Count 1 gives NeedNumb 1.
            item.IsSelectFull = item.Count == item.TotalCount;
            item.NeedNumb = item.TotalCount - item.Count;
            UpdateNowPageState();
            SetOKButtonContent();
        }

        private void ReduceMethod(SubProduct product)
        {
            // A product already at zero cannot be reduced, and nothing else changes.
            if (product.Count == decimal.Zero)
                return;
            if (product.Count >= decimal.One)
            {
                product.Count--;
            }
            // Any manual reduction ends copy mode. The backing field is written directly, which
            // skips the setter's page checks and confirmation dialog.
            _IsCopyData = false;
            ChangeIsCopyDataAndIsNowPage();

            CopyStr = "";
            // The group count drops by one for every reduction that gets past the zero check
            // above.
            var item = OptionalProducts.First(q => q.Id == product.Id);
            item.Count--;
            // After a reduction the group is normally below TotalCount, so the else branch marks
            // it not full and recomputes the need. For example, TotalCount 2 and Count 1 gives
            // NeedNumb 1.
            if (item.Count == item.TotalCount)
            {
                item.IsSelectFull = true;
            }
            else
            {
                item.IsSelectFull = false;
                item.NeedNumb = item.TotalCount - item.Count;
            }
            // The product's reduce button stays enabled only while its count is above zero.
            product.CanClickReduce = !(product.Count == decimal.Zero);
            UpdateNowPageState();
            SetOKButtonContent();
        }

        private void UpdateNowPageState()
        {
            // The current page is done exactly when every one of its groups is full; an empty
            // group list counts as done.
            if (OptionalProducts.Any(q => !q.IsSelectFull))
            {
                Pages[SelectPageIndex].IsDone = false;
            }
            else
            {
                Pages[SelectPageIndex].IsDone = true;
            }
        }

        private void AddCountMethod()
        {
            // Ignored once UseCount has reached the coupon's CouponNum.
            if (!CanClickAdd)
                return;
            // Incrementing UseCount makes LoadPage append a page, which is pre-filled when copy
            // mode is active.
            UseCount++;
            SetOKButtonContent();
        }

        private void ReduceCountMethod()
        {
            if (!CanClickReduce)
                return;
            // The last page is about to be removed; if it was the copy source, copy mode is turned
            // off so CopyPageIndex does not point past the end.
            if (this.Pages.Count - 1 == CopyPageIndex)
            {
                _IsCopyData = false;
                CopyStr = "";
                ChangeIsCopyDataAndIsNowPage();
            }

            // Moves the selection off the last page before it is removed, so SelectPageIndex stays
            // a valid index.
            if (SelectPageIndex >= this.Pages.Count - 1)
                SelectPageIndex = this.Pages.Count - 2;
            // Decrementing UseCount makes LoadPage remove the last page and its group list.
            UseCount--;
            SetOKButtonContent();
        }

        private void ReturnMethod()
        {
            // Goes back only when a navigation journal was captured in OnNavigatedTo and it has
            // history.
            if (_journal != null && _journal.CanGoBack)
            {
                _journal.GoBack();
            }
        }

        private void CloseMethod()
        {
            // Closes the mask host that holds this screen without invoking CloseAction.
            _navManager.CloseMask("MaskHost");
        }

        private void SetOKButtonContent()
        {
            if (this.Pages.Count == 1)
            {   // 当只有一张团购券的时候
                // Sums what is still missing across all groups; for example, groups needing 1 and
                // 2 give "还差3件商品".
                var NeedNumb_NumSum = OptionalProducts.Sum(q => q.NeedNumb);
                if (NeedNumb_NumSum != 0)
                {
                    this.OKButtonContent = $"还差{NeedNumb_NumSum}件商品";
                    CanClickNextPage = false;
                }
                else
                {
                    List<ProductAtomicInfo> products = new List<ProductAtomicInfo>();

                    #region 检查核销商品是否以加购，有就核销，否则加购
                    // Builds the product structure that the shopping cart is asked about, so the
                    // button can say whether the items are already in the cart.
                    foreach (var item in OptionalProducts)
                    {
                        if (item.SubProducts == null) continue;
                        if (item.IsSelect)
                        {
                            // An option group becomes one entry keyed by GroupNo with the group
                            // count; only children with a count above zero are included, each with
                            // its Number as quantity.
                            var childProducts = item.SubProducts.Where(child => child.Count > 0).Select(child => new ProductAtomicInfo
                            {
                                SpecId = child.SlaveSpecId,
                                Quantity = child.Number,
                            }).ToList();
                            products.Add(new ProductAtomicInfo { SpecId = item.GroupNo, Quantity = item.Count, ChildProducts = childProducts });
                        }
                        else
                        {
                            // A fixed group becomes one entry per sub-product, each with its own
                            // spec id and Number.
                            for (int i = 0; i < item.SubProducts.Count; i++)
                            {
                                var childProducts = new List<ProductAtomicInfo>();
                                var child = item.SubProducts[i];
                                // For ProductType 2 items, the default children found in
                                // ProductData are attached; when none are found the child list
                                // stays empty.
                                if (child.ProductType == 2)
                                {
                                    var childList = ProductData.FirstOrDefault(a => a.specId == child.SlaveSpecId);
                                    if (childList?.DefaultChildProduct?.Children != null)
                                        childProducts = childList.DefaultChildProduct.Children.Select(h => new ProductAtomicInfo
                                        {
                                            SpecId = h.Product.specId,
                                            Quantity = h.Contact.SlaveNum,
                                        }).ToList();
                                }
                                products.Add(new ProductAtomicInfo { SpecId = child.SlaveSpecId, Quantity = child.Number, ChildProducts = childProducts });
                            }
                        }
                    }
                    // HasTgCouponProduct decides between redeeming only and adding to the cart
                    // before redeeming.
                    var shoppingCartService = _containerProvider.Resolve<ShoppingCartService>();
                    if(shoppingCartService.HasTgCouponProduct(products))
                    {
                        OKButtonContent = "核销";
                    }
                    else
                    {
                        OKButtonContent = "加购并核销";
                    }
                    #endregion
                    CanClickNextPage = true;
                }
            }
            else
            {
                // With several pages, the text depends on how many pages are done and whether the
                // current one is.
                var NeedNumb_NumSum = this.Pages.Count(q => q.IsDone);
                if (NeedNumb_NumSum == this.Pages.Count)
                {   // 当全部有选完的时候
                    this.OKButtonContent = $"{this.Pages.Count}张都选好了";
                    CanClickNextPage = true;
                }
                else
                {   // 当还有张数没有选完的时候
                    // The user may move on from a finished current page even while other pages are
                    // incomplete.
                    if (this.Pages[SelectPageIndex].IsDone)
                    {
                        this.OKButtonContent = $"第{SelectPageIndex + 1}张，选好了";
                        CanClickNextPage = true;
                    }
                    else
                    {
                        // Counts only the current page's missing items. For example, page 2
                        // needing 2 shows "第2张，还差2件商品".
                        var NeedNumb = OptionalProducts_List[SelectPageIndex].Sum(q => q.NeedNumb);
                        this.OKButtonContent = $"第{SelectPageIndex + 1}张，还差{NeedNumb}件商品";
                        CanClickNextPage = false;
                    }
                }
            }
        }

        /// <summary>
        /// 加载界面
        /// </summary>
        private void LoadPage()
        {
            // Each call adds or removes exactly one page; the recursive call below repeats until
            // Pages.Count equals UseCount.
            if (this.Pages.Count > this.UseCount)
            {
                var index = this.Pages.IndexOf(this.Pages.Last());
                this.Pages.RemoveAt(index);
                OptionalProducts_List.RemoveAt(index);
            }
            else if (this.Pages.Count < this.UseCount)
            {
                // OptionalProducts_List is still null on the first call made by the UseCount
                // setter before OnNavigatedTo assigns it.
                if (OptionalProducts_List == null)
                    OptionalProducts_List = new List<ObservableCollection<OptionalProducts>>();

                List<OptionalProducts> res;
                // Pages whose groups are all full; an empty page also qualifies, since zero equals
                // zero.
                var cp = OptionalProducts_List.Where(q => q.Count == q.Count(w => w.IsSelectFull));
                // In copy mode, the new page takes its counts from the last complete page and
                // starts as done.
                if (!string.IsNullOrEmpty(CopyStr) && cp.Any())
                {
                    var lastPage = cp.Last();
                    var sampleProducts = GetNewPage();
                    foreach (var group in sampleProducts)
                    {
                        group.Count = group.TotalCount;
                        group.IsSelectFull = true;
                        foreach (var product in group.SubProducts)
                        {
                            // Sub-product counts are matched by GroupName and Name, as in the
                            // IsCopyData setter, while group counts are set straight to
                            // TotalCount.
                            product.Count = lastPage.First(q => q.GroupName == group.GroupName).SubProducts.First(q => q.Name == product.Name).Count;
                            product.CanClickReduce = lastPage.First(q => q.GroupName == group.GroupName).SubProducts.First(q => q.Name == product.Name).CanClickReduce;
                        }
                    }
                    res = sampleProducts;
                    // Page names are numbered from 1, with a different suffix when CouponType is
                    // 3.
                    this.Pages.Add(new CouponPageItem { IsDone = true, PageName = $"第{this.Pages.Count + 1}" + (CouponData.CouponType == 3 ? "次" : "张") });
                }
                else
                {
                    res = GetNewPage();
                    this.Pages.Add(new CouponPageItem { IsDone = false, PageName = $"第{this.Pages.Count + 1}" + (CouponData.CouponType == 3 ? "次" : "张") });
                }
                // Added to OptionalProducts_List together with its page, so the two stay
                // index-aligned.
                OptionalProducts_List.Add(new ObservableCollection<OptionalProducts>(res));


            }
            // Recursion converges one page per call; for example, Pages 0 and UseCount 3 take
            // three add calls and then one call that only checks.
            if (this.Pages.Count != this.UseCount)
                LoadPage();
            // Selects the first page when nothing is selected and pages exist.
            if (SelectPageIndex == -1 && this.Pages.Count() > 0)
                SelectPageIndex = 0;

            // With several pages and copy mode off, the prompt asking whether to copy the first
            // page's choices is shown.
            if (string.IsNullOrEmpty(CopyStr) && this.Pages.Count > 1)
            {
                ShowPop = true;
            }
        }

        public List<OptionalProducts> GetNewPage()
        {
            // Builds a fresh, independent set of groups for one page on every call, so pages never
            // share group objects.
            List<OptionalProducts> PackageProducts = new List<OptionalProducts>();

            #region 生成页面数据
            foreach (var opp in ProductData)
            {
                string groupName = "固定商品";

                (bool isComboOptionProduct, int optionNumber, bool isProductRepeatable) res;
                // A group rule is read by ShoppingCartService.AnalyPackageRule into whether the
                // item is an option group, how many picks it needs and whether repeats are
                // allowed.
                if (opp.groupRule != null)
                {
                    res = _containerProvider.Resolve<ShoppingCartService>().AnalyPackageRule(opp.groupRule);
                }
                else
                {
                    // Without a rule, the item is treated as fixed, needing as many picks as it
                    // has default children, or 1 when it has none.
                    res = new(false, opp?.DefaultChildProduct?.Children?.Count ?? 1, false);
                }

                bool isComboOptionProduct = res.isComboOptionProduct;
                int optionNumber = res.optionNumber;
                bool isProductRepeatable = res.isProductRepeatable;
                bool inArray = false;

                // 固定商品
                var item = new OptionalProducts();
                // All fixed items share a single group; the first creates it and later ones add
                // their TgProdNum to its TotalCount.
                if (!isComboOptionProduct)
                {
                    // FirstOrDefault returns null until the first fixed item has created the
                    // group.
                    item = PackageProducts.FirstOrDefault(q => q.GroupName == groupName);
                    if (item == null)
                        item = new OptionalProducts
                        {
                            Id = Guid.NewGuid().ToString(),
                            TotalCount = opp.TgProdNum.ToInt(),
                            GroupName = groupName,
                            IsRepeatable = isProductRepeatable,
                            IsSelect = isComboOptionProduct,
                            IsSelectFull = true,
                            SubProducts = new ObservableCollection<SubProduct> { }
                        };
                    else
                    {
                        inArray = true;
                        item.TotalCount += opp.TgProdNum.ToInt();
                    }
                    // A weighed item shows count 1 and puts TgProdNum into its unit text; any
                    // other item uses TgProdNum as its count.
                    item.SubProducts.Add(new SubProduct
                    {
                        Id = item.Id,
                        ProductId = opp.id,
                        Count = opp.WeightWayEnum == ProductWeightWay.Weight ? decimal.One : opp.TgProdNum,
                        Name = opp.name,
                        UnitName = (opp.WeightWayEnum == ProductWeightWay.Weight ? opp.TgProdNum.ToString() : "") + opp.unitNameOld,
                        IsWeight = opp.WeightWayEnum == ProductWeightWay.Weight,
                        IsSelect = false,
                        SlaveSpecId = opp.specId,
                        GroupNo = opp.id,
                        SalePrice = opp.salePrice,
                        Number = opp.TgProdNum,
                        ProductType = opp.ptype
                    });
                    if (!inArray)
                    {
                        PackageProducts.Add(item);
                    }

                }
                else
                {
                    // Each option item becomes its own group, named after the product and needing
                    // optionNumber picks.
                    item = new OptionalProducts
                    {
                        TotalCount = optionNumber,
                        GroupName = opp.name,
                        IsRepeatable = isProductRepeatable,
                        IsSelect = isComboOptionProduct,
                        SubProducts = new ObservableCollection<SubProduct> { }
                    };
                    item.GroupNo = opp.specId;
                    // Fullness comes from the product's own IsComboOptioonProduct flag, not from
                    // the rule result; a not-full group starts needing TotalCount picks.
                    if (!opp.IsComboOptioonProduct)
                    {
                        item.IsSelectFull = true;
                    }
                    else
                    {
                        item.IsSelectFull = false;
                        item.NeedNumb = item.TotalCount;
                    }
                    // In this branch IsSelect is always true, so every child starts with count 0
                    // and must be picked by the user.
                    if (opp?.DefaultChildProduct?.Children != null)
                    {
                        foreach (var child in opp.DefaultChildProduct.Children)
                        {
                            item.SubProducts.Add(new SubProduct
                            {
                                ProductId = child.Product.id,
                                Count = item.IsSelect ? 0.0m : child.Contact.SlaveNum.ToInt(),
                                Name = child.Product.name,
                                UnitName = child.Product.unitNameOld,
                                IsWeight = false,
                                IsSelect = item.IsSelect,
                                SlaveSpecId = child.Product.specId,
                                GroupNo = item.GroupNo,
                                SalePrice = child.Product.salePrice.ToDecimal(),
                                Number = child.Contact.SlaveNum,
                                ProductType = opp.ptype
                            });
                        }
                    }
                    // 需要根据商品的数量来区分不同的组
                    for (decimal i = 0; i < opp.TgProdNum; i++)
                    {
                        // One deep copy per unit of TgProdNum, each with a new Id copied to its
                        // sub-products so lookups by Id find the right copy. For example,
                        // TgProdNum 2 gives two separate groups.
                        var sample = item.DeepClone();
                        sample.Id = Guid.NewGuid().ToString();
                        foreach (var g in sample.SubProducts)
                        {
                            g.Id = sample.Id;
                        }
                        PackageProducts.Add(sample);
                    }
                }    
            }
            #endregion
            // Groups with IsSelect false (the fixed group) come first; OrderBy is stable, so the
            // rest keep their build order.
            PackageProducts = PackageProducts.OrderBy(q => q.IsSelect).ToList();
            return PackageProducts;
        }

        /// <summary>
        /// 提交
        /// </summary>
        private async Task SubmitMethod()
        {
            // Submission is blocked while any page is unfinished.
            if (this.Pages.Count(q => !q.IsDone) > 0)
            {
                // Lists the unfinished groups of the current page, for example "【A-3选1】" for a
                // group with three options that needs one pick.
                var lst = OptionalProducts_List[SelectPageIndex]
                    .Where(item => !item.IsSelectFull)
                    .Select(item => $"【{item.GroupName}-{item.SubProducts.Count}选{item.TotalCount}】")
                    .ToList();
                // When the current page is complete but another page is not, the view jumps to the
                // first unfinished page instead of showing a toast.
                if (!lst.Any())
                {
                    this.SelectPageIndex = this.Pages.IndexOf(this.Pages.First(q => !q.IsDone));
                }
                else
                {
                    Cashier.UIPro.Prompt.Toast.Show(string.Join("、", lst) + "还未选满", IconTypeEnum.Error);
                }
                return;
            }

            // 返回选择的商品
            CloseAction.Invoke(OptionalProducts_List);
        }

        public void ChangeIsCopyDataAndIsNowPage()
        {
            // True only when copy mode is on and the visible page is the copy source; this decides
            // which copy-related controls apply to the page.
            if (!IsCopyData)
            {
                IsCopyDataAndIsNowPage = false;
                return;
            }
            if (CopyPageIndex == SelectPageIndex)
            {
                IsCopyDataAndIsNowPage = true;
                return;
            }
            IsCopyDataAndIsNowPage = false;

        }

        #region 接口方法
        /// <summary>
        /// 导航
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(Prism.Regions.NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view instance for each navigation instead
            // of reusing this one.
            return false;
        }

        /// <summary>
        /// 离开界面
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(Prism.Regions.NavigationContext navigationContext)
        {
            // Going through the IsCopyData setter means that, when copy mode is on, the setter's
            // page checks run on leaving too.
            OptionalProducts.Clear();
            IsCopyData = false;
        }

        /// <summary>
        /// 进入界面
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(Prism.Regions.NavigationContext navigationContext)
        {
            // Keeps the navigation journal for ReturnMethod.
            _journal = navigationContext.NavigationService.Journal;
            if (navigationContext.Parameters != null)
            {
                CloseAction = (Action<List<ObservableCollection<OptionalProducts>>>)navigationContext.Parameters["action"];

                // Product data is required; without it navigation fails with an exception.
                if (!navigationContext.Parameters.ContainsKey("product"))
                    throw new Exception("团购券的商品信息为空");
                else
                {
                    ProductData = navigationContext.Parameters["product"] as List<global::Infrastructure.DTO.Product.PosProductModelDto>;
                }

                // Coupon data is required; it must be set before UseCount, because the page names
                // built by LoadPage read CouponData.CouponType.
                if (!navigationContext.Parameters.ContainsKey("coupondata"))
                    throw new Exception("团购券信息为空");
                else
                    CouponData = navigationContext.Parameters["coupondata"] as Cashier.ApplicationLayer.Models.Coupon.Response.GroupBuyQueryCouponResp;

                // Setting UseCount already runs LoadPage against the old collections; the pages
                // built there are discarded by the reassignments below.
                UseCount = (navigationContext.Parameters["usecount"]?.ToString() ?? "").ToInt();

                // A fresh group list is bound before any page is selected.
                OptionalProducts = new ObservableCollection<OptionalProducts>(GetNewPage());
                OptionalProducts_List = new List<ObservableCollection<OptionalProducts>>();
                Pages = new ObservableCollection<CouponPageItem>();

                // Rebuilds the pages from empty; this is needed when UseCount equals its old
                // value, since the setter then returns early and builds nothing.
                LoadPage();

                // Setting true and then false raises a change notification even when the value was
                // already false, and leaves the next button disabled.
                CanClickNextPage = true;
                CanClickNextPage = false;

                // Picks the source logo for ChannelType 2, 8 or 7; any other value leaves
                // CouponSource_Logo as it was.
                switch (CouponData.ChannelType)
                {
                    case 2:
                        CouponSource_Logo = FileUtil.CreateImageFromFile($"pack://application:,,,/Cashier;component/images/Coupon/dy_lable.png");
                        break;
                    case 8:
                        CouponSource_Logo = FileUtil.CreateImageFromFile($"pack://application:,,,/Cashier;component/images/Coupon/mt_lable@2x.png");
                        break;
                    case 7:
                        CouponSource_Logo = FileUtil.CreateImageFromFile($"pack://application:,,,/Cashier;component/images/Coupon/tb_lable@2x.png");
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion

    }
}
