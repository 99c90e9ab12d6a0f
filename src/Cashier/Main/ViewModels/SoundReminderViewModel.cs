/*
 * Collects reminder notices for a message overlay. Every navigation here builds one ReminderItem
 * from the "title", "content" and "msgType" parameters and appends it, and because
 * IsNavigationTarget returns true, the same instance keeps accumulating items. Each item is
 * dismissed by id through CloseItemCommand, or through GotoSetCommand, which first opens the sound
 * settings or the Computer folder depending on the item's type. Additions and removals run on the
 * application dispatcher under _lockObj, and removing the last item closes the "MessageRegion"
 * mask.
 */
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Cashier.Core.ViewModel;
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Prism.Commands;
using Prism.Regions;
using Cashier.Main.Models;
using Cashier.Main.Mask;
using Cashier.Common.Helper;
using System.Windows.Threading;

namespace Cashier.Main.ViewModels
{
    public class SoundReminderViewModel : BaseViewModel, INavigationAware
    {
        /// <summary>
        /// Guards Reminders while items are added and removed; both operations already run inside
        /// dispatcher callbacks.
        /// </summary>
        private readonly object _lockObj = new object();

        private readonly NavManager _navManager;
        public ObservableCollection<ReminderItem> Reminders { get; } = new ObservableCollection<ReminderItem>();
        public ICommand CloseItemCommand { get; }
        public ICommand GotoSetCommand { get; }

        public SoundReminderViewModel(IRegionManager regionManager,
            NavManager navManager, Prism.Events.IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            _navManager = navManager;
            CloseItemCommand = new DelegateCommand<string>(ExecuteCloseItem);
            GotoSetCommand = new DelegateCommand<string>(ExecuteGotoSetItem);
        }
        #region INavigationAware
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var parameters = navigationContext.Parameters;
            var item = new ReminderItem
            {
                Title = parameters.GetValue<string>("title"),
                Content = parameters.GetValue<string>("content"),
                MessageType = parameters.GetValue<ReminderType>("msgType")
            };
            AddItem(item);
        }
        #endregion
        private void AddItem(ReminderItem item)
        {
            // Invoke blocks until the UI thread has added the item, so the bound collection
            // changes on the thread that owns it; when there is no application or dispatcher, the
            // item is silently dropped.
            Application.Current?.Dispatcher?.Invoke(() =>
            {
                lock (_lockObj)
                {
                    Reminders.Add(item);
                }
            });
        }

        private void ExecuteCloseItem(string itemId)
        {
            RemoveItem(itemId);
        }
        private void ExecuteGotoSetItem(string itemId)
        {
            // An unknown id yields a null type, so neither settings window opens and RemoveItem
            // finds nothing to remove.
            var type = Reminders.FirstOrDefault(x => x.Id == itemId)?.MessageType;
            if (type == ReminderType.Sound)
            {
                VolumeControlHelper.OpenSoundSettings();
            }
            if (type == ReminderType.Disk)
            {
                OpenMyComputer();
            }
            RemoveItem(itemId);
        }


        private void RemoveItem(string id)
        {
            // A null or empty id is ignored before any dispatcher call is made.
            if (string.IsNullOrEmpty(id)) return;

            Application.Current?.Dispatcher?.Invoke(() =>
            {
                bool removed = false;

                lock (_lockObj)
                {
                    var item = Reminders.FirstOrDefault(x => x.Id == id);
                    if (item != null)
                    {
                        Reminders.Remove(item);
                        removed = true;
                    }
                }

                // The mask closes only when this call removed an item and left the list empty;
                // with two items, closing one keeps the overlay open, and closing the second
                // closes it.
                if (removed && !Reminders.Any())
                {
                    _navManager.CloseMask("MessageRegion");
                }
            });
        }
        /// <summary>
        /// 打开“我的电脑”中的硬盘管理区域
        /// </summary>
        public static void OpenMyComputer()
        {
            // The shell: protocol is tried first; if starting it throws, explorer.exe is launched
            // with a shell folder identifier instead, and a failure there propagates to the
            // caller.
            try
            {
                // 通过MyComputerFolder协议打开
                Process.Start(new ProcessStartInfo
                {
                    FileName = "shell:MyComputerFolder",
                    UseShellExecute = true
                });
            }
            catch (Exception)
            {
                // 备用方法：通过explorer.exe直接启动
                Process.Start("explorer.exe", "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}");
            }
        }
    }
}
