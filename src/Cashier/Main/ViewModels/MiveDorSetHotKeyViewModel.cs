/*
 * Backs the shortcut-key settings screen. It loads hotkey rows from the pos_hotkey_new table into
 * the shared static pos_Hotkeys list, splits them into a cashier collection and a business
 * collection for display, and lets the user edit keys, check for duplicates, and add or remove up
 * to two custom payment-mode hotkeys. Saving writes those edits back. Display rows find their
 * stored entries by Id, so LoadHotkey, which OnNavigatedTo runs after reading two config flags,
 * must fill pos_Hotkeys before save, add or delete can find anything. Keyboard focus moves through
 * one combined index that runs over the cash list box and then the business list box, both of
 * which the view hands in through load commands.
 */
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Util;
using Cashier.Core.Event;
using Cashier.Data.DAL;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Helper;
using Cashier.Infrastructure.IO.KeyboardInputting;
using Cashier.Model;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Cashier.Service.Common;
using Cashier.Service.Sys;
using Cashier.UI;
using Cashier.UI.Controls;
using Cashier.UIPro.Windows;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Shared.Language.Strings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.ViewModels
{
    /// <summary>
    /// Implements INavigationAware so that each navigation to this view rereads the config flags
    /// and reloads the hotkeys through OnNavigatedTo.
    /// </summary>
    public class MiveDorSetHotKeyViewModel : MiveDorViewModelBase, INavigationAware
    {
        /// <summary>
        /// Cap on rows with businessType 199. AddPaymentHotKey refuses a third such row, and
        /// RefreshCustomPayModeCandidates raises IsCustomPayHotKeyLimitReached once the count
        /// reaches this value.
        /// </summary>
        private const int MaxCustomPayHotKeyCount = 2;
        /// <summary>
        /// Combined focus index. With 5 cash rows and 3 business rows, 0 to 4 address cash rows, 5
        /// to 7 address business rows 0 to 2, and 7 is the last valid value.
        /// </summary>
        private int focusTextBoxIndex;
        /// <summary>
        /// Supplied by the view through LoadCashAllTextBoxCommand. SetUIFocus and
        /// NextSelectedCommand read its Items count to split the combined index.
        /// </summary>
        private ListBox cashList;
        private ListBox bussList;
        private ObservableCollection<StatusKeyValueModel> cashHotKeys;
        private ObservableCollection<StatusKeyValueModel> bussHotKeys;
        private ObservableCollection<KeyValueModel> availableCustomPayModes;
        /// <summary>
        /// Key holds a pay mode's PmSign and value holds its display name, as built in
        /// RefreshCustomPayModeCandidates.
        /// </summary>
        private KeyValueModel selectedCustomPayMode;
        private bool isCustomPayHotKeyLimitReached;
        private bool isEnableShortcutKeys;
        private bool isEnableTip;
        private DelegateCommand<object> checkHotKeyIsExistCommand;
        private DelegateCommand saveHotKeyCommand;
        private DelegateCommand<MiveDorHotKeyTextBox> getFocusCommand;
        private DelegateCommand<String> nextSelectedCommand;
        private DelegateCommand<ListBox> loadCashAllTextBoxCommand;
        private DelegateCommand<ListBox> loadBussAllTextBoxCommand;
        private DelegateCommand iniHotKeyCommand;
        private DelegateCommand addPaymentHotKeyCommand;
        private DelegateCommand<StatusKeyValueModel> deletePaymentHotKeyCommand;

        /// <summary>
        /// Both services are kept for later use. SetUIFocus defers the actual focus change through
        /// the dispatcher service.
        /// </summary>
        public MiveDorSetHotKeyViewModel(DispatcherService dispatcherService, IEventAggregator eventAggregator) : base(null)
        {
            this._dispatcherService = dispatcherService;
            this._eventAggregator = eventAggregator;
        }

        /// <summary>
        /// Rebuilds pos_Hotkeys and both display collections from the database. When the table is
        /// empty it first seeds the table from _hotKeyIniDataDic; otherwise it backfills PmSign48
        /// if that row is missing. It ends by refreshing the custom pay candidates, and any
        /// exception is logged and swallowed, which leaves the previous collections in place.
        /// </summary>
        public void LoadHotkey()
        {
            try
            {
                // Tip flag is taken from the global setting on every load, so it overrides
                // whatever OnNavigatedTo read from config just before.
                IsEnableTip = GlobalObject.IsShowShortcutKey;

                List<StatusKeyValueModel> cashHotKeyColl = new List<StatusKeyValueModel>();
                List<StatusKeyValueModel> bussHotKeyColl = new List<StatusKeyValueModel>();

                // 从数据库获取快捷键
                pos_Hotkeys = _hotKey.GetAll();
                // These three types are dropped from the in-memory list only, so they are neither
                // shown nor saved. If the table holds nothing but such rows, the list ends up
                // empty and the seeding branch below runs.
                pos_Hotkeys.RemoveAll(o => o.funcName == MivedorHotKeyType.彩蛋开关.GetDescription() || o.funcName == MivedorHotKeyType.自助开钱箱.GetDescription() || o.funcName == MivedorHotKeyType.操作员快捷菜单.GetDescription());

                // 如果数据库无快捷键，则初始化
                if (pos_Hotkeys.IsNullOrEmpty())
                {
                    // Clears any leftover rows, such as the three filtered types, so that after
                    // seeding the table holds exactly the default set.
                    _hotKey.DeleteAll();

                    // Each default entry becomes both a table row and a display row that share one
                    // id. The seed set includes 操作员快捷菜单, so that entry appears on this seeded load
                    // and is filtered out by the RemoveAll above on later loads.
                    foreach (var hotKeyIniData in _hotKeyIniDataDic)
                    {
                        if (hotKeyIniData.Value != null)
                        {
                            // This id links the table row, the pos_Hotkeys entry and the
                            // StatusKeyValueModel. SaveHotKey, DeletePaymentHotKey and
                            // GetFocusCommand all match on it.
                            var id = IdWorker.Instance.nextId();

                            pos_hotkey_new hotKey = new pos_hotkey_new
                            {
                                // 快捷键数据
                                id = id,
                                keyValue = hotKeyIniData.Value.primaryKey.GetHashCode(),
                                modifiers = hotKeyIniData.Value.combinKey.GetHashCode(),
                                keyName = KeyboardInputHelper.ConbinKeysConvertString(hotKeyIniData.Value.combinKey, hotKeyIniData.Value.primaryKey),
                                businessType = hotKeyIniData.Value.bsType,
                                funcName = hotKeyIniData.Key.GetDescription(),
                                hotkeyType = ((MivedorHotKeyType)hotKeyIniData.Key).ToInt(),
                            };

                            pos_Hotkeys.Add(hotKey);
                            _hotKey.Insert(hotKey);

                            // 设置界面显示需要
                            StatusKeyValueModel statusKeyValueModel = new StatusKeyValueModel { Id = id };
                            // Marks Space, Delete, Left and Right as undeletable. For example, the
                            // default 储值卡 entry on Delete gets IsDelKey true.
                            statusKeyValueModel.IsDelKey = CheckIsSolidKey(hotKeyIniData.Value.primaryKey.GetHashCode());
                            statusKeyValueModel.Key = GetHotKeyDisplayName(hotKeyIniData.Key, hotKeyIniData.Key.GetDescription());
                            // Left and Right display as arrow glyphs. For example, 下一条订单 on
                            // Key.Right shows "→" and 上一条订单 shows "←".
                            statusKeyValueModel.value = GetShowTxtByKey(hotKeyIniData.Value.combinKey, hotKeyIniData.Value.primaryKey);

                            // Only bsType 1 and 2 are displayed in the seeding branch. All default
                            // entries use one of the two.
                            if (hotKeyIniData.Value.bsType == 1)// 前台收银
                            {
                                cashHotKeyColl.Add(statusKeyValueModel);
                            }
                            else if (hotKeyIniData.Value.bsType == 2)// 业务功能
                            {
                                bussHotKeyColl.Add(statusKeyValueModel);
                            }
                        }
                    }
                }
                else
                {
                    // Tables created before PmSign48 existed get that single row appended with its
                    // default binding. No other missing type is backfilled.
                    if (pos_Hotkeys.FirstOrDefault(f => f.funcName == MivedorHotKeyType.PmSign48.GetDescription()) == null)
                    {
                        // PmSign48 is present in _hotKeyIniDataDic, so this indexer lookup finds
                        // an entry.
                        var hotKeyIniData = _hotKeyIniDataDic[MivedorHotKeyType.PmSign48];
                        if (hotKeyIniData != null)
                        {
                            var id = IdWorker.Instance.nextId();

                            pos_hotkey_new hotKey = new pos_hotkey_new
                            {
                                // 快捷键数据
                                id = id,
                                keyValue = hotKeyIniData.primaryKey.GetHashCode(),
                                modifiers = hotKeyIniData.combinKey.GetHashCode(),
                                keyName = KeyboardInputHelper.ConbinKeysConvertString(hotKeyIniData.combinKey, hotKeyIniData.primaryKey),
                                businessType = hotKeyIniData.bsType,
                                funcName = MivedorHotKeyType.PmSign48.GetDescription(),
                                hotkeyType = MivedorHotKeyType.PmSign48.ToInt(),
                            };

                            pos_Hotkeys.Add(hotKey);
                            _hotKey.Insert(hotKey);
                        }
                    }

                    foreach (pos_hotkey_new kv in pos_Hotkeys)
                    {
                        // Custom pay rows store a PmSign in funcName. Their label is therefore
                        // replaced by the pay mode name from pay config, falling back to the
                        // PmSign itself.
                        bool isCustomPayHotKey = IsCustomPayHotKey(kv);
                        string displayName = GetHotKeyDisplayName((MivedorHotKeyType)kv.hotkeyType, kv.funcName);
                        if (isCustomPayHotKey)
                        {
                            var parsedCustomPay = TryParseCustomPayHotKey(kv.funcName);
                            if (parsedCustomPay != null)
                            {
                                displayName = parsedCustomPay.Value.Item2;
                            }
                        }

                        StatusKeyValueModel statusKeyValueModel = new StatusKeyValueModel
                        {
                            IsDelKey = CheckIsSolidKey(kv.keyValue.ToInt()),
                            Key = displayName,
                            value = GetShowTxtByKey((ModifierKeys)EnumUtil.Parse(kv.modifiers.ToString(), ModifierKeys.None),
                              (Key)EnumUtil.Parse(kv.keyValue.ToString(), Key.None)),
                            Id = kv.id,
                            IsCustomPayHotKey = isCustomPayHotKey
                        };

                        // Rows with businessType 1 or 199 go to the cash collection and rows with
                        // 2 go to the business collection. Any other value stays in pos_Hotkeys
                        // but is not displayed.
                        if (kv.businessType == 1)// 前台收银
                        {
                            cashHotKeyColl.Add(statusKeyValueModel);
                        }
                        else if (kv.businessType == 2)// 业务功能
                        {
                            bussHotKeyColl.Add(statusKeyValueModel);
                        }
                        else if (kv.businessType == 199)
                        {
                            cashHotKeyColl.Add(statusKeyValueModel);
                        }
                    }
                }

                // Assigning through the property setters raises the change notifications. The
                // candidate refresh runs after this point, once pos_Hotkeys has its final content.
                frontOfficeCashierHotKeyColl = new ObservableCollection<StatusKeyValueModel>(cashHotKeyColl);
                businessFunctionHotKeyColl = new ObservableCollection<StatusKeyValueModel>(bussHotKeyColl);
                RefreshCustomPayModeCandidates();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"加载快捷键失败");
            }
        }

        /// <summary>
        /// Only 促销活动 is localized, by looking up its Chinese value. Every other type keeps the name
        /// the caller passes in.
        /// </summary>
        private string GetHotKeyDisplayName(MivedorHotKeyType hotKeyType, string defaultName)
        {
            if (hotKeyType == MivedorHotKeyType.促销活动)
            {
                return Shared.Language.Helper.LocalizationHelper.GetStringByValue("促销活动");
            }

            return defaultName;
        }

        /// <summary>
        /// Builds the pay modes that can still be bound. It skips blank PmSigns, signs in
        /// _fixedPayPmSigns, and signs already held by a 199 row, then keeps the first entry per
        /// PmSign. For example, pay signs 01, 07, 08, 07 with one custom row on 07 leave only [08],
        /// and a custom count of 1 keeps the limit flag false.
        /// </summary>
        private void RefreshCustomPayModeCandidates()
        {
            var usedPmSigns = new HashSet<string>();
            foreach (var hotKey in pos_Hotkeys.Where(IsCustomPayHotKey))
            {
                if (!string.IsNullOrWhiteSpace(hotKey.funcName))
                {
                    usedPmSigns.Add(hotKey.funcName);
                }
            }

            // A null pay master list is treated as empty.
            var modeList = (_payConfigService.GetAllPayMasterList() ?? new List<SymeDorPayMode>())
                .Where(x =>
                    x != null &&
                    !string.IsNullOrWhiteSpace(x.PmSign) &&
                    !_fixedPayPmSigns.Contains(x.PmSign) &&
                    !usedPmSigns.Contains(x.PmSign))
                .Select(x => new KeyValueModel
                {
                    Key = x.PmSign,
                    value = string.IsNullOrWhiteSpace(x.PmName) ? x.PmSign : x.PmName
                })
                .GroupBy(x => x.Key)
                .Select(x => x.First())
                .ToList();

            AvailableCustomPayModes = new ObservableCollection<KeyValueModel>(modeList);
            // Selection is compared by Key, so a rebuilt list keeps the same mode selected. If the
            // mode is no longer a candidate, selection moves to the first candidate, or to null
            // when there are none.
            if (SelectedCustomPayMode == null || modeList.All(x => x.Key != SelectedCustomPayMode.Key))
            {
                SelectedCustomPayMode = modeList.FirstOrDefault();
            }

            // This count includes 199 rows with a blank funcName, even though those do not add to
            // usedPmSigns above.
            var customPayUsedCount = pos_Hotkeys.Count(IsCustomPayHotKey);
            IsCustomPayHotKeyLimitReached = customPayUsedCount >= MaxCustomPayHotKeyCount;
        }

        /// <summary>
        /// businessType 199 is the only marker the code uses to recognize custom payment hotkeys.
        /// </summary>
        private bool IsCustomPayHotKey(pos_hotkey_new hotKey)
        {
            return hotKey != null && hotKey.businessType == 199;
        }

        /// <summary>
        /// Returns null only for a blank funcName. Otherwise the name comes from pay config, or
        /// falls back to the sign, so funcName "07" with no matching pay mode yields ("07", "07").
        /// </summary>
        private (string PmSign, string PmName)? TryParseCustomPayHotKey(string funcName)
        {
            if (string.IsNullOrWhiteSpace(funcName))
            {
                return null;
            }

            var pmSign = funcName;
            var payModeName = (_payConfigService.GetAllPayMasterList() ?? new List<SymeDorPayMode>())
                .FirstOrDefault(x => x != null && x.PmSign == pmSign)?.PmName ?? pmSign;

            return (pmSign, payModeName);
        }

        /// <summary>
        /// Adds a table row, a pos_Hotkeys entry and a cash display row for the selected pay mode,
        /// with no key bound yet. It then refreshes the candidates and focuses the new row. The
        /// insert happens immediately and does not wait for SaveHotKey.
        /// </summary>
        private void AddPaymentHotKey()
        {
            var usedCustomPayHotKeyColl = pos_Hotkeys.Where(IsCustomPayHotKey).ToList();
            // The limit is checked against the in-memory list, which mirrors the table after
            // LoadHotkey.
            if (usedCustomPayHotKeyColl.Count >= MaxCustomPayHotKeyCount)
            {
                ShowToast("可配置的结账方式已达上限");
                return;
            }

            if (SelectedCustomPayMode == null || string.IsNullOrWhiteSpace(SelectedCustomPayMode.Key))
            {
                ShowToast("暂无可添加的结账方式");
                return;
            }

            var selectedPmSign = SelectedCustomPayMode.Key;
            var usedPmSigns = new HashSet<string>(usedCustomPayHotKeyColl.Select(x => x.funcName));
            // A selection that is already bound is stale, so the refresh replaces it with a real
            // candidate before returning.
            if (usedPmSigns.Contains(selectedPmSign))
            {
                ShowToast("该结账方式已添加");
                RefreshCustomPayModeCandidates();
                return;
            }

            // The display name is resolved in three steps: PmName from pay config, then the
            // selected item's value, then the PmSign.
            var selectedPayModeName = (_payConfigService.GetAllPayMasterList() ?? new List<SymeDorPayMode>())
                .FirstOrDefault(x => x != null && x.PmSign == selectedPmSign)?.PmName;
            if (string.IsNullOrWhiteSpace(selectedPayModeName))
            {
                selectedPayModeName = SelectedCustomPayMode.value;
            }

            if (string.IsNullOrWhiteSpace(selectedPayModeName))
            {
                selectedPayModeName = selectedPmSign;
            }

            var id = IdWorker.Instance.nextId();
            // businessType 199 lets IsCustomPayHotKey recognize the row. funcName carries the
            // PmSign that TryParseCustomPayHotKey and RefreshCustomPayModeCandidates read back.
            var hotKey = new pos_hotkey_new
            {
                id = id,
                keyValue = Key.None.GetHashCode(),
                modifiers = ModifierKeys.None.GetHashCode(),
                keyName = KeyboardInputHelper.ConbinKeysConvertString(ModifierKeys.None, Key.None),
                businessType = 199,
                funcName = selectedPmSign,
                hotkeyType = 6
            };

            // Written to the table at once, so leaving the screen through ReturnCommand does not
            // undo the addition.
            _hotKey.Insert(hotKey);
            pos_Hotkeys.Add(hotKey);

            if (frontOfficeCashierHotKeyColl == null)
            {
                frontOfficeCashierHotKeyColl = new ObservableCollection<StatusKeyValueModel>();
            }

            frontOfficeCashierHotKeyColl.Add(new StatusKeyValueModel
            {
                Id = id,
                IsDelKey = false,
                Key = selectedPayModeName,
                IsCustomPayHotKey = true,
                value = GetShowTxtByKey(ModifierKeys.None, Key.None)
            });

            RefreshCustomPayModeCandidates();
            // Cash rows come first in the combined index, so Count - 1 addresses the new last row.
            // If its ListBoxItem has not been generated yet, SetUIFocus returns without focusing.
            SetUIFocus(frontOfficeCashierHotKeyColl.Count - 1);
        }

        /// <summary>
        /// Removes a custom payment row from the table, from pos_Hotkeys and from the cash
        /// collection. The refresh that follows makes the pay mode selectable again and can clear
        /// the limit flag. Non-custom rows are ignored.
        /// </summary>
        private void DeletePaymentHotKey(StatusKeyValueModel hotKeyModel)
        {
            if (hotKeyModel == null || !hotKeyModel.IsCustomPayHotKey)
            {
                return;
            }

            var hotKey = pos_Hotkeys.FirstOrDefault(x => x.id == hotKeyModel.Id);
            if (hotKey == null || !IsCustomPayHotKey(hotKey))
            {
                return;
            }

            // The table delete is keyed only on id, so a stub entity carrying just the id is
            // enough.
            _hotKey.DeleteById(new pos_hotkey_new { id = hotKey.id });
            pos_Hotkeys.Remove(hotKey);
            // Removed by reference, which works because the command passes in the same bound model
            // instance.
            frontOfficeCashierHotKeyColl?.Remove(hotKeyModel);
            RefreshCustomPayModeCandidates();
        }

        private void CheckHotKeyIsExist(object hotKeyValueModel)
        {
            // 快捷键重复判断
            if (!(hotKeyValueModel is StatusKeyValueModel keyValueModel))
                return;

            // Values whose main key is F2 skip the duplicate check entirely, so F2 can be assigned
            // to more than one row.
            if (KeyboardInputHelper.SplitConbinKeys(keyValueModel.value).singleKey == Key.F2)
            {
                return;
            }

            //前台收银快捷键判断,如果按键已用到其他业务或功能里边则不能修改
            if (frontOfficeCashierHotKeyColl.IsNotNullAndEmpty())
            {
                // Rows are compared by display text and excluded by display name rather than Id,
                // so two rows sharing a name are never compared with each other.
                var iscontainsEditKey = frontOfficeCashierHotKeyColl.Find(o => o.value == keyValueModel.value && o.Key != keyValueModel.Key);

                // A match whose text is null or empty is not treated as a clash.
                if (iscontainsEditKey != null && iscontainsEditKey.value.IsNotNullAndEmpty())
                {
                    keyValueModel.value = KeyboardInputHelper.ConbinKeysConvertString(ModifierKeys.None, Key.None);
                    ShowToast(iscontainsEditKey.Key + "已经存在快捷键" + iscontainsEditKey.value);
                    return;
                }
            }

            //业务功能快捷键判断,如果按键已用到其他业务或功能里边则不能修改
            if (businessFunctionHotKeyColl.IsNotNullAndEmpty())
            {
                var iscontainsEditKey = businessFunctionHotKeyColl.Find(o => o.value == keyValueModel.value && o.Key != keyValueModel.Key);

                if (iscontainsEditKey != null && iscontainsEditKey.value.IsNotNullAndEmpty())
                {
                    keyValueModel.value = KeyboardInputHelper.ConbinKeysConvertString(ModifierKeys.None, Key.None);
                    ShowToast(iscontainsEditKey.Key + "已经存在快捷键" + iscontainsEditKey.value);
                    return;
                }
            }
        }

        /// <summary>
        /// After an optional confirmation, converts every displayed row's text back into key codes
        /// and updates the row by id. It then persists the two flags, updates the per-user and
        /// global tip settings, publishes ShowCommUseHotKeyEvent, and closes the overlay region. An
        /// exception shows a toast, and rows updated before the failure stay updated.
        /// </summary>
        private void SaveHotKey()
        {
            try
            {
                if (IsEnableTip)
                {
                    if (!CyMessageBox.Show(Strings.ConfirmSaving, CyMessageBoxButton.OKCancel,
                           Strings.Common_Confirm, Strings.Common_Cancel))
                    {
                        return;
                    }
                }

                List<StatusKeyValueModel> allStatusKeyValue = new List<StatusKeyValueModel>();
                // If either collection is empty, the method returns here without writing anything
                // and without a message.
                if (frontOfficeCashierHotKeyColl.IsNullOrEmpty())
                    return;

                allStatusKeyValue.AddRange(frontOfficeCashierHotKeyColl.ToList());
                if (businessFunctionHotKeyColl.IsNullOrEmpty())
                    return;
                allStatusKeyValue.AddRange(businessFunctionHotKeyColl.ToList());

                var escapeDic = _escapeKeyDic;

                foreach (var item in allStatusKeyValue)
                {
                    var customKey = pos_Hotkeys.FirstOrDefault(o => o.id == item.Id);
                    if (customKey != null)
                    {
                        // Arrow glyphs map back to their Key through _escapeKeyDic. When nothing
                        // matches, FirstOrDefault returns a default pair whose Key is Key.None,
                        // which sends the row to the else branch.
                        var bO = escapeDic.FirstOrDefault(x => x.Value == item.value);
                        if (bO.Key != Key.None)
                        {
                            customKey.keyName = KeyboardInputHelper.GetKeyName(bO.Key);
                            customKey.keyValue = bO.Key.GetHashCode();
                            customKey.modifiers = ModifierKeys.None.GetHashCode();
                        }
                        else
                        {
                            // Other text is split into key and modifier codes. keyName keeps the
                            // text with leading and trailing '+' removed and then whitespace
                            // trimmed, so "Alt+U" is stored unchanged.
                            var combinKeys = KeyboardInputHelper.SplitConbinKeys(item.value);
                            customKey.keyName = item.value.Trim('+').Trim();
                            customKey.keyValue = combinKeys.singleKeyInt;
                            customKey.modifiers = combinKeys.modifierKeysInt;
                        }
                    }

                    _hotKey.UpdateById(customKey);
                }

                // 保存提示配置
                _dictionaryService.SaveConfig("IsEnableShortcutKeys", IsEnableShortcutKeys.ToString());
                _dictionaryService.SaveConfig("IsEnableOperatorTip", IsEnableTip.ToString());
                UserService userService = new UserService();
                // The tip flag is also saved per user and mirrored into GlobalObject, which
                // LoadHotkey reads on the next load.
                userService.SaveShowShortcutKey(IsEnableTip);
                GlobalObject.IsShowShortcutKey = IsEnableTip;
                // Notifies subscribers of ShowCommUseHotKeyEvent after the save, with no payload.
                GlobalContainer.Resolve<IEventAggregator>().GetEvent<ShowCommUseHotKeyEvent>().Publish();
                ShowToast("快捷键保存成功");
                // Closes every view in "OverlayRegion". ReturnCommand instead clears
                // "MainSecondRegion".
                GlobalContainer.Resolve<IRegionManager>().Regions["OverlayRegion"].RemoveAll();
            }
            catch (Exception ex)
            {
                ShowToast("快捷键保存失败" + ex.Message);
                return;
            }
        }

        /// <summary>
        /// Setting a different value raises change notifications for several command properties and
        /// for itself. NextSelectedCommand writes it through ++ and --, which go through this
        /// setter.
        /// </summary>
        private int curentFocusTextBoxIndex
        {
            get { return focusTextBoxIndex; }
            set
            {
                if (focusTextBoxIndex == value)
                {
                    return;
                }

                this.focusTextBoxIndex = value;
                this.OnPropertyChanged(() => NextSelectedCommand);
                this.OnPropertyChanged(() => LoadBussAllTextBoxCommand);
                this.OnPropertyChanged(() => IniHotKeyCommand);
                this.OnPropertyChanged(() => curentFocusTextBoxIndex);
            }
        }

        /// <summary>
        /// A new list box raises notifications for the commands that depend on the list counts.
        /// </summary>
        public ListBox cashListBox
        {
            get { return cashList; }
            set
            {
                if (object.Equals(this.cashList, value))
                {
                    return;
                }

                this.cashList = value;
                this.OnPropertyChanged(() => NextSelectedCommand);
                this.OnPropertyChanged(() => LoadBussAllTextBoxCommand);
                this.OnPropertyChanged(() => IniHotKeyCommand);
                this.OnPropertyChanged(() => AddPaymentHotKeyCommand);
                this.OnPropertyChanged(() => cashListBox);
            }
        }

        public ListBox bussListBox
        {
            get { return bussList; }
            set
            {
                if (object.Equals(this.bussList, value))
                {
                    return;
                }

                this.bussList = value;
                this.OnPropertyChanged(() => NextSelectedCommand);
                this.OnPropertyChanged(() => LoadBussAllTextBoxCommand);
                this.OnPropertyChanged(() => IniHotKeyCommand);
                this.OnPropertyChanged(() => AddPaymentHotKeyCommand);
                this.OnPropertyChanged(() => bussListBox);
            }
        }

        /// <summary>
        /// Replacing the collection notifies the command properties that read it, such as the
        /// duplicate check and save.
        /// </summary>
        public ObservableCollection<StatusKeyValueModel> frontOfficeCashierHotKeyColl
        {
            get { return cashHotKeys; }
            set
            {
                if (object.Equals(this.cashHotKeys, value))
                {
                    return;
                }

                this.cashHotKeys = value;
                this.OnPropertyChanged(() => CheckHotKeyIsExistCommand);
                this.OnPropertyChanged(() => SaveHotKeyCommand);
                this.OnPropertyChanged(() => AddPaymentHotKeyCommand);
                this.OnPropertyChanged(() => DeletePaymentHotKeyCommand);
                this.OnPropertyChanged(() => frontOfficeCashierHotKeyColl);
            }
        }

        public ObservableCollection<StatusKeyValueModel> businessFunctionHotKeyColl
        {
            get { return bussHotKeys; }
            set
            {
                if (object.Equals(this.bussHotKeys, value))
                {
                    return;
                }

                this.bussHotKeys = value;
                this.OnPropertyChanged(() => CheckHotKeyIsExistCommand);
                this.OnPropertyChanged(() => SaveHotKeyCommand);
                this.OnPropertyChanged(() => businessFunctionHotKeyColl);
            }
        }

        public ObservableCollection<KeyValueModel> AvailableCustomPayModes
        {
            get { return availableCustomPayModes; }
            set
            {
                if (object.Equals(this.availableCustomPayModes, value))
                {
                    return;
                }
                this.SetProperty(ref availableCustomPayModes, value);
            }
        }

        public KeyValueModel SelectedCustomPayMode
        {
            get { return selectedCustomPayMode; }
            set
            {
                if (object.Equals(this.selectedCustomPayMode, value))
                {
                    return;
                }

                this.SetProperty(ref selectedCustomPayMode, value);
                this.OnPropertyChanged(() => IniHotKeyCommand);
                this.OnPropertyChanged(() => AddPaymentHotKeyCommand);
                this.OnPropertyChanged(() => DeletePaymentHotKeyCommand);
            }
        }

        public bool IsCustomPayHotKeyLimitReached
        {
            get { return isCustomPayHotKeyLimitReached; }
            set
            {
                if (isCustomPayHotKeyLimitReached == value)
                {
                    return;
                }
                this.SetProperty(ref isCustomPayHotKeyLimitReached, value);
            }
        }

        /// <summary>
        /// Turning shortcut keys on also turns the tip on and tries to focus row 0; turning them
        /// off turns the tip off. RestoreSystemDefault does nothing while this is false.
        /// </summary>
        public bool IsEnableShortcutKeys
        {
            get { return isEnableShortcutKeys; }
            set
            {
                if (isEnableShortcutKeys == value)
                {
                    return;
                }
                if (value)
                {
                    IsEnableTip = true;
                    SetUIFocus(0);
                }
                else
                {
                    IsEnableTip = value;
                }

                this.SetProperty(ref isEnableShortcutKeys, value);
                this.OnPropertyChanged(() => SaveHotKeyCommand);
                this.OnPropertyChanged(() => IniHotKeyCommand);
            }
        }

        /// <summary>
        /// Controls whether ReturnCommand, SaveHotKey and RestoreSystemDefault ask for confirmation
        /// first.
        /// </summary>
        public bool IsEnableTip
        {
            get { return isEnableTip; }
            set
            {
                if (isEnableTip == value)
                {
                    return;
                }
                this.SetProperty(ref isEnableTip, value);
                this.OnPropertyChanged(() => ReturnCommand);
                this.OnPropertyChanged(() => SaveHotKeyCommand);
                this.OnPropertyChanged(() => IniHotKeyCommand);
            }
        }

        /// <summary>
        /// Leaves the screen without saving key edits, but payment rows added or deleted earlier
        /// are already in the table. A new command instance is built on every read.
        /// </summary>
        public DelegateCommand ReturnCommand
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (IsEnableTip)
                    {
                        if (!CyMessageBox.Show("确定退出？", CyMessageBoxButton.OKCancel,
                             Shared.Language.Strings.Strings.Common_Confirm,
                            Shared.Language.Strings.Strings.Common_Cancel))
                        {
                            return;
                        }
                    }

                    GlobalContainer.Resolve<IRegionManager>().Regions["MainSecondRegion"].RemoveAll();
                });
            }
        }

        /// <summary>
        /// Parameters that are not a StatusKeyValueModel are ignored by CheckHotKeyIsExist.
        /// </summary>
        public DelegateCommand<object> CheckHotKeyIsExistCommand
        {
            get
            {
                return checkHotKeyIsExistCommand ??
                    new DelegateCommand<object>(CheckHotKeyIsExist);
            }
        }

        public DelegateCommand SaveHotKeyCommand
        {
            get
            {
                return saveHotKeyCommand ?? new DelegateCommand(SaveHotKey);
            }
        }

        /// <summary>
        /// Stores the text box's position in pos_Hotkeys, found by SignID, as the focus index. An
        /// id that is not found leaves the index unchanged.
        /// </summary>
        public DelegateCommand<MiveDorHotKeyTextBox> GetFocusCommand
        {
            get
            {
                return getFocusCommand ??
                    new DelegateCommand<MiveDorHotKeyTextBox>((t) =>
                   {
                       if (t != null)
                       {
                           int index = pos_Hotkeys.FindIndex(o => o.id == t.SignID);
                           if (index >= 0)
                           {
                               curentFocusTextBoxIndex = index;
                           }
                       }
                   });
            }
        }
        #region DelegateCommand

        /// <summary>
        /// A parameter that converts to true moves forward and anything else moves back, wrapping
        /// at both ends. With 5 cash and 3 business rows, maxIndex is 7: forward from 7 goes to 0,
        /// and back from 0 goes to 7.
        /// </summary>
        public DelegateCommand<String> NextSelectedCommand
        {
            get
            {
                return nextSelectedCommand ??
                    new DelegateCommand<String>((s) =>
                    {
                        if (cashListBox == null && bussListBox == null)
                        {
                            return;
                        }

                        // The upper bound spans both lists, matching the combined indexing in
                        // SetUIFocus.
                        int maxIndex = cashListBox.Items.Count + bussListBox.Items.Count - 1;

                        //根据传入的参数判断前进还是后退
                        if (s.ToBoolean())
                        {
                            if (++curentFocusTextBoxIndex > maxIndex)
                            {
                                curentFocusTextBoxIndex = 0;
                            }
                        }
                        else
                        {
                            if (--curentFocusTextBoxIndex < 0)
                            {
                                curentFocusTextBoxIndex = maxIndex;
                            }
                        }

                        SetUIFocus(curentFocusTextBoxIndex);
                    });
            }
        }
        #endregion

        #region DelegateCommand

        public DelegateCommand<ListBox> LoadCashAllTextBoxCommand
        {
            get
            {
                return loadCashAllTextBoxCommand ??
                    new DelegateCommand<ListBox>((o) =>
                    {
                        if (o == null)
                        {
                            return;
                        }

                        cashListBox = o;
                    });
            }
        }
        #endregion

        #region DelegateCommand

        /// <summary>
        /// Once the business list box arrives, focus is reapplied at the current index, because
        /// SetUIFocus needs both lists to map the index.
        /// </summary>
        public DelegateCommand<ListBox> LoadBussAllTextBoxCommand
        {
            get
            {
                return loadBussAllTextBoxCommand ??
                    new DelegateCommand<ListBox>((o) =>
                    {
                        if (o == null)
                        {
                            return;
                        }

                        bussListBox = o;
                        SetUIFocus(curentFocusTextBoxIndex);
                    });
            }
        }
        #endregion

        #region DelegateCommand

        /// <summary>
        /// Bound to RestoreSystemDefault, which wipes the table and reseeds it.
        /// </summary>
        public DelegateCommand IniHotKeyCommand
        {
            get
            {
                return iniHotKeyCommand ?? new DelegateCommand(RestoreSystemDefault);
            }
        }

        /// <summary>
        /// Built once and cached in its backing field, so the same instance is reused.
        /// </summary>
        public DelegateCommand AddPaymentHotKeyCommand
        {
            get
            {
                return addPaymentHotKeyCommand ?? (addPaymentHotKeyCommand = new DelegateCommand(
                    AddPaymentHotKey
                    ));
            }
        }

        public DelegateCommand<StatusKeyValueModel> DeletePaymentHotKeyCommand
        {
            get
            {
                return deletePaymentHotKeyCommand ?? (deletePaymentHotKeyCommand = new DelegateCommand<StatusKeyValueModel>(
                    DeletePaymentHotKey
                    ));
            }
        }

        /// <summary>
        /// Resets focus to the first cash row when the view reports it has loaded.
        /// </summary>
        public DelegateCommand LoadedCmd
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    this.curentFocusTextBoxIndex = 0;
                });
            }
        }

        #endregion

        #region 字段属性
        /// <summary>
        /// Static, so every instance of this view model shares one data-access object for the
        /// hotkey table.
        /// </summary>
        private static EntityBaseDAL<pos_hotkey_new> _hotKey = new EntityBaseDAL<pos_hotkey_new>();
        private readonly DispatcherService _dispatcherService;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Name of the TextBox that SetUIFocus looks for inside each list item's visual tree.
        /// </summary>
        private readonly string textboxName = "hotKeyTextBox";
        /// <summary>
        /// Pay signs in this set are never offered as custom payment candidates.
        /// </summary>
        private readonly HashSet<string> _fixedPayPmSigns = new HashSet<string>
        {
            "01", "02", "03", "04", "05", "10", "-999", "06"
        };

        private readonly DictionaryService _dictionaryService = new DictionaryService();
        private readonly PayConfigService _payConfigService = new PayConfigService();

        /// <summary>
        /// 快捷键默认信息字典
        /// </summary>
        private static readonly Dictionary<MivedorHotKeyType, CombinationHotKeyModel> _hotKeyIniDataDic = new Dictionary<MivedorHotKeyType, CombinationHotKeyModel>()
            {
                //前台收银
                { MivedorHotKeyType.B_Member,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.P_Coupon,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.电子卡券,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.储值卡,new CombinationHotKeyModel(1,Key.Delete,ModifierKeys.None)},
                { MivedorHotKeyType.产品提成,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.M_HangOrder,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.备注,new CombinationHotKeyModel(1,Key.U,ModifierKeys.Alt)},
                { MivedorHotKeyType.重打印,new CombinationHotKeyModel(1,Key.I,ModifierKeys.Alt)},
                { MivedorHotKeyType.小票预览,new CombinationHotKeyModel(1,Key.P,ModifierKeys.Alt)},
                { MivedorHotKeyType.账单选项,new CombinationHotKeyModel(1,Key.Y,ModifierKeys.Alt)},
                { MivedorHotKeyType.余数抹零,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.快捷收款,new CombinationHotKeyModel(1,Key.F12,ModifierKeys.None)},
                { MivedorHotKeyType.账单打印,new CombinationHotKeyModel(1,Key.F1,ModifierKeys.None)},
                { MivedorHotKeyType.当前时价,new CombinationHotKeyModel(1,Key.F2,ModifierKeys.None)},
                { MivedorHotKeyType.F3四舍五入拾元下转,new CombinationHotKeyModel(1,Key.F3,ModifierKeys.None)},
                { MivedorHotKeyType.F4下转抹零01舍0,new CombinationHotKeyModel(1,Key.F4,ModifierKeys.None)},
                { MivedorHotKeyType.原价,new CombinationHotKeyModel(1,Key.F5,ModifierKeys.None)},
                { MivedorHotKeyType.平推,new CombinationHotKeyModel(1,Key.F11,ModifierKeys.None)},
                { MivedorHotKeyType.PmSign48,new CombinationHotKeyModel(1,Key.W,ModifierKeys.Alt)},
                { MivedorHotKeyType.改价,new CombinationHotKeyModel(1,Key.A,ModifierKeys.Alt)},
                { MivedorHotKeyType.促销活动,new CombinationHotKeyModel(1,Key.H,ModifierKeys.Alt)},
                { MivedorHotKeyType.整单免单,new CombinationHotKeyModel(1,Key.F,ModifierKeys.Alt)},
                { MivedorHotKeyType.折扣修改金额,new CombinationHotKeyModel(1,Key.G,ModifierKeys.Alt)},
                { MivedorHotKeyType.退款,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.订单打印,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.修改订单,new CombinationHotKeyModel(1,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.下一条订单,new CombinationHotKeyModel(1,Key.Right,ModifierKeys.None)},
                { MivedorHotKeyType.上一条订单,new CombinationHotKeyModel(1,Key.Left,ModifierKeys.None)},
                //业务功能
                { MivedorHotKeyType.会员扫描,new CombinationHotKeyModel(2,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.操作员快捷菜单,new CombinationHotKeyModel(2,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.清台,new CombinationHotKeyModel(2,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.作废,new CombinationHotKeyModel(2,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.包场,new CombinationHotKeyModel(2,Key.None,ModifierKeys.None)},
                { MivedorHotKeyType.F10四舍五入拾元上转,new CombinationHotKeyModel(2,Key.F10,ModifierKeys.None)},
                { MivedorHotKeyType.加入会员,new CombinationHotKeyModel(2,Key.F6,ModifierKeys.None)},
                { MivedorHotKeyType.B_Order,new CombinationHotKeyModel(2,Key.F7,ModifierKeys.None)},
                { MivedorHotKeyType.打折,new CombinationHotKeyModel(2,Key.F8,ModifierKeys.None)},
                { MivedorHotKeyType.自选菜,new CombinationHotKeyModel(2,Key.F9,ModifierKeys.None)}
            };

        /// <summary>
        /// 快捷键集合
        /// </summary>
        public static List<pos_hotkey_new> pos_Hotkeys = new List<pos_hotkey_new>();
        /// <summary>
        /// 不可删除的按键
        /// </summary>
        private readonly Dictionary<int, int> _solidKeyDic = new Dictionary<int, int> {//不可删除的键
            { Key.Space.GetHashCode(),1},
            { Key.Delete.GetHashCode(),1},
            { Key.Left.GetHashCode(),1},
            { Key.Right.GetHashCode(),1}
        };
        /// <summary>
        /// 快捷键转义字典
        /// </summary>
        private readonly Dictionary<Key, string> _escapeKeyDic = new Dictionary<Key, string>()
            {
                {Key.Left,"←"},
                {Key.Right,"→"}
            };

        #endregion

        #region 方法

        /// <summary>
        /// 设置UI所指焦点
        /// </summary>
        /// <param name="index"></param>
        private void SetUIFocus(int index)
        {
            // Focusing needs the list boxes that the view supplies through the load commands.
            // Without them nothing happens.
            if (cashListBox == null && bussListBox == null)
            {
                return;
            }
            // Indexes outside the combined range of both lists are ignored.
            if (index > cashListBox.Items.Count + bussListBox.Items.Count - 1 || index < 0)
            {
                return;
            }
            // Indexes past the cash rows address the business list, offset by the cash count. With
            // 5 cash rows, index 6 becomes business row 1, and index 4 stays cash row 4.
            var listBox = index > cashListBox.Items.Count - 1 ? bussListBox : cashListBox;

            var rowIndex = index > cashListBox.Items.Count - 1 ? index - cashListBox.Items.Count : index;
            TextBox target = null;
            // ContainerFromIndex returns null when the item's container has not been generated,
            // for example before rendering. No focus is set in that case.
            ListBoxItem listBoxItem = listBox.ItemContainerGenerator.ContainerFromIndex(rowIndex) as ListBoxItem;
            if (listBoxItem == null)
            {
                return;
            }

            target = UiTreeUtil.FindVisualChildItem<TextBox>(listBoxItem, textboxName);

            if (target != null)
            {
                // Focus is applied later through the dispatcher, so it lands after any pending
                // layout work.
                _dispatcherService.BeginInvoke(() =>
                {
                    // The index assigned here is the combined index, before the list offset was
                    // taken off.
                    this.curentFocusTextBoxIndex = index;
                    target.Focus();
                });
            }
        }

        /// <summary>
        /// 检查按键不可删除
        /// </summary>
        /// <param name="keyInt"></param>
        /// <returns></returns>
        private bool CheckIsSolidKey(int keyInt)
        {
            // True only for the key codes listed in _solidKeyDic, which are Space, Delete, Left
            // and Right.
            return _solidKeyDic.IsNotNullAndEmpty() && _solidKeyDic.ContainsKey(keyInt) && _solidKeyDic[keyInt] == 1;
        }

        /// <summary>
        /// 按键转为需要显示的文本
        /// </summary>
        /// <param name="modifierKeys"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private string GetShowTxtByKey(ModifierKeys modifierKeys, Key key)
        {
            // Left and Right show as arrows so that SaveHotKey can map them back through the same
            // dictionary. Every other key goes through the helper's combined text.
            if (_escapeKeyDic.IsNotNullAndEmpty() && _escapeKeyDic.ContainsKey(key)) return _escapeKeyDic[key];
            return KeyboardInputHelper.ConbinKeysConvertString(modifierKeys, key);
        }

        /// <summary>
        /// Only works while shortcut keys are enabled. After an optional confirmation, it empties
        /// the table so that LoadHotkey finds no rows and reseeds the defaults. Custom payment rows
        /// are removed as well.
        /// </summary>
        public void RestoreSystemDefault()
        {
            if (!IsEnableShortcutKeys) return;
            if (IsEnableTip)
            {
                // The prompt text is looked up by its Chinese value with the "zh-CN" culture
                // passed explicitly.
                if (!CyMessageBox.Show(Shared.Language.Helper.LocalizationHelper.GetStringByValue("确定恢复为系统默认设置", "zh-CN"), CyMessageBoxButton.OKCancel,
                         Strings.Common_Confirm, Strings.Common_Cancel))
                {
                    return;
                }
            }

            _hotKey.DeleteAll();
            LoadHotkey();
            SetUIFocus(curentFocusTextBoxIndex);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Setting this to true also forces the tip on and attempts to focus row 0, which does
            // nothing until the list boxes arrive.
            IsEnableShortcutKeys = _dictionaryService.GetConfigBool("IsEnableShortcutKeys", false);
            IsEnableTip = _dictionaryService.GetConfigBool("IsEnableOperatorTip", false);
            // LoadHotkey resets IsEnableTip from GlobalObject.IsShowShortcutKey, so the config
            // value read on the line above does not survive it.
            LoadHotkey();
            if (AvailableCustomPayModes != null)
            {
                // Forces selection to the first candidate, replacing whatever selection the
                // refresh inside LoadHotkey kept.
                SelectedCustomPayMode = AvailableCustomPayModes.FirstOrDefault();
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Always true, so Prism reuses this instance for every navigation to the view.
            return true;
        }

        /// <summary>
        /// Leaving the view keeps the state in memory. Nothing is saved or reverted here.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        #endregion
    }
}
