/*
 * Shows the printer list page and keeps it in step with both the locally stored printers and the
 * cloud printers on the server. LoadCmdMthod clears PrinterList, appends the stored printers,
 * merges the server's cloud list when the global online flag is set, and then appends one plain
 * PrinterBaseModel that acts as the add entry. While the view is shown, a network status event
 * marks cloud printers online or offline, and on reconnect it starts a background resync. That
 * resync expects the add entry may already be last and inserts new printers before it. The
 * commands either navigate to other views through the region manager or act directly (test print,
 * delete), and the printer counts are kept by UpdatePrintCount.
 */
using Printer.Main.Service;
using Printer.Model.Printer;
using Printer.Model.Enums;
using Printer.Model;
using Prism.Events;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Cashier.Common.Event;
using Infrastructure.Interfaces;
using NLog.Fluent;
using Printer.Main.Models;
using Printer.Main.Models.Printer;
using Printer.Main.Views;
using Prism.Commands;
using System.Net.Http;
using Printer.Model.Other;
using Cashier.Common.Global;
using Shared.Util;
using Cashier.Common.Base;
using Brand = Printer.Model.Other.Brand;

namespace Printer.Main.ViewModels
{
    /// <summary>
    /// Prism view model for the printer page; the INavigationAware hooks attach the network status
    /// handler only while this view is the navigation target.
    /// </summary>
    public class PrinterViewModel : BaseViewModel, INavigationAware
    {
        #region Cmd 命令

        /// <summary>
        /// Each command property is assigned once in the constructor; the setters raise change
        /// notification so a binding would pick up a replaced command.
        /// </summary>
        private DelegateCommand _returnCommand;
        public DelegateCommand ReturnCommand
        {
            get => _returnCommand;
            set
            {
                if (Equals(_returnCommand, value))
                    return;
                _returnCommand = value;
                OnPropertyChanged(nameof(ReturnCommand));
            }
        }

        private DelegateCommandAsync<PrinterBaseModel> _testCommand;
        public DelegateCommandAsync<PrinterBaseModel> TestCommand
        {
            get => _testCommand;
            set
            {
                if (Equals(_testCommand, value))
                    return;
                _testCommand = value;
                OnPropertyChanged(nameof(TestCommand));
            }
        }


        private DelegateCommand<PrinterBaseModel> _setCommand;
        public DelegateCommand<PrinterBaseModel> SetCommand
        {
            get => _setCommand;
            set
            {
                if (Equals(_setCommand, value))
                    return;
                _setCommand = value;
                OnPropertyChanged(nameof(SetCommand));
            }
        }

        private DelegateCommand<PrinterBaseModel> _fixCommand;
        public DelegateCommand<PrinterBaseModel> FixCommand
        {
            get => _fixCommand;
            set
            {
                if (Equals(_fixCommand, value))
                    return;
                _fixCommand = value;
                OnPropertyChanged(nameof(FixCommand));
            }
        }

        private DelegateCommandAsync<PrinterBaseModel> _deleteCommand;
        public DelegateCommandAsync<PrinterBaseModel> DeleteCommand
        {
            get => _deleteCommand;
            set
            {
                if (Equals(_deleteCommand, value))
                    return;
                _deleteCommand = value;
                OnPropertyChanged(nameof(DeleteCommand));
            }
        }

        private DelegateCommand _addPrinterCommand;
        public DelegateCommand AddPrinterCommand
        {
            get => _addPrinterCommand;
            set
            {
                if (Equals(_addPrinterCommand, value))
                    return;
                _addPrinterCommand = value;
                OnPropertyChanged(nameof(AddPrinterCommand));
            }
        }

        private DelegateCommand _checkPrinterCommand;
        public DelegateCommand CheckPrinterCommand
        {
            get => _checkPrinterCommand;
            set
            {
                if (Equals(_checkPrinterCommand, value))
                    return;
                _checkPrinterCommand = value;
                OnPropertyChanged(nameof(CheckPrinterCommand));
            }
        }

        private DelegateCommand _managerStallCommand;
        public DelegateCommand ManagerStallCommand
        {
            get => _managerStallCommand;
            set
            {
                if (Equals(_managerStallCommand, value))
                    return;
                _managerStallCommand = value;
                OnPropertyChanged(nameof(ManagerStallCommand));
            }
        }

        private DelegateCommand _testPrintCommand;

        public DelegateCommand TestPrintCommand
        {
            get => _testPrintCommand;
            set
            {
                if (Equals(_testPrintCommand, value))
                    return;
                _testPrintCommand = value;
                OnPropertyChanged(nameof(TestPrintCommand));
            }
        }
        #endregion

        /// <summary>
        /// Count of printers reported online; in this class only UpdatePrintCount writes it.
        /// </summary>
        private int _UsingNumb;

        public int UsingNumb
        {
            get => _UsingNumb;
            set
            {
                if (_UsingNumb == value)
                    return;

                SetProperty(ref _UsingNumb, value);
            }
        }

        /// <summary>
        /// Offline count, derived in UpdatePrintCount as the total minus the online count.
        /// </summary>
        private int _UnUsingNumb;

        public int UnUsingNumb
        {
            get => _UnUsingNumb;
            set
            {
                if (_UnUsingNumb == value)
                    return;
                SetProperty(ref _UnUsingNumb, value);
            }
        }

        /// <summary>
        /// Visible only while UnUsingNumb is above zero; a zero or negative result collapses it.
        /// </summary>
        private System.Windows.Visibility _UnUsingShow;

        public System.Windows.Visibility UnUsingShow
        {
            get => _UnUsingShow;
            set
            {
                if (_UnUsingShow == value)
                    return;
                SetProperty(ref _UnUsingShow, value);
            }
        }

        private System.Windows.Visibility _UsingShow;

        public System.Windows.Visibility UsingShow
        {
            get => _UsingShow;
            set
            {
                if (_UsingShow == value)
                    return;
                SetProperty(ref _UsingShow, value);
            }
        }

        private int _TotalNumb;

        public int TotalNumb
        {
            get => _TotalNumb;
            set
            {
                if (_TotalNumb == value)
                    return;

                SetProperty(ref _TotalNumb, value);
            }
        }

        private bool _HasPrinter;

        public bool HasPrinter
        {
            get => _HasPrinter;
            set
            {
                if(_HasPrinter == value)
                    return;

                SetProperty(ref _HasPrinter, value);
            }
        }


        private List<Brand> BrandList;

        /// <summary>
        /// Holds real printers, which are subclasses, together with one plain PrinterBaseModel used
        /// as the add entry; the code tells them apart by exact runtime type, so no subclass is
        /// ever taken for the add entry.
        /// </summary>
        private ObservableCollection<PrinterBaseModel> _PrinterList = new ObservableCollection<PrinterBaseModel>();

        public ObservableCollection<PrinterBaseModel> PrinterList
        {
            get => _PrinterList;
            set
            {
                if (Equals(_PrinterList, value))
                    return;
                SetProperty(ref _PrinterList, value);
            }
        }

        /// <summary>
        /// Injected services kept for the view model's lifetime: the visual service reads and
        /// writes the stored printers, and the printer service is used for the server list and
        /// server deletes.
        /// </summary>
        private readonly IRegionManager _regionManager;
        private readonly PrinterVisualService _printerVisualService;
        private readonly PrinterService _printerService;
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="printerVisualService"></param>
        /// <param name="printerService"></param>
        /// <param name="toast"></param>
        public PrinterViewModel(IRegionManager regionManager, PrinterVisualService printerVisualService,
            PrinterService printerService, IEventAggregator eventAggregator, IToast toast) : base(toast)
        {
            _printerVisualService = printerVisualService;
            _printerService = printerService;
            _regionManager = regionManager;
            _eventAggregator = eventAggregator;

            ReturnCommand = new DelegateCommand(ReturnMethod);
            TestCommand = new DelegateCommandAsync<PrinterBaseModel>(TestPrintMethod);
            SetCommand = new DelegateCommand<PrinterBaseModel>(SetPrintMethod);
            DeleteCommand = new DelegateCommandAsync<PrinterBaseModel>(DeletePrinterAsync);
            AddPrinterCommand = new DelegateCommand(AddPrinterMethod);
            CheckPrinterCommand = new DelegateCommand(CheckPrinterMetod);
            FixCommand = new DelegateCommand<PrinterBaseModel>(FixMethod);
            ManagerStallCommand = new DelegateCommand(ManagerStallMethod);

            // Hands UpdatePrintCount to the visual service's PrinterChanged; apart from deletion,
            // this callback is the only way the shown code fills the counter properties.
            _printerVisualService.PrinterChanged(UpdatePrintCount);
        }

        /// <summary>
        /// Opens CheckPrinterView in PrinterMainRegion, the same region that the add, edit and
        /// stall views use and that ReturnMethod empties.
        /// </summary>
        private void CheckPrinterMetod() => _regionManager.RequestNavigate("PrinterMainRegion", "CheckPrinterView");

        /// <summary>
        /// Returning false tells Prism not to reuse this instance for a later navigation request,
        /// so each visit gets a fresh view model and list.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return false;
        }

        /// <summary>
        /// Pairs with the subscription in OnNavigatedTo, so a page that has been left stops
        /// reacting to network changes.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // 取消订阅网络状态变化事件
            _eventAggregator.GetEvent<CloudPrinterNetStatusChangeEvent>().Unsubscribe(OnNetStatusChanged);
        }

        /// <summary>
        /// Keeps the journal so ReturnMethod can clear the back history; the subscription made here
        /// is removed again in OnNavigatedFrom.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            ts = navigationContext.NavigationService.Journal;

            // 订阅网络状态变化事件
            _eventAggregator.GetEvent<CloudPrinterNetStatusChangeEvent>().Subscribe(OnNetStatusChanged);
        }

        /// <summary>
        /// 网络状态变化时更新云打印机状态
        /// </summary>
        /// <param name="isOnline">是否在线</param>
        private void OnNetStatusChanged(bool isOnline)
        {
            //更新所有云打印机的连接状态
            if (isOnline && PrinterList != null)//网络恢复，更新云打印机连接状态
            {
                // Cloud printers are shown online and their fix action is hidden before the server
                // confirms anything. The sync started afterwards is not awaited and then
                // overwrites each matched printer with the server's ConnectionStatus; its own
                // catch logs any failure, so the discarded task carries no fault.
                foreach (var printer in PrinterList)
                {
                    if (printer is CloudReceiptPrinter cloudPrinter)
                    {
                        cloudPrinter.Online = true;//假设网络恢复时，云打印机也在线
                        cloudPrinter.IsShowFix = false;
                    }
                }
                //异步从服务器刷新云打印机列表
                _ = Task.Run(async () => await SyncCloudPrintersFromServer());
            }
            else if (!isOnline)//网络断开，更新云打印机连接状态
            {
                // On disconnect every cloud printer is shown offline with its fix action, and no
                // server call is made.
                foreach (var printer in PrinterList)
                {
                    if (printer is CloudReceiptPrinter cloudPrinter)
                    {
                        cloudPrinter.Online = false;
                        cloudPrinter.IsShowFix = true;
                    }
                }
            }
        }

        private void QueryPrint()
        {
            // Appends to PrinterList without clearing it, so LoadCmdMthod must clear the list
            // first; stored printers keep the order the visual service returns them in.
            var list = _printerVisualService.GetAllPrinter();
            foreach (var p in list)
            {
                //云打印机离线状态处理
                if(p is CloudReceiptPrinter cloudPrinter)
                {
                    // A stored cloud printer's own online state is replaced by the global online
                    // flag, and its fix action shows exactly when that flag is false.
                    p.Online = GlobalData.Instance.IsOnline;
                    p.IsShowFix = !p.Online;
                }
                p.HasItem = false;
                //处理标签的大小
                if (p.IsLabelPrinter)
                {
                    // Label printers show their label size; for example, LabelWidth.Paper50_30
                    // gives "50*30". Receipt printers show their paper width, and a printer that
                    // is neither keeps whatever PagerWidthText it already has.
                    p.PagerWidthText = GetLableWidthStr(p.LabelWidth);
                }
                else
                {
                    if (p is ReceiptPrinterBase receiptPrinterBase)
                    {
                        p.PagerWidthText = GetPaperWidthStr(receiptPrinterBase.PaperWidth);
                    }
                }
                _logger.Info($"是否标签打印:{p.IsLabelPrinter},打印机名称:{p.ShowName },品牌:{p.BrandName}");
                PrinterList.Add(p);
            }
        }

        /// <summary>
        /// The order matters: clear, then stored printers, then the server merge only when online,
        /// then the add entry last. Because the merge runs before the add entry exists, its inserts
        /// simply append; a later resync from the network event inserts before the add entry
        /// instead. When offline, stored cloud printers stay as loaded.
        /// </summary>
        public override async Task LoadCmdMthod()
        {
            PrinterList.Clear();  // 清空后统一处理
            QueryPrint();

            //云打印机
            // 如果有网络，从服务器同步云打印机数据（以服务器数据为准）
            if (GlobalData.Instance.IsOnline)//在线模式，触发一次云打印机列表同步
            {
                await SyncCloudPrintersFromServer();
            }

            // Add按钮始终在列表最后
            PrinterList.Add(new PrinterBaseModel());
        }

        /// <summary>
        /// 从服务器同步云打印机列表
        /// </summary>
        private async Task SyncCloudPrintersFromServer()
        {
            try
            {
                // Three outcomes: null aborts and leaves local data untouched, an empty list
                // removes every local cloud printer, and anything else is merged by serial number.
                // The outer catch logs any exception, including one from the service call.
                var cloudPrinters = await _printerService.GetPrinterList();
                if (cloudPrinters == null)
                {
                    _logger?.Warn("从服务器获取云打印机列表为 null，取消同步。");
                    return;
                }

                // 如果服务器返回为空列表，视为服务器上无云打印机，清理本地遗留的云打印机
                if (cloudPrinters.Count == 0)
                {
                    var removedCount = 0;
                    // 遍历当前列表，删除所有 CloudReceiptPrinter（从本地与服务器同步状态视为不存在）
                    try
                    {
                        // The ToList snapshot is needed because the loop removes from PrinterList,
                        // and removing while enumerating the live collection would throw. A
                        // printer leaves the list only when the local delete reports success, so a
                        // failed delete keeps it visible.
                        foreach (var printer in PrinterList.OfType<CloudReceiptPrinter>().ToList())
                        {
                            if (_printerVisualService.DelectPrinter(printer.Id))
                            {
                                PrinterList.Remove(printer);
                                removedCount++;
                                _logger?.Info($"本地云打印机已删除（服务器无记录）: SN={printer.CloudSn}, ID={printer.Id}, Name={printer.Name}");
                            }
                            else
                            {
                                _logger?.Warn($"本地云打印机删除失败: SN={printer.CloudSn}, ID={printer.Id}");
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This inner catch stops one failed removal from skipping the completion
                        // log; removedCount then holds only the deletions made before the error.
                        _logger?.Error("清理本地云打印机时发生错误: " + ex.Message);
                    }

                    _logger?.Info($"从服务器同步云打印机完成 - 服务器返回0个，已删除本地云打印机:{removedCount}");
                    return;
                }

                var updateCount = 0;
                var addCount = 0;
                var deleteCount = 0;

                // 更新本地已存在的云打印机
                foreach (var cloud in cloudPrinters)
                {
                    // Matching compares CloudSn with the server's DeviceSn. New printers are
                    // inserted into PrinterList inside this loop, so a serial listed twice by the
                    // server is added once and then updated on its second occurrence, provided the
                    // first insert succeeded.
                    var local = PrinterList.OfType<CloudReceiptPrinter>()
                        .FirstOrDefault(p => p.CloudSn == cloud.DeviceSn);

                    if (local != null)
                    {
                        // 存在则更新
                        UpdateCloudPrinterInfo(local, cloud);
                        // UpdateCloudPrinterInfo has already changed the in-memory object, so if
                        // the store update fails the list still shows the server values; only
                        // updateCount and the log differ.
                        if (_printerVisualService.UpdatePrinter(local))
                        {
                            updateCount++;
                            _logger?.Debug($"云打印机已更新: SN={cloud.DeviceSn}, ID={cloud.DeviceId}, Name={cloud.DeviceName}");
                        }
                        else
                        {
                            _logger?.Warn($"云打印机本地更新失败: SN={cloud.DeviceSn}, ID={cloud.DeviceId}");
                        }
                    }
                    else
                    {
                        // 不存在则新增，保持Add按钮在列表最后
                        var created = CreateCloudPrinterFromServer(cloud);
                        // Listed only when the local store insert succeeds, so the list and the
                        // store stay matched.
                        if (_printerVisualService.AddPrinter(created))
                        {
                            // Inserts before the add entry when it is last. For example, [L1, L2,
                            // add entry] has Count 3 with a plain PrinterBaseModel last, so index
                            // 2 gives [L1, L2, C, add entry]. Without the add entry, the printer
                            // is appended at Count.
                            var insertIndex = PrinterList.Count > 0 && PrinterList[PrinterList.Count - 1].GetType() == typeof(PrinterBaseModel)
                                ? PrinterList.Count - 1
                                : PrinterList.Count;
                            PrinterList.Insert(insertIndex, created);
                            addCount++;
                            _logger?.Debug($"云打印机已新增: SN={cloud.DeviceSn}, ID={cloud.DeviceId}, Name={cloud.DeviceName}");
                        }
                        else
                        {
                            _logger?.Warn($"云打印机本地新增失败: SN={cloud.DeviceSn}, ID={cloud.DeviceId}");
                        }
                    }
                }

                // 删除本地存在但服务器已不存在的云打印机
                try
                {
                    // Example: local cloud serials A and B, and the server returns B and C. B is
                    // updated, C is added, then this pass deletes A, and the log shows update 1,
                    // add 1, delete 1. Printers added just before carry their CloudSn, so they
                    // survive this pass.
                    var serverSnSet = new HashSet<string>(cloudPrinters.Select(s => s.DeviceSn));
                    foreach (var printer in PrinterList.OfType<CloudReceiptPrinter>().ToList())
                    {
                        // A local cloud printer with a null or empty CloudSn is always deleted
                        // here, because it can never match a server serial.
                        if (string.IsNullOrEmpty(printer.CloudSn) || !serverSnSet.Contains(printer.CloudSn))
                        {
                            // 尝试删除本地对应的云打印机
                            if (_printerVisualService.DelectPrinter(printer.Id))
                            {
                                PrinterList.Remove(printer);
                                deleteCount++;
                                _logger?.Info($"本地云打印机已删除: SN={printer.CloudSn}, ID={printer.Id}, Name={printer.Name}");
                            }
                            else
                            {
                                _logger?.Warn($"本地云打印机删除失败: SN={printer.CloudSn}, ID={printer.Id}");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    _logger?.Error("清理本地云打印机时发生错误: " + ex.Message);
                }

                _logger?.Info($"从服务器同步云打印机完成 - 总数:{cloudPrinters.Count}, 更新:{updateCount}, 新增:{addCount}, 删除:{deleteCount}");
            }
            catch (Exception ex)
            {
                _logger?.Error("从服务器同步云打印机列表失败: " + ex.Message);
            }
        }

        /// <summary>
        /// 更新云打印机信息
        /// </summary>
        private void UpdateCloudPrinterInfo(CloudReceiptPrinter cloudReceipt, QueryModelResp cloud)
        {
            // Refreshes an already matched printer in place. CloudSn is not reassigned because the
            // match guarantees it equals DeviceSn. Description gets an "SN:" prefix here, unlike
            // the bare serial set at creation, and BrandId, PaperLines and HasItem keep their
            // current values.
            cloudReceipt.Id = cloud.DeviceId;
            cloudReceipt.ModelId = cloud.ModelId;
            cloudReceipt.ModelName = cloud.ModelName;
            cloudReceipt.BrandName = cloud.BrandName;
            cloudReceipt.Name = cloud.DeviceName;
            var brand = _printerVisualService.GetSupportedBrands().FirstOrDefault(x => x.Name == cloud.BrandName);
            cloudReceipt.Description = $"SN:{cloud.DeviceSn}";
            cloudReceipt.ConnectStatus = cloud.ConnectionStatus;
            // Online only when ConnectionStatus equals 1; any other value counts as offline and
            // shows the fix action.
            cloudReceipt.Online = cloud.ConnectionStatus == 1;
            cloudReceipt.IsShowFix = !cloudReceipt.Online;
            cloudReceipt.Type = 3;
            // PaperWidth changes only when ToInt yields a positive number; a result of zero or
            // below keeps the current width.
            if (cloud.PaperWidth.ToInt() > 0)
            {
                cloudReceipt.PaperWidth = (PaperWidth)cloud.PaperWidth.ToInt();
            }
            cloudReceipt.CutWay = (CutWay)cloud.PaperCutType;

            // A negative LabelDirection leaves the current Direction unchanged.
            if (cloud.LabelDirection >= 0)
            {
                cloudReceipt.Direction = (PrintDirectionType)cloud.LabelDirection;
            }

            cloudReceipt.IsLabelPrinter = cloud.DeviceSubType == 2;
            cloudReceipt.ShowName = cloud.DeviceName;
            cloudReceipt.MatchDes = $"云打印机 - {cloud.DeviceSn}";
            // The width text is taken as is from PaperLenWid, not built by GetPaperWidthStr or
            // GetLableWidthStr as QueryPrint does for stored printers.
            cloudReceipt.PagerWidthText = cloud.PaperLenWid;
        }

        /// <summary>
        /// 从服务器数据创建云打印机对象
        /// </summary>
        private CloudReceiptPrinter CreateCloudPrinterFromServer(QueryModelResp cloud)
        {
            // Builds a printer from a server record, passing the serial to the constructor and
            // also to CloudSn, which the merge uses as its key.
            var cloudReceipt = new CloudReceiptPrinter(cloud.DeviceSn);
            cloudReceipt.Id = cloud.DeviceId;
            cloudReceipt.CloudSn = cloud.DeviceSn;
            cloudReceipt.ModelId = cloud.ModelId;
            cloudReceipt.ModelName = cloud.ModelName;
            cloudReceipt.BrandName = cloud.BrandName;
            var brand = _printerVisualService.GetSupportedBrands().FirstOrDefault(x => x.Name == cloud.BrandName);
            // BrandId comes from an exact brand-name match among the supported brands; with no
            // match it is 0.
            cloudReceipt.BrandId = brand?.BrandId ?? 0;
            cloudReceipt.Name = cloud.DeviceName;
            cloudReceipt.ShowName = cloud.DeviceName;
            cloudReceipt.Description = cloud.DeviceSn;
            cloudReceipt.ConnectStatus = cloud.ConnectionStatus;
            cloudReceipt.Online = cloud.ConnectionStatus == 1;
            cloudReceipt.IsShowFix = !cloudReceipt.Online;
            cloudReceipt.HasItem = false;
            cloudReceipt.Type = 3;
            if (cloud.PaperWidth.ToInt() > 0)
            {
                cloudReceipt.PaperWidth = (PaperWidth)cloud.PaperWidth.ToInt();
            }
            // PaperLines is set only when a printer is created; updates never change it.
            cloudReceipt.PaperLines = cloud.PaperLinesNum;
            cloudReceipt.CutWay = (CutWay)cloud.PaperCutType;

            if (cloud.LabelDirection >= 0)
            {
                cloudReceipt.Direction = (PrintDirectionType)cloud.LabelDirection;
            }

            cloudReceipt.IsLabelPrinter = cloud.DeviceSubType == 2;
            cloudReceipt.MatchDes = $"云打印机 - {cloud.DeviceSn}";
            cloudReceipt.PagerWidthText = cloud.PaperLenWid;
            return cloudReceipt;
        }

        private string GetLableWidthStr(LabelWidth label)
        {
            // Any LabelWidth not listed below falls back to "40*30", so every value still gives a
            // size string.
            var result = "40*30";
            switch (label)
            {
                case LabelWidth.Paper40_30:
                    result = "40*30";
                    break;

                case LabelWidth.Paper50_30:
                    result = "50*30";
                    break;
                case LabelWidth.Paper50_40:
                    result = "50*40";
                    break;
                case LabelWidth.Paper40_50:
                    result = "40*50";
                    break;
                case LabelWidth.Paper40_60:
                    result = "40*60";
                    break;
                case LabelWidth.Paper40_40:
                    result = "40*40";
                    break;
                case LabelWidth.Paper60_40:
                    result = "60*40";
                    break;
                default: break;
            }
            return result;
        }

        private string GetPaperWidthStr(PaperWidth paperWidth)
        {
            // Any PaperWidth not listed falls back to "80mm", the same text as Width80mm.
            var result = "80mm";
            switch (paperWidth)
            {
                case PaperWidth.Width58mm:
                    result = "58mm";

                    break;
                case PaperWidth.Width76mm:
                    result = "76mm";

                    break;
                case PaperWidth.Width80mm:
                    result = "80mm";

                    break;
                default: break;
            }
            return result;
        }

        /// <summary>
        /// 返回
        /// </summary>
        private void ReturnMethod()
        {
            // Clears the back history, empties PrinterMainRegion only when it holds views, then
            // closes MainSecondRegion.
            ts.Clear();
            var region = _regionManager.Regions["PrinterMainRegion"];
            if (region != null)
            {
                var vs = region.Views;
                if (vs != null && vs.Any())
                {
                    region.RemoveAll();
                }
            }
            _regionManager.CloseRegion("MainSecondRegion");
        }

        /// <summary>
        /// 添加打印机
        /// </summary>
        private void AddPrinterMethod()
        {
            // Opens AddPrinterView in PrinterMainRegion, the region that ReturnMethod empties.
            _regionManager.OpenRegin("PrinterMainRegion", "AddPrinterView");
        }

        /// <summary>
        /// 修复打印机
        /// </summary>
        private void FixMethod(PrinterBaseModel printerBase)
        {

            // For cloud printers, when the global flag says online, a modal PrinterNetworkOkView
            // is shown and nothing is navigated; ShowDialog blocks until it is closed.
            if (printerBase is CloudReceiptPrinter cloudReceipt)
            {

                if (GlobalData.Instance.IsOnline)
                {
                    var networkOk = new PrinterNetworkOkView();
                    networkOk.ShowDialog();
                    return;
                }
                // 避免重复打开相同身份的弹窗
                if (_regionManager.Regions.ContainsRegionWithName("MaskHost"))
                {
                    // An existing NetworkCheckView in MaskHost, found by type name, is made
                    // visible and activated again instead of being navigated to a second time.
                    var maskRegion = _regionManager.Regions["MaskHost"];
                    var existing = maskRegion.Views.FirstOrDefault(v => v.GetType().Name == "NetworkCheckView") as System.Windows.FrameworkElement;
                    if (existing != null)
                    {
                        existing.Visibility = System.Windows.Visibility.Visible;
                        maskRegion.ActivateWithParameters(existing, null);
                        return;
                    }
                }

                // Reached when MaskHost is missing or holds no NetworkCheckView.
                _regionManager.RequestNavigate("MaskHost", "NetworkCheckView");
                return;
            }

          
            // For other printers, only Id, ShowName and Type are copied into a PrinterSettingModel
            // and passed to FixPrinterView under the "Printer" key; the printer object itself is
            // not passed.
            var setVm = new PrinterSettingModel
            {
                Id = printerBase?.Id ?? 0,
                ShowName = printerBase.ShowName,
                Type = printerBase.Type
            };
            var parameters = new NavigationParameters
            {
                { "Printer", setVm }
            };
            _regionManager.OpenRegin("MaskHost", "FixPrinterView", parameters);
        }

        /// <summary>
        /// 管理档口
        /// </summary>
        private void ManagerStallMethod()
        {
            // Opens StallMainView in PrinterMainRegion with SourceFrom set to 1.
            _regionManager.RequestNavigate("PrinterMainRegion", "StallMainView", new NavigationParameters
            {
                {"SourceFrom",1 }
            });
        }

        /// <summary>
        /// 测试打印
        /// </summary>
        /// <param name="printerBaseModel"></param>
        private async Task TestPrintMethod(PrinterBaseModel printerBaseModel)
        {
            // Label printers need a selected template, and its position in LabelType is passed to
            // TestPrint as the template index; other printers always pass 0.
            if (printerBaseModel.IsLabelPrinter)
            {
                if (string.IsNullOrEmpty(printerBaseModel.SelectedLabelType))
                {
                    Toast.Show("请选择正确的标签模板");
                    return;
                }
                var index = printerBaseModel.LabelType.IndexOf(printerBaseModel.SelectedLabelType);
                _printerVisualService.TestPrint(printerBaseModel, index);
            }
            else
            {
                _printerVisualService.TestPrint(printerBaseModel, 0);
            }
        }

        /// <summary>
        /// 设置
        /// </summary>
        /// <param name="printerBaseModel"></param>
        private void SetPrintMethod(PrinterBaseModel printerBaseModel)
        {
            // Passes the listed printer object itself along with the Edit status, so
            // EditPrinterView works on the same instance shown in this list.
            var navigationParameters = new NavigationParameters
            {
                { "PrinterBase", printerBaseModel },
                {"PrintPageStatus", PrintPageStatus.Edit}
            };
            _regionManager.RequestNavigate("PrinterMainRegion", "EditPrinterView", navigationParameters);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="printer"></param>
        private async Task DeletePrinterAsync(PrinterBaseModel printer)
        {
            // A null argument returns before the confirmation dialog is shown.
            if (printer == null) return;

            // 确认对话框
            var result = System.Windows.MessageBox.Show(
                $"确定要删除此打印机吗?",
                "程提示",
                System.Windows.MessageBoxButton.YesNo,
                System.Windows.MessageBoxImage.Question);

            if (result != System.Windows.MessageBoxResult.Yes)
                return;

            try
            {
                // 删除服务器上的记录（如果是云打印机）
                if (printer is CloudReceiptPrinter)
                {
                    // Cloud printers are deleted on the server first; if the server reports
                    // failure, the method returns and the local record and list entry stay in
                    // place.
                    if (!await _printerService.DeletePrinterAsync(printer.Id))
                    {
                        Toast.Show("打印机删除失败(服务器同步失败)");
                        return;
                    }
                }

                // 删除本地打印机
                _printerVisualService.DelectPrinter(printer.Id);
                Toast.Show("打印机删除成功");

                PrinterList.Remove(printer);

                // The recount leaves out the add entry by exact type. Example: two remaining
                // printers with one online give UpdatePrintCount(1, 2), so UsingNumb is 1,
                // TotalNumb 2, UnUsingNumb 1 and UnUsingShow Visible.
                var printers = PrinterList.Where(p => p.GetType() != typeof(PrinterBaseModel)).ToList();
                UpdatePrintCount(printers.Count(p => p.Online), printers.Count);
            }
            catch (Exception ex)
            {
                _logger?.Error("删除打印机営误: " + ex.Message);
                Toast.Show("打印机删除失败");
            }
        }

        /// <summary>
        /// Sets the online and total counts and derives the offline count; for example, (3, 3)
        /// gives UnUsingNumb 0 and collapses UnUsingShow. It is called after a delete and through
        /// the visual service callback.
        /// </summary>
        private void UpdatePrintCount(int userCount, int totalCount)
        {
            UsingNumb = userCount;
            TotalNumb = totalCount;
            UnUsingNumb = totalCount - userCount;
            if (UnUsingNumb > 0)
            {
                UnUsingShow = System.Windows.Visibility.Visible;
            }
            else
            {
                UnUsingShow = System.Windows.Visibility.Collapsed;
            }
        }
    }
}
