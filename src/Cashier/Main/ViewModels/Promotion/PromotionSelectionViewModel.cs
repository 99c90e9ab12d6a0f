/*
 * Drives a promotion-picking overlay for the cart. On navigation it takes a commit callback and a
 * preview callback, then loads the activity context from `PromotionDataSync`, marks joined items,
 * groups them and records a snapshot of the selection and of each item's applicability. Toggling a
 * card sends the whole selection to the preview callback, warns when other selected activities
 * stop being applied or member pricing would be lost, and then copies the preview's flags,
 * discounts and messages onto the items. Close restores the snapshot, while Confirm writes the
 * selection back into the context and calls the commit callback.
 */
using Cashier.Common.Base;
using Cashier.Common.Event;
using Cashier.Main.Mask;
using Cashier.Main.Promotion;
using Cashier.Main.Views.Promotion;
using Cashier.Model.Promotion;
using Cashier.Service.Interface;
using Cashier.UIPro.Extensions;
using Cashier.UIPro.Windows;
using Member.Share;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Shared.Language.Helper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Data;
using System.Windows.Input;

namespace Cashier.Main.ViewModels.Promotion
{
    public class PromotionSelectionViewModel : MiveDorViewModelBase, INavigationAware
    {
        private readonly IEventAggregator _ea;
        private readonly IPromotionService _promotionService;
        private readonly NavManager _navManager;
        /// <summary>
        /// Set from the "Action" navigation parameter. `OnConfirm` calls it with the final selected
        /// ids, and the null-conditional call means nothing happens when it is absent.
        /// </summary>
        public Action<List<string>> _onChangedCallback;

        /// <summary>
        /// Set from the "PreviewAction" navigation parameter. It receives a candidate list of
        /// activity ids and returns the discount calculation for them; `OnCardItem` and `OnConfirm`
        /// await it.
        /// </summary>
        public Func<List<string>, Task<DiscountResult>> _previewChangedCallback;

        public ICommand CloseCommand { get => _closeCommand; set { if (Equals(_closeCommand, value)) { return; } _closeCommand = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(CloseCommand))); } }

        public ICommand ConfirmCommand { get => _confirmCommand; set { if (Equals(_confirmCommand, value)) { return; } _confirmCommand = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(ConfirmCommand))); } }

        public ICommand PromotionDetailsCmd { get => _promotionDetailsCmd; set { if (Equals(_promotionDetailsCmd, value)) { return; } _promotionDetailsCmd = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(PromotionDetailsCmd))); } }

        public ICommand PromotionItemReasonCmd { get => _promotionItemReasonCmd; set { if (Equals(_promotionItemReasonCmd, value)) { return; } _promotionItemReasonCmd = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(PromotionItemReasonCmd))); } }

        public ICommand OpenPromotionGuidanceCmd { get => _openPromotionGuidanceCmd; set { if (Equals(_openPromotionGuidanceCmd, value)) { return; } _openPromotionGuidanceCmd = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(OpenPromotionGuidanceCmd))); } }      

        public ICommand CardItemCommand { get => _cardItemCommand; set { if (Equals(_cardItemCommand, value)) { return; } _cardItemCommand = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(CardItemCommand))); } }

        public ICommand LoadCmd { get => _loadCmd; set { if (Equals(_loadCmd, value)) { return; } _loadCmd = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(LoadCmd))); } }

        public ICommand ShowTipsCommand { get => _showTipsCommand; set { if (Equals(_showTipsCommand, value)) { return; } _showTipsCommand = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowTipsCommand))); } }
        /// <summary>
        /// `CanJoinActNumStr` is derived from the context, so the setter raises a change for it as
        /// well as for the context itself.
        /// </summary>
        public CartActivityContext ActivityContext { get => _activityContext; set { if (Equals(_activityContext, value)) { return; } _activityContext = value; OnPropertyChanged(new PropertyChangedEventArgs(nameof(CanJoinActNumStr))); OnPropertyChanged(new PropertyChangedEventArgs(nameof(ActivityContext))); } }

        /// <summary>
        /// Fills a localized template with `ActivityContext.CanJoinActNum`.
        /// </summary>
        public string CanJoinActNumStr => string.Format(LocalizationHelper.GetStringByValue("可参与", "zh-CN"), ActivityContext.CanJoinActNum);

        /// <summary>
        /// Holds the default collection view over `ProductPromotionInfos`, which `ApplyGroupView`
        /// configures and assigns.
        /// </summary>
        public ICollectionView PromotionDatas { get => _promotionDatas; set { if (Equals(_promotionDatas, value)) { return; } SetProperty(ref _promotionDatas, value, nameof(PromotionDatas)); } }

        /// <summary>
        /// Counts items that are both selected and selectable; `RefreshCount` recomputes it.
        /// </summary>
        public int SelectedCount { get => _selectedCount; set { if (_selectedCount == value) { return; } SetProperty(ref _selectedCount, value, nameof(SelectedCount)); } }
        private ICommand _closeCommand;
        private ICommand _confirmCommand;
        private ICommand _promotionDetailsCmd;
        private ICommand _promotionItemReasonCmd;
        private ICommand _openPromotionGuidanceCmd;
        private ICommand _cardItemCommand;
        private ICommand _loadCmd;
        private ICommand _showTipsCommand;
        /// <summary>
        /// Selection as of the last `OnLoad`. Close restores it, and Confirm compares against it to
        /// decide whether anything changed.
        /// </summary>
        private HashSet<string> _snapshotSelectedIds = new HashSet<string>();
        /// <summary>
        /// Set only after the user accepted losing member pricing in `OnCardItem`, so Close knows
        /// to switch member rights back on.
        /// </summary>
        private bool _memberRightTurnedOff;
        /// <summary>
        /// Applicability and message per activity at load time, with a null message stored as "".
        /// `ToDictionary` throws if two items share an `ActivityId`.
        /// </summary>
        private Dictionary<string, (bool Applicable, string Msg)> _snapshotStates = new Dictionary<string, (bool, string)>();
        private ICollectionView _promotionDatas;
        private int _selectedCount;
        /// <summary>
        /// Starts as an empty context so bindings have a value before the first load.
        /// </summary>
        private CartActivityContext _activityContext = new CartActivityContext();
        public PromotionSelectionViewModel(IRegionManager regionManager, IPromotionService promotionService, IEventAggregator ea, NavManager navManager) : base(regionManager)
        {
            _ea = ea;
            _promotionService = promotionService;
            _navManager = navManager;
            // Every `RefreshActivityEvent` reruns `OnLoad`, which rebuilds selection from
            // `JoinedActivityItems` and retakes both snapshots, so toggles not yet confirmed are
            // replaced.
            _ea.GetEvent<RefreshActivityEvent>().Subscribe(OnLoad);
            InitCmd();
        }

        private void InitCmd()
        {
            CloseCommand = new DelegateCommand(OnCloseMethod);
            ConfirmCommand = new DelegateCommandAsync(OnConfirm);
            PromotionDetailsCmd = new DelegateCommand<PromotionActivityItem>(ExecutePromotionDetails);
            PromotionItemReasonCmd = new DelegateCommand<PromotionActivityItem>(OnPromotionItemReason);
            OpenPromotionGuidanceCmd = new DelegateCommand(OpenPromotionGuidance);
            CardItemCommand = new DelegateCommandAsync<PromotionActivityItem>(OnCardItem);
            LoadCmd = new DelegateCommand(OnLoad);
            ShowTipsCommand = new DelegateCommand<PromotionActivityItem>(OnShowTips);
        }

        private void OnLoad()
        {
            // Used only for the log line below. The lazy query is enumerated by `string.Join`
            // before the context is replaced.
            var prevSelected = ActivityContext?.ProductPromotionInfos?.Where(x => x.IsSelected).Select(x => x.ActivityId);
            _logger.Info("[SEL-DBG] OnLoad called prevSelected=[" + string.Join(",", prevSelected ?? new List<string>()) + "]");
            ActivityContext = PromotionDataSync.Instance.CalActivityContext;
            PrepareItemsFromContext();
            // Clears the conflict flag on every item at each load.
            foreach (PromotionActivityItem item in ActivityContext.ProductPromotionInfos) { item.IsConflictBlocked = false; }
            ApplyGroupView();
            RefreshCount();
            // Snapshots are taken after `PrepareItemsFromContext`, so they hold the joined state
            // rather than any earlier toggles.
            _snapshotSelectedIds = new HashSet<string>(ActivityContext.ProductPromotionInfos.Where(x => x.IsSelected).Select(x => x.ActivityId));
            _snapshotStates = ActivityContext.ProductPromotionInfos.ToDictionary(x => x.ActivityId, x => (x.Applicable, x.Msg ?? ""));
        }

        private void PrepareItemsFromContext()
        {
            // Returns without changes when the context or its item list is null.
            if (ActivityContext == null || ActivityContext.ProductPromotionInfos == null) { return; }
            var joined = new HashSet<string>(ActivityContext.JoinedActivityItems.Select(x => x.ActivityId));
            foreach (var item in ActivityContext.ProductPromotionInfos)
            {
                // An item is selected only if it is joined and still selectable. For example, a
                // joined item with `CanSelect` false starts unselected.
                item.IsSelected = joined.Contains(item.ActivityId) && item.CanSelect;
                // Items whose user condition type is "ALL" get group index 2; every other item,
                // including one with a null condition, gets index 1. `ApplyGroupView` sorts on
                // this index, so index-1 items come first within each selectable band.
                if (item.UserCondition?.Type == "ALL")
                {
                    item.GroupName = LocalizationHelper.GetStringByValue("活动优惠", "zh-CN");
                    item.GroupIndex = 2;
                }
                else
                {
                    item.GroupName = LocalizationHelper.GetStringByValue("会员优惠", "zh-CN");
                    item.GroupIndex = 1;
                }
            }

        }

        /// <summary>
        /// Reads `item.IsSelected` as the state after the click: false means the card is being
        /// deselected, and cancelling the warning flips it back.
        /// </summary>
        private async Task OnCardItem(PromotionActivityItem item)
        {
            if (ActivityContext == null || ActivityContext.ProductPromotionInfos == null || item == null) { return; }
            // A card that cannot be selected is forced back to unselected without running a
            // preview.
            if (!item.CanSelect) { item.IsSelected = false; return; }
            // The current set includes the clicked item when it is now selected.
            var currentSelectedIds = new HashSet<string>(ActivityContext.ProductPromotionInfos.Where(x => x.IsSelected && x.CanSelect).Select(x => x.ActivityId));
            bool isDeselecting = !item.IsSelected;
            var selectedBefore = string.Join(",", ActivityContext.ProductPromotionInfos.Where(x => x.IsSelected).Select(x => x.ActivityId));
            _logger.Info($"[SEL-DBG] OnCardItem act={item.ActivityId} isDeselecting={isDeselecting} selectedBefore=[{selectedBefore}]");
            // The previous set is the current set minus the clicked item. For example, with A
            // already on and B clicked on, current is {A,B} and previous is {A}.
            var previouslySelectedIds = new HashSet<string>(currentSelectedIds);
            previouslySelectedIds.Remove(item.ActivityId);
            var calResult = await _previewChangedCallback?.Invoke(currentSelectedIds.ToList());
            _logger.Info($"[SEL-DBG] OnCardItem preview returned IsSuccess={calResult?.IsSuccess} arrats={calResult?.Output?.ActivityArrats?.Count}");
            if (calResult != null && calResult.IsSuccess)
            {
                HashSet<string> usedActIds;
                if (calResult.Output?.CartItems != null)
                {
                    // An activity counts as used when it appears in any cart line's rule details.
                    usedActIds = new HashSet<string>(calResult.Output.CartItems.SelectMany(x => x.RuleDetail ?? new List<RuleDetail>()).Select(x => x.ActivityId));
                    foreach (var ar in calResult.Output.ActivityArrats ?? new List<ActivityReport>())
                    {
                        var pa = _promotionService.GetPromotionActivity(ar.ActivityId);
                        // Enabled reports whose activity has `DiscountType` 26 also count as used,
                        // even with no cart line referencing them.
                        if (ar.Enabled && pa?.DiscountType == 26) { usedActIds.Add(ar.ActivityId); }
                    }
                    // Other selected activities that the preview no longer uses. For example, with
                    // previous {A} and used {B}, A is invalidated.
                    var invalidatedItems = ActivityContext.ProductPromotionInfos.Where(x => previouslySelectedIds.Contains(x.ActivityId) && !usedActIds.Contains(x.ActivityId)).ToList();
                    // The clicked item is in current but not previous only when it is being
                    // selected. So this is true only when that newly chosen activity is unused,
                    // member rights are on and a member is present.
                    var memberPriceLost = ActivityContext.ProductPromotionInfos.Where(x => currentSelectedIds.Contains(x.ActivityId) && !previouslySelectedIds.Contains(x.ActivityId) && !usedActIds.Contains(x.ActivityId)).ToList().Count > 0
                        && MemberManager.Instance.IsUseMemberRight && MemberManager.Instance.GetMember() != null;
                    if (invalidatedItems.Count > 0 || memberPriceLost)
                    {
                        // Builds a coloured message whose lead text depends on whether member
                        // pricing is at stake. The names of invalidated activities go into a
                        // separate list.
                        var parts = new List<CyMessagePart> { new CyMessagePart { Text = LocalizationHelper.GetString(memberPriceLost ? "使用此促销活动将" : "该操作将"), Color = CustomBrushes.Color333 } };
                        if (invalidatedItems.Count > 0) { parts.Add(new CyMessagePart { Text = LocalizationHelper.GetString("导致以下优惠失效"), Color = CustomBrushes.ColorF33B04 }); }
                        if (memberPriceLost) { parts.Add(new CyMessagePart { Text = LocalizationHelper.GetStringByValue("导致会员价失效", "zh-CN"), Color = CustomBrushes.ColorF33B04 }); parts.Add(new CyMessagePart { Text = LocalizationHelper.GetStringByValue(",", "zh-CN"), Color = CustomBrushes.ColorF33B04 }); parts.Add(new CyMessagePart { Text = LocalizationHelper.GetStringByValue("确认继续使用吗", "zh-CN"), Color = CustomBrushes.Color333 }); parts.Add(new CyMessagePart { Text = "?", Color = CustomBrushes.Color333 }); }
                        else { parts.Add(new CyMessagePart { Text = "," + LocalizationHelper.GetStringByValue("是否继续", "zh-CN") + "?", Color = CustomBrushes.Color333 }); }
                        var discardMsgList = invalidatedItems.Select(a => new PromotionMsgContent { MainMsg = a.ActivityName }).ToList();
                        // A false result means the user cancelled.
                        if (!PromotionMessageBox.Show(CyMessageBoxButton.YesOrNo, LocalizationHelper.GetStringByValue("继续操作", "zh-CN"), LocalizationHelper.GetStringByValue("取消", "zh-CN"), parts.ToArray(), discardMsgList, Array.Empty<CyMessagePart>()))
                        {
                            // Reverts the click and refreshes, then returns before any preview
                            // data is applied, so applicability and discounts stay as they were.
                            item.IsSelected = !item.IsSelected; RefreshCount(); PromotionDatas?.Refresh(); return;
                        }
                        // Member rights are switched off and flagged for Close to restore. The
                        // same ids are then previewed again so everything below uses pricing
                        // without the member price.
                        if (memberPriceLost) { MemberManager.Instance.IsUseMemberRight = false; _memberRightTurnedOff = true; calResult = await _previewChangedCallback?.Invoke(currentSelectedIds.ToList()); _logger.Info($"[SEL-DBG] OnCardItem re-preview after memberPrice off: IsSuccess={calResult?.IsSuccess}"); }
                    }
                }
            }
            // Applies when reports exist, whether or not the preview succeeded: each item becomes
            // applicable exactly when an enabled report names it.
            if (calResult?.Output?.ActivityArrats != null)
            {
                var enabledIds = new HashSet<string>(calResult.Output.ActivityArrats.Where(x => x.Enabled).Select(x => x.ActivityId));
                foreach (PromotionActivityItem a in ActivityContext.ProductPromotionInfos) { a.Applicable = enabledIds.Contains(a.ActivityId); }
            }
            // Discounts and messages change only for a successful preview with at least one
            // report.
            ApplyPreviewResult(calResult, currentSelectedIds);
            RefreshCount();
            PromotionDatas?.Refresh();
        }

        /// <summary>
        /// Rebuilds `JoinedActivityItems` from the selected selectable items and derives the totals
        /// from it. For example, two items with discounts 5 and 3 give `BestPromoAmt` 8 and
        /// `JoinedActNum` 2. `OnConfirm` calls it only after its own preview, so `TotalDiscount`
        /// reflects the final selection.
        /// </summary>
        private void SyncSelectedToContext()
        {
            if (ActivityContext?.ProductPromotionInfos == null || ActivityContext.JoinedActivityItems == null) { return; }
            ActivityContext.JoinedActivityItems.Clear();
            foreach (var a in ActivityContext.ProductPromotionInfos.Where(x => x.IsSelected && x.CanSelect)) { ActivityContext.JoinedActivityItems.Add(a); }
            ActivityContext.BestPromoAmt = ActivityContext.JoinedActivityItems.Sum(x => x.TotalDiscount);
            ActivityContext.JoinedActNum = ActivityContext.JoinedActivityItems.Count;
        }

        private void OpenPromotionGuidance()
        {
            // Shows the guidance view in "PayResultRegion".
            _navManager.RequestNavigate("PayResultRegion", nameof(PromotionGuidanceView));
        }

        private void OnShowTips(PromotionActivityItem item)
        {
            // Tips open only for items whose message is flagged as too long; nothing here closes
            // them again.
            if (item == null || !item.IsMsgExceed) return;
            item.IsShowTips = true;
        }   

        private void OnPromotionItemReason(PromotionActivityItem item) 
        {
            if (item == null) return;
            var titleParts = new[] { new CyMessagePart { Text = LocalizationHelper.GetString("不可用原因"), Color = CustomBrushes.Color333 } };
            // Shows the item's own message as the reason in an OK-only box.
            var msgList = new List<PromotionMsgContent> { new PromotionMsgContent { MainMsg = item.Msg } };
            PromotionMessageBox.Show(CyMessageBoxButton.OnlyOk, LocalizationHelper.GetString("Common_GotIt"), titleParts, msgList, Array.Empty<CyMessagePart>());
        }
                
        private void ExecutePromotionDetails(PromotionActivityItem item)
        {
            // The item is handed to the detail view under the "Activity" key.
            NavigationParameters navigationParameters = new NavigationParameters
            {
                { "Activity", item }
            };
            _navManager.RequestNavigate("PayResultRegion", nameof(Views.Promotion.PromotionDetailView), navigationParameters);
        }

        private void ApplyGroupView()
        {
            if (ActivityContext == null || ActivityContext.ProductPromotionInfos == null) { return; }
            // Uses the collection's default view, so any other binding to the same collection sees
            // the same sorting and grouping.
            var view = CollectionViewSource.GetDefaultView(ActivityContext.ProductPromotionInfos);
            // `DeferRefresh` delays re-sorting until the `using` block ends, so the view refreshes
            // once for all the changes.
            using (view.DeferRefresh())
            {
                view.SortDescriptions.Clear();
                // Sorting `CanSelect` in descending order puts selectable items (true) before
                // unselectable ones. Groups nest by selectability first and then by group name.
                view.SortDescriptions.Add(new SortDescription(nameof(PromotionActivityItem.CanSelect), ListSortDirection.Descending));
                view.SortDescriptions.Add(new SortDescription(nameof(PromotionActivityItem.GroupIndex), ListSortDirection.Ascending));
                view.GroupDescriptions.Clear();
                view.GroupDescriptions.Add(new PropertyGroupDescription(nameof(PromotionActivityItem.CanSelect)));
                view.GroupDescriptions.Add(new PropertyGroupDescription(nameof(PromotionActivityItem.GroupName)));
            }
            PromotionDatas = view;
        }

        private void ApplyPreviewResult(DiscountResult calResult, HashSet<string> selectedIds)
        {
            // Returns without changes on a null or failed result, or when the report list is
            // missing or empty.
            if (calResult == null || !calResult.IsSuccess || (calResult.Output?.ActivityArrats?.Count ?? 0) == 0) return;
            if (ActivityContext?.ProductPromotionInfos == null) { return; }
            foreach (var output in calResult.Output.ActivityArrats)
            {
                // Reports whose `ActivityId` matches no item are ignored.
                var item = ActivityContext.ProductPromotionInfos.FirstOrDefault(x => x.ActivityId == output.ActivityId);
                if (item != null)
                {
                    // The fee is converted with `ToDecimal`; `SyncSelectedToContext` later sums
                    // this value into `BestPromoAmt`.
                    item.TotalDiscount = output.DiscountFee.ToDecimal();
                    item.Msg = output.Msg;
                }
            }
            RefreshCount();
            PromotionDatas?.Refresh();
        }

        private void RefreshCount()
        {
            if (ActivityContext != null && ActivityContext.ProductPromotionInfos != null)
            {
                SelectedCount = ActivityContext.ProductPromotionInfos.Count(x => x.IsSelected && x.CanSelect);
                // Also re-raises `CanJoinActNumStr` so its text re-reads
                // `ActivityContext.CanJoinActNum`.
                RaisePropertyChanged(nameof(CanJoinActNumStr));
            }
        }

        /// <summary>
        /// Cancels the dialog and rolls the items back to the snapshot. When there are no items, it
        /// only closes the mask.
        /// </summary>
        private void OnCloseMethod() 
        {
            if (ActivityContext?.ProductPromotionInfos == null)
            {
                _navManager.CloseMask("MaskHost");
                return;
            }
            // Restores member rights only when this dialog turned them off, then clears the flag.
            if (_memberRightTurnedOff) { MemberManager.Instance.IsUseMemberRight = true; _memberRightTurnedOff = false; }
            foreach (var item in ActivityContext.ProductPromotionInfos)
            {
                // Restores selection, applicability and message from the snapshots. Selection
                // still requires `CanSelect`, as it did at load.
                item.IsSelected = _snapshotSelectedIds.Contains(item.ActivityId) && item.CanSelect;
                if (_snapshotStates.TryGetValue(item.ActivityId, out var snap))
                {
                    item.Applicable = snap.Applicable;
                    item.Msg = snap.Msg;
                }
            }
            _navManager.CloseMask("MaskHost");
        }

        private async Task OnConfirm()
        {
            if (ActivityContext?.ProductPromotionInfos == null)
            {
                _navManager.CloseMask("MaskHost");
                return;
            }
            var currentSelectedIds = new HashSet<string>(
                ActivityContext.ProductPromotionInfos.Where(x => x.IsSelected && x.CanSelect).Select(x => x.ActivityId));

            // Acts only when the selection differs from the snapshot. For example, snapshot {A}
            // and current {A} skip the preview and the sync. An unchanged empty selection still
            // sends an empty list to the commit callback.
            if (!currentSelectedIds.SetEquals(_snapshotSelectedIds))
            {
                // Marks the selection as a manual choice rather than an automatic one.
                ActivityContext.IsAutoUseAct = false;
                var selectedNames = ActivityContext.ProductPromotionInfos.Where(x => x.IsSelected && x.CanSelect)
                    .Select(x => x.ActivityName + "(" + x.ActivityId + ")").ToList();
                // An empty selection is logged with a literal placeholder instead of names.
                var nameText = selectedNames.Count > 0 ? string.Join("、", selectedNames) : "无";
                _logger.Info("用户手动选择了 " + nameText + " 活动");

                // Runs a final preview so item discounts and messages match the confirmed set
                // before syncing.
                var calResult = await _previewChangedCallback?.Invoke(currentSelectedIds.ToList());
                if (calResult != null && calResult.IsSuccess)
                {
                    if (calResult.Output?.ActivityArrats != null)
                    {
                        ApplyPreviewResult(calResult, currentSelectedIds);
                    }
                }
                // Syncs the context even when the preview failed, keeping whatever discounts the
                // items already held.
                SyncSelectedToContext();
                _onChangedCallback?.Invoke(currentSelectedIds.ToList());
            }
            else if (currentSelectedIds.Count == 0) { _onChangedCallback?.Invoke(currentSelectedIds.ToList()); }

            // The mask is closed on every path out of Confirm.
            _navManager.CloseMask("MaskHost");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false tells Prism not to reuse an existing instance for a new navigation.
            return false;
        }

        /// <summary>
        /// Each callback is replaced only when its key is present. `OnLoad` runs last so the list
        /// is built after the callbacks are in place.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            if (navigationContext.Parameters.ContainsKey("Action"))
            {
                _onChangedCallback = navigationContext.Parameters.GetValue<Action<List<string>>>("Action");
            }
            if (navigationContext.Parameters.ContainsKey("PreviewAction"))
            {
                _previewChangedCallback = navigationContext.Parameters.GetValue<Func<List<string>, Task<DiscountResult>>>("PreviewAction");
            }
            OnLoad();
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
           
        }
    }
}
