/*
 * Drives the screen where the cashier picks and orders quick payment methods. Loading asks the
 * resolved PayInitManager for the items and rebuilds a preview. Showing an item, or moving it to
 * the top, up or down, changes the shared PayItems list and then rebuilds ShowPayItems from it.
 * The preview holds at most five shown items, kept in Sort order, plus a trailing button. Saving
 * writes the list to the store config and uploads the id/sort pairs. Only if the upload succeeds
 * does it refresh the pay list, publish a reload event and close the setting regions.
 */
using Cashier.Catering.Business;
using Cashier.Common.Business;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Toast;
using Cashier.Core.Event;
using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.Global;
using Cashier.Main.Mask;
using Cashier.Model.RequestParam.Pay;
using Cashier.Model.ResponseParam;
using Cashier.Service.Interface;
using Cashier.Service.Sys;
using NLog;
using Prism.Commands;
using Prism.Events;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Regions;
using Shared.Language.Helper;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Cashier.Main.ViewModels
{
    public class CustomizePaySettingViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// PayInitManager and NewLoginViewModel are resolved from this container each time they are
        /// needed, not kept as fields.
        /// </summary>
        private readonly IContainerProvider _provider;
        private readonly IEventAggregator _ea;
        private readonly NavManager _navManager;
        private readonly DictionaryService _dictionaryService;
        private readonly IMiveDorPayService _miveDorPayService;

        public CustomizePaySettingViewModel(NavManager navManager, DictionaryService dictionaryService, IMiveDorPayService miveDorPayService, IContainerProvider provider, IEventAggregator eventAggregator)
        {
            _provider = provider;
            _dictionaryService = dictionaryService;
            _navManager = navManager;
            _miveDorPayService = miveDorPayService;
            _ea = eventAggregator;
        }

        /// <summary>
        /// Created lazily by the PayItems getter, so reads never see null and LoadDataAsync can
        /// Clear and AddRange on it straight away.
        /// </summary>
        private MoveEnabledCollection<PaySettingItem> payItems;
        [TrackChanges]
        public MoveEnabledCollection<PaySettingItem> PayItems
        {
            get
            {
                if (payItems == null)
                {
                    payItems = new MoveEnabledCollection<PaySettingItem>();
                }
                return payItems;
            }
            set
            {
                if (Equals(payItems, value)) return;
                SetProperty(ref payItems, value);
            
                // The command getters build a new DelegateCommand on every read, so raising their
                // names makes bindings fetch fresh command instances for the new list.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(SelectedCount)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LoadDataCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowPayCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MoveTopCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MoveUpCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MoveDownCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ResetCommand)));
            }
        }
        /// <summary>
        /// Starts as an empty collection, and RefreshShowItems clears and refills this same
        /// instance instead of replacing it.
        /// </summary>
        private ObservableCollection<PaySettingItem> dut = new ObservableCollection<PaySettingItem>();

        public ObservableCollection<PaySettingItem> ShowPayItems
        {
            get { return dut; }
            set
            {
                if (Equals(dut, value)) return;
                dut = value;
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(LoadDataCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowPayCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MoveTopCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MoveUpCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(MoveDownCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ResetCommand)));
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(ShowPayItems)));
            }
        }

        /// <summary>
        /// 只记录已开启的支付方式数量
        /// </summary>
        public int SelectedCount
        {
            // Recounted on every read; views only see the new value when RefreshShowItems raises
            // SelectedCount or PayItems is replaced.
            get { return PayItems.Where(x => x.IsShow).Count(); }
        }

        public ICommand LoadDataCommand
        {
            // LoadDataAsync(false) loads the online pay methods, while ResetCommand passes true.
            get { return new DelegateCommand(() => { LoadDataAsync(false); }); }
        }
        public ICommand ShowPayCommand
        {
            get
            {
                return new DelegateCommand<object>((obj) =>
                {
                    PaySettingItem item = obj as PaySettingItem;
                    // Anything that is not a PaySettingItem, including null, is ignored.
                    if (item != null)
                    {
                       // The count includes the item just passed in, so when it makes a sixth
                       // shown item it is switched back off and the preview is left unchanged.
                       if( PayItems.Where(x => x.IsShow).OrderBy(x => x.Sort).Count() > 5)
                       {
                            Toast.Show(LocalizationHelper.GetString("最多只能开启5个快捷支付方式"), MessageBoxImage.None);

                            item.IsShow = false;
                            return;
                        }
                        RefreshShowItems();
                    }
                });
            }
        }

        /// <summary>
        /// Builds the preview. It takes the shown items sorted by Sort, appends the button from
        /// CreateLastButton, and asks for widths for the full count including that button. For
        /// example, 3 shown items give GetItemWidths(true, 4), and the loop reads widths 0 to 3, so
        /// the returned list must hold at least that many entries.
        /// </summary>
        private void RefreshShowItems()
        {
            var service = _provider.Resolve<PayInitManager>();

            var showItems = PayItems.Where(x => x.IsShow).OrderBy(x => x.Sort).ToList();

            var last = service.CreateLastButton(showItems);
            showItems.Add(last);

            var itemWidths = service.GetItemWidths(true, showItems.Count);      //计算宽度
            for (int i = 0; i < showItems.Count; i++)
            {
                showItems[i].Width = itemWidths[i];
            }

            // The bound collection is refilled in place, so the view keeps the same instance.
            ShowPayItems.Clear();
            ShowPayItems.AddRange(showItems);
            RaisePropertyChanged(nameof(SelectedCount));
        }

        public ICommand MoveTopCommand
        {
            get
            {
                return new DelegateCommand<PaySettingItem>(delegate (PaySettingItem item)
                {
                    // Items that may not move show a localized toast and stay where they are.
                    if (!item.CanMoveTop)
                    {
                        Toast.Show(LocalizationHelper.GetString("SortPack5"), MessageBoxImage.None);
                        return;
                    }
                    int index = PayItems.IndexOf(item);
                    // An index of 0 means the item is already first, and -1 means it is not in
                    // PayItems; either way there is nothing to move.
                    if (index <= 0)
                    {
                        return;
                    }
                    // Bubbles the item to the front by swapping Sort with each predecessor as it
                    // passes it. For example, with Sorts 1,2,3,4 and the item at index 3, it ends
                    // at index 0 holding Sort 1, and the others shift down holding 2,3,4, so Sort
                    // still follows position.
                    for (int i = index; i > 0; i--)
                    {
                        (PayItems[i].Sort, PayItems[i - 1].Sort) = (PayItems[i - 1].Sort, PayItems[i].Sort);
                        PayItems.Move(i, i - 1);
                    }
                    RaisePropertyChanged(nameof(PayItems));
                    RefreshShowItems();
                });
            }
        }

        public ICommand MoveUpCommand
        {
            get
            {
                return new DelegateCommand<PaySettingItem>(delegate (PaySettingItem item)
                {
                    if (!item.CanMoveUp)
                    {
                        Toast.Show(LocalizationHelper.GetString("SortPack5"), MessageBoxImage.None);
                        return;
                    }
                    int index = PayItems.IndexOf(item);
                    if (index <= 0)
                    {
                        return;
                    }
                    // Only the two Sort values are swapped before the move, so Sort keeps matching
                    // list order.
                    var lastItem = PayItems[index - 1];
                    (lastItem.Sort, item.Sort) = (item.Sort, lastItem.Sort);

                    PayItems.Move(index, index - 1);
                    RaisePropertyChanged(nameof(PayItems));
                    RefreshShowItems();
                });
            }
        }
        public ICommand MoveDownCommand
        {
            get
            {
                return new DelegateCommand<PaySettingItem>(delegate (PaySettingItem item)
                {
                    if (!item.CanMoveDown)
                    {
                        Toast.Show(LocalizationHelper.GetString("SortPack6"), MessageBoxImage.None);
                        return;
                    }
                    int index = PayItems.IndexOf(item);
                    // The last item cannot go lower.
                    if (index >= PayItems.Count - 1)
                    {
                        return;
                    }
                    var nextItem = PayItems[index + 1];

                    (nextItem.Sort, item.Sort) = (item.Sort, nextItem.Sort);

                    PayItems.Move(index, index + 1);
                    RaisePropertyChanged(nameof(PayItems));
                    RefreshShowItems();
                });
            }
        }

        public ICommand SaveSortCmd
        {
            get
            {
                return new DelegateCommand(async () =>
                {
                    var result = await Save();
                    // Save returns false when it catches an exception or when the reply is not a
                    // success, so this branch runs only after a successful upload.
                    if (result)
                    {
                        //通知快捷支付刷新
                        _ea.GetEvent<ReloadPaymentEvent>().Publish();
                        // Both setting regions close only after the reload event has been
                        // published.
                        _navManager.CloseSubNavigate("MainSecondWorkRegion");
                        _navManager.CloseSubNavigate("MainSecondRegion");
                        Toast.Show(Strings.保存成功, MessageBoxImage.Information);
                    }
                });
            }
        }

        public ICommand ResetCommand
        {
            get
            {
                return new DelegateCommand(delegate ()
                {
                    // Replaces the current list with LoadSettingPayMethod(true) and rebuilds the
                    // preview. Nothing is persisted until SaveSortCmd runs.
                    LoadDataAsync(true);
                });
            }
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Runs synchronously. It picks the source by isReset, then clears PayItems, refills it and
        /// calls RefreshShowItems so the preview matches the new list.
        /// </summary>
        private void LoadDataAsync(bool isReset)
        {
            var service = _provider.Resolve<PayInitManager>();
            var items = new List<PaySettingItem>();
            if (!isReset)
            {
              var defaultPayments = service.LoadOnlinePayMethod();
              items.AddRange(defaultPayments);
            }
            else
            {
              var defaultPayments = service.LoadSettingPayMethod(isReset);
              items.AddRange(defaultPayments);
            }

            PayItems.Clear();

            PayItems.AddRange(items);
            RefreshShowItems();
        }

        private async Task<bool> Save()
        {
            bool result = true;
            try
            {
                // Sorted by Sort so the stored JSON follows the on-screen order.
                var items = new List<PaySettingItem>(PayItems.OrderBy(x => x.Sort).ToList());
                // The full list, including Custom entries, is written locally before the upload,
                // so this write stays even when the upload fails or throws.
                _dictionaryService.SaveStoreConfigJson(ShareData.StoreId, "CustomizePay", items);

                //过滤 按钮，只保留整单付和数据库里面存在的了
                items = items.Where(p => p.PaymentType != PmSignType.Custom).ToList();
                
                // Only Id and Sort go to the server for each remaining item.
                var list = new List<PaySortItem>();
                foreach (var item in items)
                {
                    list.Add(new PaySortItem
                    {
                        Id = item.Id,
                        Sort = item.Sort
                    });
                }

                LoadingWindowHelper.ShowLoading("");
                var req = new PaySortRequest { PaySortList = list };
                var res = await _miveDorPayService.UploadPaySortList(req);
                // Waits half a second after the reply arrives before either branch closes the
                // loading window.
                await Task.Delay(500);
                if (res != null && res.success)
                {
                    // On success the pay master list is reloaded through the resolved
                    // NewLoginViewModel before the loading window closes.
                    await _provider.Resolve<NewLoginViewModel>().GetPayMasterList();
                    LoadingWindowHelper.CloseLoading();
                }
                else
                {
                    LoadingWindowHelper.CloseLoading();
                    result = false;
                    // The server's message is shown and Save returns false, so SaveSortCmd keeps
                    // the screen open.
                    Toast.Show(res.message, MessageBoxImage.None);
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, the loading window is closed and false is returned, so
                // a failed save never publishes the reload event.
                _logger.Error(ex, "Save 出错");
                LoadingWindowHelper.CloseLoading();
                return false;
            }

            return result;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning false makes Prism create a new view model for each navigation instead of
            // reusing this one.
            return false;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
    }
}
