/*
 * Keeps the configured receipt and label printers in step between the ls_print_device table and
 * the in-memory Devices list, and turns print requests into per-printer send contexts. Rows are
 * mapped by connection type and method into printer models, each wrapped by
 * PrinterBusiness.CreateInstance; AddPrinter, UpdatePrinter and DelectPrinter change the table
 * first and touch Devices only when the SQL succeeds. Receipt rows become GB18030 byte payloads,
 * with images scaled, dithered to 1bpp and wrapped in an ESC/POS GS v 0 raster command.
 * Windows-driver printers get rendered content, and labels are grouped by column count; jobs are
 * queued on each device's ChannelTask, while test prints go straight through TestConsumeAsync.
 * Devices is filled only by InitPrinters and AddPrinter, and online counts go out through
 * PrinterAction on init, status updates, registration and USB arrival or removal.
 */
using HardwareDevice.Helper;
using Nefarius.Utilities.DeviceManagement.PnP;
using NLog;
using Printer.HardwareDevice.Helper;
using Printer.Main.Data;
using DBHelper = Printer.Main.Data.DBHelper;
using Printer.Main.Models.DB;
using Printer.Main.Models.Printer;
using Printer.Main.PrintTemplateBusiness;
using Printer.Main.Template.Receipt.Template;
using Printer.Model;
using Printer.Model.Enums;
using Printer.Model.Other;
using Printer.Service;
using Printer.Service.Abstract;
using Printer.Template.Business;
using Printer.Template.Helper;
using Printer.Template.Receipt;
using Printer.Template.Receipt.Template;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using static Printer.Main.Template.Receipt.Template.LabelPrintContent;
using PaperWidth = Printer.Model.Enums.PaperWidth;
using Printer.Core.Models.PrintTemplate;
using Image = System.Drawing.Image;
using System.Net.NetworkInformation;

namespace Printer.Main.Service
{
    public partial class PrinterVisualService : AbstractService
    {
        /// <summary>
        /// Run all SQL in this service; the constructor gives it no fallback, unlike the cloud
        /// printer service.
        /// </summary>
        private readonly DBHelper _dBHelper;
        /// <summary>
        /// Used only for cloud test prints; the constructor creates a default instance when none is
        /// passed, so it is never null after construction.
        /// </summary>
        private readonly CloudPrinterService _cloudPrinterService;
        /// <summary>
        /// May stay null; UpdateNetworkPrintList checks for that and returns an empty list instead
        /// of calling it.
        /// </summary>
        private readonly PrinterService _printerService;
        /// <summary>
        /// May stay null; ExecutePaymentReceipt calls it inside a try block, so a missing service
        /// ends up logged and returned as false.
        /// </summary>
        private readonly TemplateService _templateService;

        
        /// <summary>
        /// Only dBHelper is required; the other services are optional and handled as described on
        /// their fields.
        /// </summary>
        public PrinterVisualService(DBHelper dBHelper, CloudPrinterService? cloudPrinterService = null, PrinterService? printerService = null, TemplateService? templateService = null)
        {
            _dBHelper = dBHelper;
            _cloudPrinterService = cloudPrinterService ?? new ();
            _printerService = printerService;
            _templateService = templateService;

            // Starts the USB listener as part of construction; ListenUSB logs failures instead of
            // throwing, so a missing listener does not stop the service from being built.
            ListenUSB();
        }

        /// <summary>
        /// One ESC/POS content parser shared by every printer and every call; it builds receipt
        /// rows and the cash drawer command.
        /// </summary>
        PrintContentParse printContentParse = new PrintContentParse();
        /// <summary>
        /// Parser for GenericReceiptPrinter (Windows driver) receipts; its output goes into
        /// PrintContent rather than Data.
        /// </summary>
        WinPrintContentParse winPrintContentParse = new ();

        /// <summary>
        /// Label parser: Parse and OldParse give byte data, and ParseImage gives image content for
        /// Windows-driver label printers.
        /// </summary>
        LabelContentParse labelContentParse = new LabelContentParse();
        /// <summary>
        /// Live printer instances, one per configured row; Print, OpenCash, the IsExit checks and
        /// status counts all read this list.
        /// </summary>
        List<PrinterInstanceBase> Devices = new List<PrinterInstanceBase>();
        /// <summary>
        /// Instances created only for test printing printers that are not found in Devices; they
        /// stay open until ClearTestDevices closes them.
        /// </summary>
        List<PrinterInstanceBase> TestDevices = new List<PrinterInstanceBase>();

        /// <summary>
        /// 打印机状态的变更
        /// </summary>
        private Action<int, int> PrinterAction { get; set; }

        /// <summary>
        /// 打印线程初始化
        /// </summary>
        public bool InitPrinters()
        {
            // Builds one instance per stored row and appends it to Devices, then reports the
            // online and total counts.
            try
            {
                var devices = QueryPrint();
                if (devices != null)
                {
                    foreach (var item in devices)
                    {
                        Devices.Add(PrinterBusiness.CreateInstance(item));
                    }
                }

                // Reports (online, total); for example, three instances with two online send (2,
                // 3).
                PrinterAction?.Invoke(Devices.Count(t => t.Printer.Online), Devices.Count);

                return true;
            }
            catch (Exception)
            {
                // Any exception, such as an unknown brandId or an unparsable enum during mapping,
                // ends here; mapping runs before any Add, but if CreateInstance fails partway, the
                // instances added before it stay in Devices.
                return false;
            }
        }

        /// <summary>
        /// 根据模板类型查询启用中的模板
        /// </summary>
        /// <returns></returns>
        public PrintTemplate QueryPrintTemplateByIsUsing(int type)
        {
            // Starts from an empty template so that a query exception still returns an object; on
            // success the result is whatever SelectOne returns, and TestPrint treats null as no
            // enabled template.
            var todayTickets = new PrintTemplate();
            try
            {
                // templatePrintStatus = 1 marks the enabled template of the given TemplateType;
                // the type value is written into the SQL text.
                var sql = $"select * from ls_template_print where TemplateType = '{type}' and templatePrintStatus = 1";
                todayTickets = _dBHelper.SelectOne<PrintTemplate>(sql);
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so callers receive the empty template created
                // above.
                _logger.Error(e, $"查询模板数据类型 {type} 失败");
            }
            return todayTickets;
        }

        /// <summary>
        /// 读取所有打印机配置
        /// </summary>
        private List<PrinterBaseModel> QueryPrint()
        {
            // Reads every stored device row with no filter; each row becomes one printer model.
            var sql = "select * from ls_print_device";
            var list = _dBHelper.SelectList<PrintDevice>(sql);
            if (list != null)
            {
                // A null list from SelectList gives an empty list below, so callers always get a
                // list back.
                return ResponseToPrintModel(list);
            }
            return new List<PrinterBaseModel>();
        }

        /// <summary>
        /// 查询钱箱设置
        /// </summary>
        /// <returns></returns>
        public long? SelectedOpenPrinterId()
        {
            // The cash drawer printer is stored as a single key/value row, with key OpenCash, in
            // ls_print_dic.
            var sql = $"select value from ls_print_dic where key = 'OpenCash'";
            var sqlOpenCash = _dBHelper.SelectOne<string?>(sql);
            // No stored row means no default cash drawer printer, and OpenCash then does nothing
            // when called without an id.
            if (sqlOpenCash == null)
            {
                return null;
            }

            // The stored text is converted with the ToLong extension; UpdateOpenPrinter writes it
            // as the decimal form of the id.
            return sqlOpenCash.ToLong();
        }

        /// <summary>
        /// 更新钱箱
        /// </summary>
        /// <param name="id"></param>
        public void UpdateOpenPrinter(long id)
        {
            #region sql参数设置
            // Upsert: inserts the OpenCash row or overwrites its value, which requires key to
            // carry a uniqueness constraint for ON CONFLICT(key) to apply.
            var sql = $" INSERT INTO ls_print_dic(key, Value) " +
              $"VALUES('OpenCash', '{id}') " +
              $"ON CONFLICT(key) DO UPDATE " +
              $"SET Value = '{id}';";
            #endregion

            // Zero affected rows counts as failure: the SQL is logged and a toast tells the user
            // the save failed.
            if (_dBHelper.ExecuteNonQuery(sql) == 0)
            {
                _logger.Error(sql);
                Cashier.Common.Toast.Toast.Show("保存钱箱失败");
            }
        }

        /// <summary>
        /// 数据库查询对象映射
        /// </summary>
        /// <param name="DeviceList"></param>
        /// <returns></returns>
        public List<PrinterBaseModel> ResponseToPrintModel(List<PrintDevice> DeviceList)
        {
            // Brand names come from this fixed list; First throws when a row's brandId is not in
            // it, so with the list below, a stored brandId of 15 stops the whole mapping.
            var brandlists = GetSupportedBrands();
            List<PrinterBaseModel> printerBases = new List<PrinterBaseModel>();

            // Rows whose connectionType or connectionMethod match no case below are skipped
            // without error.
            foreach (var item in DeviceList)
            {
                // Per the case labels, connectionType 1 is local, 2 network, 3 cloud and 4
                // Bluetooth; connectionMethod picks the local port kind.
                switch (item.connectionType)
                {
                    case 1://本机
                        // Local methods: 1 USB, 2 serial, 3 parallel, 4 built-in, 5 Windows
                        // driver.
                        switch (item.connectionMethod)
                        {
                            case 1://USB打印机
                                USBReceiptPrinter uSBReceiptPrinter = new USBReceiptPrinter();
                                uSBReceiptPrinter.Id = item.id;
                                uSBReceiptPrinter.Name = item.deviceName;
                                uSBReceiptPrinter.ShowName = item.deviceName;
                                uSBReceiptPrinter.Type = 1;
                                // devicePrintWidth is stored as the numeric text of the enum; the
                                // cast does no range check, so any integer becomes a PaperWidth
                                // value.
                                uSBReceiptPrinter.PaperWidth = (PaperWidth)Convert.ToInt32(item.devicePrintWidth);
                                uSBReceiptPrinter.PaperLines = item.paperLinesNum;
                                uSBReceiptPrinter.CutWay = (CutWay)item.paperCutType;
                                uSBReceiptPrinter.Sweet = item.sweet;
                                uSBReceiptPrinter.BrandId = item.brandId;
                                uSBReceiptPrinter.BrandName = brandlists.First(t => t.BrandId == item.brandId).Name;

                                // usbDeviceId is stored as "VID/PID/SN", as written by
                                // PrinterBaseModelToCyPrintDevice; "A/B/C" gives VID A, PID B and
                                // SNO C.
                                string VID_PID_SN = item.usbDeviceId;
                                // Any other number of parts leaves VID, PID and SNO unset instead
                                // of failing.
                                if (VID_PID_SN.Split('/').Count() == 3)
                                {
                                    uSBReceiptPrinter.VID = VID_PID_SN.Split('/')[0];
                                    uSBReceiptPrinter.PID = VID_PID_SN.Split('/')[1];
                                    uSBReceiptPrinter.SNO = VID_PID_SN.Split('/')[2];
                                }

                                // deviceSubType 2 means label printer; the reverse mapping writes
                                // 2 for label printers and 1 otherwise.
                                uSBReceiptPrinter.IsLabelPrinter = Convert.ToBoolean(item.deviceSubType == 2);
                                // paperLenWid may hold "width#height" or a single value, and only
                                // the first part feeds LabelWidth; "3#2" parses "3". Enum.Parse
                                // accepts the numeric text that the reverse mapping stores.
                                var USBparts = item.paperLenWid.Split('#');
                                if (USBparts.Length > 1)
                                {
                                    uSBReceiptPrinter.LabelWidth = (LabelWidth)Enum.Parse(typeof(LabelWidth), USBparts[0]);
                                }
                                else
                                {
                                    uSBReceiptPrinter.LabelWidth = (LabelWidth)Enum.Parse(typeof(LabelWidth), item.paperLenWid);
                                }
                                // The stored int is turned into text and parsed back, so numeric
                                // values map to the enum member with that number.
                                uSBReceiptPrinter.Direction = (PrintDirectionType)Enum.Parse(typeof(PrintDirectionType), item.labelDirection.ToString());
                                uSBReceiptPrinter.PrintColumn = item.printColumn;
                                printerBases.Add(uSBReceiptPrinter);
                                break;
                            case 2://串口打印机
                                // For serial printers the port name is kept in the bluetoothName
                                // column and RateBit in usbDeviceId, matching the reverse mapping.
                                COMReceiptPrinter cOMReceiptPrinter = new COMReceiptPrinter();
                                cOMReceiptPrinter.Id = item.id;
                                cOMReceiptPrinter.ShowName = item.deviceName;
                                cOMReceiptPrinter.COM = item.bluetoothName;
                                cOMReceiptPrinter.BrandId = item.brandId;
                                cOMReceiptPrinter.BrandName = brandlists.First(t => t.BrandId == item.brandId).Name;
                                // Convert.ToInt32 throws on non-numeric text, which aborts the
                                // whole mapping.
                                cOMReceiptPrinter.RateBit = Convert.ToInt32(item.usbDeviceId);
                                cOMReceiptPrinter.PaperWidth = (PaperWidth)Convert.ToInt32(item.devicePrintWidth);
                                cOMReceiptPrinter.PaperLines = item.paperLinesNum;
                                cOMReceiptPrinter.CutWay = (CutWay)item.paperCutType;
                                cOMReceiptPrinter.Sweet = item.sweet;
                                cOMReceiptPrinter.PrintColumn = item.printColumn;
                                printerBases.Add(cOMReceiptPrinter);
                                break;
                            case 3://并口打印机
                                // The parallel port name, kept in bluetoothName, goes into the
                                // constructor; this case sets no label fields.
                                LPTReceiptPrinter lPTReceiptPrinter = new LPTReceiptPrinter(item.bluetoothName);
                                lPTReceiptPrinter.Id = item.id;
                                lPTReceiptPrinter.ShowName = item.deviceName;
                                lPTReceiptPrinter.BrandId = item.brandId;
                                lPTReceiptPrinter.BrandName = brandlists.First(t => t.BrandId == item.brandId).Name;
                                lPTReceiptPrinter.PaperWidth = (PaperWidth)Convert.ToInt32(item.devicePrintWidth);
                                lPTReceiptPrinter.PaperLines = item.paperLinesNum;
                                lPTReceiptPrinter.CutWay = (CutWay)item.paperCutType;
                                lPTReceiptPrinter.Sweet = item.sweet;
                                lPTReceiptPrinter.PrintColumn = item.printColumn;
                                printerBases.Add(lPTReceiptPrinter);
                                break;
                            case 4://内置打印机
                                // bluetoothName holds the driver name, which the reverse mapping
                                // writes from DriverName.
                                BuiltReceiptPrinter builtReceiptPrinter = new BuiltReceiptPrinter(item.bluetoothName);
                                builtReceiptPrinter.Id = item.id;
                                builtReceiptPrinter.ShowName = item.deviceName;
                                builtReceiptPrinter.PaperWidth = (PaperWidth)Convert.ToInt32(item.devicePrintWidth);
                                builtReceiptPrinter.PaperLines = item.paperLinesNum;
                                builtReceiptPrinter.CutWay = (CutWay)item.paperCutType;
                                builtReceiptPrinter.BrandId = item.brandId;
                                builtReceiptPrinter.IsLabelPrinter = Convert.ToBoolean(item.deviceSubType == 2);
                                builtReceiptPrinter.BrandName = brandlists.First(t => t.BrandId == item.brandId).Name;
                                builtReceiptPrinter.Direction = (PrintDirectionType)Enum.Parse(typeof(PrintDirectionType), item.labelDirection.ToString());
                                builtReceiptPrinter.Sweet = item.sweet;
                                builtReceiptPrinter.PrintColumn = item.printColumn;
                                printerBases.Add(builtReceiptPrinter);
                                break;
                            case 5://win打印机
                                // Windows-driver printers also take their driver name from
                                // bluetoothName; label settings are copied so label printing can
                                // go through the driver.
                                var win = new GenericReceiptPrinter(item.bluetoothName);
                                win.Id = item.id;
                                win.ShowName = item.deviceName;
                                win.PaperWidth = (PaperWidth)Convert.ToInt32(item.devicePrintWidth);
                                win.PaperLines = item.paperLinesNum;
                                win.CutWay = (CutWay)item.paperCutType;
                                win.BrandId = item.brandId;
                                win.IsLabelPrinter = Convert.ToBoolean(item.deviceSubType == 2);
                                win.BrandName = brandlists.First(t => t.BrandId == item.brandId).Name;
                                win.Direction = (PrintDirectionType)Enum.Parse(typeof(PrintDirectionType), item.labelDirection.ToString());
                                win.Sweet = item.sweet;
                                win.PrintColumn = item.printColumn;
                                printerBases.Add(win);
                                break;
                        }
                        break;
                    case 2://网络
                        // The IP address is passed to the constructor and also set on Ip, which
                        // the reverse mapping writes to both bluetoothName and deviceIp.
                        var networkReceiptPrinter = new NetWorkReceiptPrinter(item.deviceIp);
                        networkReceiptPrinter.Id = item.id;
                        networkReceiptPrinter.ShowName = item.deviceName;
                        networkReceiptPrinter.Ip = item.deviceIp;
                        networkReceiptPrinter.PaperWidth = (PaperWidth)Convert.ToInt32(item.devicePrintWidth);
                        networkReceiptPrinter.PaperLines = item.paperLinesNum;
                        networkReceiptPrinter.CutWay = (CutWay)item.paperCutType;
                        networkReceiptPrinter.BrandId = item.brandId;
                        networkReceiptPrinter.BrandName = brandlists.First(t => t.BrandId == item.brandId).Name;
                        networkReceiptPrinter.IsLabelPrinter = Convert.ToBoolean(item.deviceSubType == 2);
                        var parts = item.paperLenWid.Split('#');
                        if (parts.Length > 1)
                        {
                            networkReceiptPrinter.LabelWidth = (LabelWidth)Enum.Parse(typeof(LabelWidth), parts[0]);
                        }
                        else
                        {
                            networkReceiptPrinter.LabelWidth = (LabelWidth)Enum.Parse(typeof(LabelWidth), item.paperLenWid);
                        }
                        networkReceiptPrinter.Direction = (PrintDirectionType)Enum.Parse(typeof(PrintDirectionType), item.labelDirection.ToString());
                        networkReceiptPrinter.Sweet = item.sweet;
                        networkReceiptPrinter.PrintColumn = item.printColumn;
                        printerBases.Add(networkReceiptPrinter);
                        break;
                    case 3://云
                        // Cloud printers are addressed by serial number, take their brand name
                        // from the stored row rather than the brand list, and are marked online
                        // because no local status check applies.
                        CloudReceiptPrinter cloudReceiptPrinter = new CloudReceiptPrinter(item.deviceSn);
                        cloudReceiptPrinter.Id = item.id;
                        cloudReceiptPrinter.ShowName = item.deviceName;
                        cloudReceiptPrinter.PaperWidth = (PaperWidth)Convert.ToInt32(item.devicePrintWidth);
                        cloudReceiptPrinter.PaperLines = item.paperLinesNum;
                        cloudReceiptPrinter.CutWay = (CutWay)item.paperCutType;
                        cloudReceiptPrinter.CloudSn = item.deviceSn;
                        cloudReceiptPrinter.BrandId = item.brandId;
                        cloudReceiptPrinter.BrandName = item.BrandName;
                        cloudReceiptPrinter.Online = true;
                        cloudReceiptPrinter.Sweet = item.sweet;
                        cloudReceiptPrinter.PrintColumn = item.printColumn;
                        printerBases.Add(cloudReceiptPrinter);
                        break;
                    case 4://蓝牙
                        // Bluetooth printers need both the device name and the serial; the reverse
                        // mapping stores the serial in deviceSn.
                        var bluePrinter = new BlueReceiptPrinter(item.bluetoothName, item.deviceSn);
                        bluePrinter.Id = item.id;
                        bluePrinter.ShowName = item.deviceName;
                        bluePrinter.Name = item.bluetoothName;
                        bluePrinter.PaperLines = item.paperLinesNum;
                        bluePrinter.CutWay = (CutWay)item.paperCutType;
                        bluePrinter.Description = item.bluetoothName;
                        bluePrinter.PaperWidth = (PaperWidth)Convert.ToInt32(item.devicePrintWidth);
                        bluePrinter.IsLabelPrinter = Convert.ToBoolean(item.deviceSubType == 2);
                        var partBlues = item.paperLenWid.Split('#');
                        if (partBlues.Length > 1)
                        {
                            bluePrinter.LabelWidth = (LabelWidth)Enum.Parse(typeof(LabelWidth), partBlues[0]);
                        }
                        else
                        {
                            bluePrinter.LabelWidth = (LabelWidth)Enum.Parse(typeof(LabelWidth), item.paperLenWid);
                        }
                        bluePrinter.Direction = (PrintDirectionType)Enum.Parse(typeof(PrintDirectionType), item.labelDirection.ToString());
                        bluePrinter.BrandId = item.brandId;
                        bluePrinter.BrandName = brandlists.First(t => t.BrandId == item.brandId).Name;
                        bluePrinter.Sweet = item.sweet;
                        bluePrinter.PrintColumn = item.printColumn;
                        printerBases.Add(bluePrinter);
                        break;
                }
            }
            // The list has at most one model per input row, in table order.
            return printerBases;
        }

        /// <summary>
        /// PrinterBaseModel转PrintDevice
        /// </summary>
        private PrintDevice PrinterBaseModelToCyPrintDevice(PrinterBaseModel printer)
        {
            // Reverse of ResponseToPrintModel: flattens a model into a table row, reusing
            // bluetoothName for port, driver, IP or serial depending on the printer kind.
            PrintDevice cYPrinter = new PrintDevice();
            cYPrinter.id = printer.Id;
            cYPrinter.bluetoothName = printer.Name;
            // Type and Connet are written as connectionType and connectionMethod, so they must use
            // the same codes that ResponseToPrintModel switches on.
            cYPrinter.connectionType = printer.Type;
            cYPrinter.connectionMethod = (int)printer.Connet;
            cYPrinter.deviceName = printer.ShowName;
            // Paper, cut and label fields are written only for ReceiptPrinterBase models; other
            // models keep the PrintDevice defaults for them.
            if (printer is ReceiptPrinterBase receiptPrinterBase)
            {
                if (printer is USBReceiptPrinter usbReceiptPrinter)
                {
                    // Joined with "/" so that ResponseToPrintModel can split it back into exactly
                    // three parts.
                    cYPrinter.usbDeviceId = $"{usbReceiptPrinter.VID}/{usbReceiptPrinter.PID}/{usbReceiptPrinter.SNO}";
                    cYPrinter.deviceSubType = printer.IsLabelPrinter ? 2 : 1;
                    // Both paperLenWid and deviceSubType set here are overwritten below for every
                    // ReceiptPrinterBase, so the later numeric form is what gets stored.
                    cYPrinter.paperLenWid = receiptPrinterBase.LabelWidth.ToString();
                }
                else if (printer is BuiltReceiptPrinter builtReceiptPrinter)
                {
                    cYPrinter.bluetoothName = builtReceiptPrinter.DriverName;
                }
                else if (printer is COMReceiptPrinter comReceiptPrinter)
                {
                    cYPrinter.bluetoothName = comReceiptPrinter.COM;
                    cYPrinter.usbDeviceId = comReceiptPrinter.RateBit.ToString();
                }
                else if (printer is LPTReceiptPrinter lPTReceiptPrinter)
                {
                    cYPrinter.bluetoothName = lPTReceiptPrinter.LPT;
                }
                else if (printer is CloudReceiptPrinter cloudReceiptPrinter)
                {
                    cYPrinter.bluetoothName = cloudReceiptPrinter.CloudSn;
                    cYPrinter.deviceSn = cloudReceiptPrinter.CloudSn;
                    cYPrinter.modelId = cloudReceiptPrinter.ModelId;
                }
                else if (printer is NetWorkReceiptPrinter networkReceiptPrinter)
                {
                    cYPrinter.bluetoothName = networkReceiptPrinter.Ip;
                    cYPrinter.deviceIp = networkReceiptPrinter.Ip;
                }
                else if (printer is BlueReceiptPrinter)
                {
                    var blueReceiptPrinter = (BlueReceiptPrinter)printer;
                    cYPrinter.deviceSn = blueReceiptPrinter.BluetoothSn;
                    // Bluetooth rows store "IsLabelPrinter#DPI" in deviceIp, for example
                    // "True#203"; ResponseToPrintModel does not read this column for Bluetooth
                    // printers.
                    cYPrinter.deviceIp = $"{blueReceiptPrinter.IsLabelPrinter}#{blueReceiptPrinter.DPI}";
                }
                else if (printer is GenericReceiptPrinter)
                {
                    var win = (GenericReceiptPrinter)printer;
                    cYPrinter.bluetoothName = win.DriverName;
                }

                // Stored as numeric text so that Convert.ToInt32 in ResponseToPrintModel can read
                // it back.
                cYPrinter.devicePrintWidth = Convert.ToInt32(receiptPrinterBase.PaperWidth).ToString();
                // Writes the enum's number, such as "2", which Enum.Parse in ResponseToPrintModel
                // accepts and turns back into the same member.
                cYPrinter.paperLenWid = $"{(int)printer.LabelWidth}";
                cYPrinter.paperLinesNum = receiptPrinterBase.PaperLines;
                cYPrinter.paperCutType = (int)receiptPrinterBase.CutWay;
                cYPrinter.deviceSubType = printer.IsLabelPrinter ? 2 : 1;
            }

            // Fields common to all printer kinds, written whether or not the model is a
            // ReceiptPrinterBase.
            cYPrinter.brandId = printer.BrandId;
            cYPrinter.BrandName = printer.BrandName;
            cYPrinter.labelDirection = (int)printer.Direction;
            cYPrinter.sweet = printer.Sweet;
            cYPrinter.printColumn = printer.PrintColumn;
            return cYPrinter;
        }

        /// <summary>
        /// 添加打印机
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public bool AddPrinter(PrinterBaseModel printer)
        {
            // Saves the printer, and on success adds a live instance for it; any exception gives
            // false with nothing added to Devices.
            try
            {
                var db = PrinterBaseModelToCyPrintDevice(printer);
                // Parameterised insert; the id comes from the caller's model and is not generated
                // by the database.
                string? sql = "INSERT INTO ls_print_device (id,deviceName, deviceSn, deviceType, deviceSubType, " +
                    "connectionType,connectionMethod,modelId, brandId,brandName,deviceIp,usbDeviceId,devicePrintWidth," +
                    "paperLenWid,paperCutType, paperLinesNum,bluetoothName,labelDirection,sweet,printColumn) VALUES (@id," +
                    "@deviceName,@deviceSn,@deviceType,@deviceSubType,@connectionType,@connectionMethod," +
                    "@modelId,@brandId,@brandName," +
                    "@deviceIp,@usbDeviceId,@devicePrintWidth,@paperLenWid,@paperCutType,@paperLinesNum," +
                    "@bluetoothName,@labelDirection,@sweet,@printColumn); ";
                // Null strings are replaced by empty strings, so no text column is inserted as
                // NULL; UpdatePrinter passes its values unchanged.
                var param = new
                {
                    db.id,
                    deviceName = db.deviceName ?? string.Empty,
                    deviceSn = db.deviceSn ?? string.Empty,
                    db.deviceType,
                    db.deviceSubType,
                    db.connectionType,
                    db.connectionMethod,
                    db.modelId,
                    db.brandId,
                    brandName = db.BrandName ?? string.Empty,
                    deviceIp = db.deviceIp ?? string.Empty,
                    usbDeviceId = db.usbDeviceId ?? string.Empty,
                    devicePrintWidth = db.devicePrintWidth ?? string.Empty,
                    paperLenWid = db.paperLenWid ?? string.Empty,
                    db.paperCutType,
                    db.paperLinesNum,
                    bluetoothName = db.bluetoothName ?? string.Empty,
                    db.labelDirection,
                    db.sweet,
                    db.printColumn
                };

                // Only exactly one affected row adds an instance, which keeps Devices in step with
                // the table.
                if (_dBHelper.ExecuteNonQuery(sql, param) == 1)
                {
                    Devices.Add(PrinterBusiness.CreateInstance(printer));
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                // Exceptions from mapping, SQL or instance creation end here as false; the row may
                // already be inserted if CreateInstance was what failed.
                return false;
            }

        }

        /// <summary>
        /// 删除打印机
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool DelectPrinter(long id)
        {
            // The id is a long, so only digits reach the SQL text.
            var sql = $"DELETE FROM ls_print_device WHERE id = {id}";
            if (_dBHelper.ExecuteNonQuery(sql) == 1)
            {
                // The instance is closed before it is removed so that its connection is released
                // along with the row.
                var device = Devices.FirstOrDefault(t => t.Printer.Id == id);
                device.Close();
                Devices.Remove(device);
            }
            else
            {
                // No deleted row, such as for an unknown id, leaves Devices unchanged.
                return false;
            }

            return true;
        }

        /// <summary>
        /// 更新打印机
        /// </summary>
        /// <param name="printer"></param>
        /// <returns></returns>
        public bool UpdatePrinter(PrinterBaseModel printer)
        {
            try
            {
                // Writes every column from the mapped model; unlike AddPrinter, null strings are
                // passed through as they are.
                var db = PrinterBaseModelToCyPrintDevice(printer);
                var sql = "UPDATE ls_print_device SET deviceName = @deviceName, " +
                          "deviceSn = @deviceSn, deviceType = @deviceType, " +
                          "deviceSubType = @deviceSubType, connectionType = @connectionType, connectionMethod = @connectionMethod, " +
                          "modelId = @modelId, brandId = @brandId, brandName = @brandName, deviceIp = @deviceIp, " +
                          "usbDeviceId = @usbDeviceId, devicePrintWidth = @devicePrintWidth, paperLenWid = @paperLenWid, " +
                          "paperCutType = @paperCutType, paperLinesNum = @paperLinesNum, bluetoothName = @bluetoothName, " +
                          "labelDirection = @labelDirection, sweet = @sweet, printColumn = @printColumn WHERE id = @id;";
                var param = new
                {
                    db.id,
                    db.deviceName,
                    db.deviceSn,
                    db.deviceType,
                    db.deviceSubType,
                    db.connectionType,
                    db.connectionMethod,
                    db.modelId,
                    db.brandId,
                    brandName = db.BrandName,
                    db.deviceIp,
                    db.usbDeviceId,
                    db.devicePrintWidth,
                    db.paperLenWid,
                    db.paperCutType,
                    db.paperLinesNum,
                    db.bluetoothName,
                    db.labelDirection,
                    db.sweet,
                    db.printColumn
                };
                if (_dBHelper.ExecuteNonQuery(sql, param) == 1)
                {
                    // Only the model on the existing instance is replaced; no new instance is
                    // created, and a missing instance still returns true.
                    var device = Devices.FirstOrDefault(t => t.Printer.Id == printer.Id);
                    if (device != null)
                    {
                        device.Printer = printer;
                    }
                    return true;
                }

                // Zero affected rows, for example an id not in the table, returns false and leaves
                // Devices alone.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 判断是否存在该usb打印机
        /// </summary>
        /// <param name="SNO"></param>
        /// <returns></returns>
        public bool IsExitUSBPrinter(string SNO)
        {
            // Checks only the live Devices list, not the table, and matches USB printers on serial
            // number alone.
            foreach (var item in Devices)
            {
                if (item.Printer is USBReceiptPrinter usb && usb.SNO == SNO)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否存在该COM打印机
        /// </summary>
        /// <param name="COM"></param>
        /// <returns></returns>
        public bool IsExitCOMPrinter(string COM)
        {
            // Matches serial printers on port name as stored in COM.
            foreach (var item in Devices)
            {
                if (item.Printer is COMReceiptPrinter com && com.COM == COM)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否存在该并行口打印机
        /// </summary>
        /// <param name="LPT"></param>
        /// <returns></returns>
        public bool IsExitLPLPrinter(string LPT)
        {
            // Matches parallel printers on port name.
            foreach (var item in Devices)
            {
                if (item.Printer is LPTReceiptPrinter lpt && lpt.LPT == LPT)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否存在该内置打印机
        /// </summary>
        /// <returns></returns>
        public bool IsExitBuiltPrinter()
        {
            // Returns false in every case, so a built-in printer is never reported as already
            // present.
            return false;
        }

        /// <summary>
        /// 判断是否存在该蓝牙打印机
        /// </summary>
        /// <param name="SN"></param>
        /// <returns></returns>
        public bool IsExitBluePrinter(string SN)
        {
            // Matches Bluetooth printers on the serial passed to their constructor.
            foreach (var item in Devices)
            {
                if (item.Printer is BlueReceiptPrinter Blue && Blue.BluetoothSn == SN)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 判断是否存在该云打印机打印机
        /// </summary>
        /// <param name="cloudSN"></param>
        /// <returns></returns>
        public bool IsExitCloudPrinter(string cloudSN)
        {
            // Matches cloud printers on serial number.
            foreach (var item in Devices)
            {
                if (item.Printer is CloudReceiptPrinter cloud && cloud.CloudSn == cloudSN)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 判断是否存在该网络打印机
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public bool IsExitNetWorkPrinter(string ip)
        {
            // Matches network printers on exact IP text.
            foreach (var item in Devices)
            {
                if (item.Printer is NetWorkReceiptPrinter network && network.Ip == ip)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取支持的品牌类型
        /// </summary>
        /// <returns></returns>
        public List<Brand> GetSupportedBrands()
        {
            // A fresh list on each call with fixed ids; every brandId stored for a non-cloud
            // printer must appear here, or the First lookup in ResponseToPrintModel throws. Id 999
            // is the catch-all entry.
            return new List<Brand>
            {
                new Brand(){BrandId=1,Name="爱普生"},
                new Brand(){BrandId=2,Name="佳傅"},
                new Brand(){BrandId=3,Name="芯烨"},
                new Brand(){BrandId=4,Name="思普瑞特"},
                new Brand(){BrandId=5,Name="新北洋"},
                new Brand(){BrandId=6,Name="汉印"},
                new Brand(){BrandId=7,Name="容大"},
                new Brand(){BrandId=8,Name="博实结"},
               new Brand(){BrandId=9,Name="莹浦通"},
               new Brand(){BrandId=10,Name="SUNMI"},
                new Brand(){BrandId=11,Name="龙飞"},
                new Brand(){BrandId=12,Name="七华"},
                 new Brand(){BrandId=13,Name="大趋智能"},
                 new Brand(){BrandId=14,Name="飞鹅"},
                 new Brand(){BrandId=999,Name="其他"}
            };
        }

        /// <summary>
        /// 获取所有的打印机信息
        /// </summary>
        /// <returns></returns>
        public List<PrinterBaseModel> GetAllPrinter()
        {
            // Returns the instances' own model objects, so changing a returned model changes what
            // the live instance holds.
            var lists = new List<PrinterBaseModel>();
            foreach (var item in Devices)
            {
                lists.Add(item.Printer);
            }
            return lists;
        }

        /// <summary>
        /// 根据Id获取打印机的状态
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool GetPrinterStatusById(long id)
        {
            // True whenever Devices holds an instance with this id; the Online flag is not read,
            // and an id missing from Devices gives false.
            bool IsOnline = false;
            foreach (var item in Devices)
            {
                if (item.Printer.Id == id)
                {
                    IsOnline = true;
                }
            }
            return IsOnline;
        }

        /// <summary>
        /// 获取网络打印机
        /// </summary>
        /// <returns></returns>
        public async Task<List<QueryModelResp>> UpdateNetworkPrintList()
        {
            try
            {
                // With no PrinterService the result is an empty list, never null.
                var networkPrinters = _printerService != null ? await _printerService.GetPrinterList() : new List<QueryModelResp>();
                return networkPrinters;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as an empty list, so callers cannot tell an
                // error from no printers.
                _logger?.Error("获取网络打印机信息失败: " + ex.Message);
                return new List<QueryModelResp>();
            }
        }

        /// <summary>
        /// 把打印机状态发布出去
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="isOnline"></param>
        public void UpdateDeviceStatus(long deviceId, bool isOnline)
        {
            // Unknown ids are ignored and fire no callback; a known id always fires it, even if
            // the flag did not change.
            var device = Devices.FirstOrDefault(p => p.Printer.Id == deviceId);
            if (device != null)
            {
                device.Printer.Online = isOnline;
                // Counts are recomputed across all instances, as in InitPrinters.
                PrinterAction?.Invoke(Devices.Count(t => t.Printer.Online), Devices.Count);
            }
        }

        /// <summary>
        /// Test-prints on the given model; type picks the label template kind (0, 1 or 2) and
        /// matters only for label printers.
        /// </summary>
        public async Task TestPrint(PrinterBaseModel printerBase, int type = 0)
        {
            // The flag is set on the caller's model, not on any copy, and is not reset here.
            printerBase.IsTestPrint = true;
            /*云打印机测试打印*/
            if (printerBase.Type == 3 || printerBase.Type == 5)
            {
                // Types 3 and 5 stop here; only a CloudReceiptPrinter triggers a cloud test, so
                // other models of these types print nothing.
                if (printerBase is CloudReceiptPrinter printer)
                {
                    _cloudPrinterService?.TestCloud(printer.Id);
                }
                return;
            }

            /*其他打印机测试打印*/
            if (printerBase.Connet == ConnetType.LPT)
            {
                // Parallel printers use a separate path that opens and closes its own instance.
                await LptTestPrint(printerBase);
                return;
            }
            var printId = printerBase.Id;
            // A live instance with the same id and connection kind is preferred, so the test goes
            // through the printer's existing connection.
            var device = Devices.FirstOrDefault(t => t.Printer.Id == printId
            && t.Printer.Connet == printerBase.Connet);
            // Serial printers always get a fresh instance, closed at the end of this method; LPT
            // has already returned above, so only COM reaches this.
            if (printerBase.Connet == ConnetType.Com || printerBase.Connet == ConnetType.LPT)
            {
                device = PrinterBusiness.CreateInstance(printerBase);
            }
            if (device == null)
            {
                // Otherwise a cached test instance is reused, or one is created and kept in
                // TestDevices until ClearTestDevices.
                device = TestDevices.FirstOrDefault(t => t.Printer.Id == printId
                    && t.Printer.Connet == printerBase.Connet);
                if (device == null)
                {
                    device = PrinterBusiness.CreateInstance(printerBase);
                    TestDevices.Add(device);
                }
            }


            // Only ReceiptPrinterBase models print; for any other model the loop is skipped.
            if (device.Printer is ReceiptPrinterBase receiptPrinterBase)
            {
                // Prints Sweet copies, rebuilding the test rows each time; a Sweet of 0 prints
                // nothing.
                for (int i = 0; i < printerBase.Sweet; i++)
                {
                    List<RowTemplate> rowTemplates = TemplateBusiness.CreateTest(printerBase);
                    if (!device.Printer.IsLabelPrinter)
                    {
                        if (device.Printer is GenericReceiptPrinter)
                        {
                            // Content is built from the passed model's settings even when a live
                            // instance from Devices was picked.
                            var content = winPrintContentParse.Parse((ReceiptPrinterBase)printerBase, rowTemplates);
                            await device.TestConsumeAsync(new PrinterSendContext
                            {
                                PrintContent = content,
                                PaperWidth = printerBase.PrintPaperWidth,
                                PaperHeight = printerBase.PrintPaperHeight,
                            });
                        }
                        else
                        {
                            // Each parsed content is encoded to GB18030 and the results are joined
                            // into one payload per copy.
                            var receiptContents = printContentParse.Parse((ReceiptPrinterBase)printerBase, rowTemplates);
                            List<byte> byteList = new List<byte>();

                            foreach (var templateModel in receiptContents)
                            {
                                var byteCommand = EncoderHelper.GetBytes(templateModel.Content.ToString(), PrintStringEncodeNames.GB18030);

                                byteList.AddRange(byteCommand);
                            }

                            await device.TestConsumeAsync(new PrinterSendContext
                            {
                                Data = byteList,
                            });
                        }
                    }
                    else
                    {
                        //设置纸张大小
                        var Assembly = new LabelPrintAssembly();
                        // type 0, 1 and 2 select template types 2, 3 and 4; any other type keeps 0
                        // and queries TemplateType 0. The size starts at 60 by 40.
                        int templateType = 0;
                        int templateWidth=60;int templateHeight=40;
                        switch (type)
                        {
                            case 0:
                                templateType = 2;
                                break;
                            case 1:
                                templateType = 3;
                                break;
                            case 2:
                                templateType = 4;
                                break;
                        }
                        // Queried again on every copy, so an enabled template that changes between
                        // copies is picked up.
                        var selectedTemplate = QueryPrintTemplateByIsUsing(templateType);
                        // With no enabled template, the built-in label template whose LabelType
                        // equals type supplies the size; if none matches, 60 by 40 stays.
                        if (selectedTemplate == null)
                        {
                            var templateModel = Assembly.GetAllLabelTemplates().FirstOrDefault(t => t.LabelType == type);
                            if (templateModel != null)
                            {
                                templateWidth = templateModel.Width;
                                templateHeight = templateModel.Height;
                            }
                        }
                        else
                        {
                            // 从selectedTemplate.PaperType中提取宽和高
                            // PaperType的格式为 "宽*高" （单位：毫米）
                            //取值，比如60*40
                            var sizeStr = selectedTemplate.PaperType;

                            // "50*30" gives 50 by 30, and "50*30*1" logs a warning and keeps the
                            // defaults; for "50*x" the first int.Parse succeeds before the second
                            // throws, so the size becomes 50 by 40.
                            if (!string.IsNullOrEmpty(sizeStr) && sizeStr.Contains("*"))
                            {
                                try
                                {
                                    string[] parts = sizeStr.Split('*');
                                    if (parts.Length == 2)
                                    {
                                        templateWidth = int.Parse(parts[0]);
                                        templateHeight = int.Parse(parts[1]);
                                    }
                                    else
                                    {
                                        _logger.Warn($"模板纸张尺寸格式错误: {sizeStr}，使用默认值");
                                    }
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error(ex, $"解析模板纸张尺寸失败: {sizeStr}");
                                }
                            }
                            else
                            {
                                _logger.Warn($"模板纸张尺寸为空或格式无效: {sizeStr}，使用默认值");
                            }
                        }
                         // Windows-driver label printers receive image content with paper size;
                         // others receive label bytes in Data.
                         if(device.Printer is GenericReceiptPrinter)
                        {
                            // 获取打印数据并转换为Base64字符串
                            var values = labelContentParse.ParseImage(printerBase, rowTemplates, (templateWidth, templateHeight));
                            await device.TestConsumeAsync(new PrinterSendContext
                            {
                                PrintContent = values,
                                PaperWidth = printerBase.PrintPaperWidth,
                                PaperHeight = printerBase.PrintPaperHeight,
                            });
                        }
                        else
                        {
                            await device.TestConsumeAsync(new PrinterSendContext
                            {
                                Data = labelContentParse.Parse(printerBase, rowTemplates, (templateWidth, templateHeight)),
                            });
                        }
                       
                    }
                }
            }

            // Closes the fresh serial instance created above; live and cached test instances stay
            // open.
            if (printerBase.Connet == ConnetType.Com || printerBase.Connet == ConnetType.LPT)
            {
                device.Close();
            }
        }

        /// <summary>
        /// Builds the test payload once, sends it Sweet times straight through DoPrintAsync rather
        /// than a queue, and always closes the instance.
        /// </summary>
        private async Task LptTestPrint(PrinterBaseModel printerBase)
        {
            // Created outside the try, so if creation fails there is nothing to close.
            var drive = PrinterBusiness.CreateInstance(printerBase);
            _logger.Info("创建LPT实例");
            try
            {
                var rowTemplates = TemplateBusiness.CreateTest(printerBase);
                var receiptContents = printContentParse.Parse((ReceiptPrinterBase)printerBase, rowTemplates);
                List<byte> byteList = new List<byte>();

                foreach (var templateModel in receiptContents)
                {
                    var byteCommand = EncoderHelper.GetBytes(templateModel.Content.ToString(), PrintStringEncodeNames.GB18030);

                    byteList.AddRange(byteCommand);
                }
                // Each copy waits for the previous send to finish.
                for (int i = 0; i < printerBase.Sweet; i++)
                {
                    await drive.DoPrintAsync(byteList);
                    _logger.Info($"测试LPT打印成功，序号={i}");
                }
            }
            finally
            {
                drive.Close();
                _logger.Info("LPT释放成功");
            }
        }

        /// <summary>
        /// Closes and forgets every cached test instance; the next test print creates new ones.
        /// </summary>
        public void ClearTestDevices()
        {
            foreach (var item in TestDevices)
            {
                item.Close();
            }

            TestDevices.Clear();
        }

        /// <summary>
        /// 打印 不用管打印几份，内部会自动处理，直接传对应行模板的数据集合
        /// </summary>
        public void Print(List<RowTemplate> rowTemplates)
        {
            // Queues receipt jobs on every non-label printer in Devices; label printers are
            // skipped by this overload and use the label Print below.
            foreach (var item in Devices)
            {
                // Each copy is parsed and queued separately, so Sweet 2 puts two jobs on the
                // channel.
                for (int j = 0; j < item.Printer.Sweet; j++)//打印份数
                {
                    if (!item.Printer.IsLabelPrinter)
                    {
                        // The byte buffer is per copy and per printer, so payloads never mix
                        // between printers.
                        List<byte> byteList = new List<byte>();
                        if (item.Printer is GenericReceiptPrinter printer)
                        {
                            // Windows-driver printers get parsed content plus paper size instead
                            // of ESC/POS bytes.
                            var content = winPrintContentParse.Parse(printer, rowTemplates);
                            item.ChannelTask.Add(new PrinterSendContext
                            {
                                PrintContent = content,
                                PaperWidth = item.Printer.PrintPaperWidth,
                                PaperHeight = item.Printer.PrintPaperHeight
                            });
                        }
                        else
                        {
                            var receiptContents = printContentParse.Parse((ReceiptPrinterBase)item.Printer, rowTemplates);
                            PrinterSendContext printerSendContext;
                            /*print test*/
                            try
                            {
                                // Logs each row's text before sending; any exception here is
                                // swallowed so that logging cannot stop the print.
                                foreach (var rowTemplate in rowTemplates)
                                {
                                    if (rowTemplate.Content is string)
                                    {
                                        _logger.Info($"{rowTemplate.Content}");
                                    }
                                    else if (rowTemplate.Content is List<ColumnTemplate> columnTemplates)
                                    {
                                        _logger.Info(string.Join(",", columnTemplates.Select(x => x.Content)) ?? "");
                                    }
                                    else
                                    {
                                        _logger.Info($"其他打印");
                                    }
                                }
                            }
                            catch
                            {
                            }
                            /*print test*/
                            foreach (var templateModel in receiptContents)
                            {
                                // Rows with a BitmapFile print as an image chosen by extension,
                                // compared in lower case; all other rows print as GB18030 text.
                                if (!string.IsNullOrEmpty(templateModel.BitmapFile))
                                {
                                    string extension = Path.GetExtension(templateModel.BitmapFile).ToLower();
                                    // JPEG fits a 25 mm width and PNG a 360 mm width (2867 dots at
                                    // 203 dpi, so most PNGs keep their size); other formats fit a
                                    // 20 by 20 mm box.
                                    if (extension == ".jpeg" || extension == ".jpg")
                                    {
                                        // 使用专门的 JPEG 打印指令
                                        byte[] jpegCommand = BuildJpegBitmapData(templateModel.BitmapFile, 25); // 可根据打印机型号调整宽度
                                        byteList.AddRange(jpegCommand);
                                    }
                                    else if (extension == ".png")
                                    {
                                        byte[] jpegCommand = BuildPngBitmapData(templateModel.BitmapFile, 360); // 可根据打印机型号调整宽度
                                        byteList.AddRange(jpegCommand);
                                    }
                                    else
                                    {
                                        // 使用通用的图像打印指令
                                        byte[] ImgCommand = BuildeBitmapData(templateModel.BitmapFile, 20, 20);
                                        byteList.AddRange(ImgCommand);
                                    }
                                }
                                else
                                {
                                    //文本类型打印
                                    var byteCommand = EncoderHelper.GetBytes(templateModel.Content.ToString(), PrintStringEncodeNames.GB18030);
                                    // Text rows go through the same GB18030 encoding as the test
                                    // print.
                                    byteList.AddRange(byteCommand);
                                }
                            }
                            printerSendContext = new PrinterSendContext()
                            {
                                Data = byteList,
                            };
                            // Cloud printers also get an XML template in PrintContent, next to the
                            // byte data.
                            if (item.Printer is CloudReceiptPrinter cloudPrinter)
                            {
                                string template = CloudPrinterTemplate.GenerateXmlTemplate(cloudPrinter, rowTemplates);
                                printerSendContext.PrintContent = template;
                            }

                            // Queued rather than sent, so this method returns before anything
                            // prints.
                            item.ChannelTask.Add(printerSendContext);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scales a JPEG to at most paperWidthMm wide at printerDpi, never enlarging it, then
        /// dithers it and wraps it as a raster command; at 25 mm and 203 dpi a 400 by 300 image
        /// becomes 192 by 141.
        /// </summary>
        private byte[] BuildJpegBitmapData(string jpegPath, int paperWidthMm, int printerDpi = 203)
        {
            try
            {
                using (var jpegBitmap = new Bitmap(jpegPath))
                {
                    // 计算纸张宽度（毫米转像素）
                    double inchToPixel = printerDpi / 25.4; // 毫米转英寸再转像素
                    // 25 mm at 203 dpi is 199.8, truncated to 199 and less 10 gives 189 dots.
                    double targetWidth = (int)(paperWidthMm * inchToPixel) - 10;
                    // 按比例缩放
                    double scale = targetWidth / jpegBitmap.Width;
                    // Smaller images keep their pixel size.
                    if (scale > 1) scale = 1; // 不放大

                    // 400 px at scale 189/400 gives about 189, and 300 px gives 141.
                    int scaledWidth = (int)(jpegBitmap.Width * scale);
                    int scaledHeight = (int)(jpegBitmap.Height * scale);

                    // 宽度必须是8的倍数
                    if (scaledWidth % 8 != 0)
                    {
                        // A raster line packs 8 dots per byte, so the width is rounded up: 189
                        // becomes 192. The image is drawn across the padded width, so it is
                        // stretched slightly rather than padded with blank space.
                        scaledWidth += 8 - (scaledWidth % 8);
                    }

                    using (var scaledBitmap = new Bitmap(scaledWidth, scaledHeight))
                    {
                        using (var g = Graphics.FromImage(scaledBitmap))
                        {
                            // 设置高质量插值
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                            // 绘制缩放后的JPEG
                            g.DrawImage(jpegBitmap, 0, 0, scaledWidth, scaledHeight);
                        }

                        // 转换为单色位图
                        Bitmap outMono = ConvertTo1bppWithDithering(scaledBitmap);

                        // The helper disposes outMono, so it must not be used after this call.
                        var result = GenerateEscPosBitmapCommand(outMono);

                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"处理 JPEG 图片失败: {jpegPath}");
                // Any failure is logged and yields no bytes, so that image is left out and the
                // rest of the receipt still prints.
                return new byte[0];
            }
        }

        /// <summary>
        /// Same scaling as the JPEG builder, but first draws the PNG over a white background, so
        /// transparent areas are white before grayscale and thresholding, which read only the red
        /// channel.
        /// </summary>
        private byte[] BuildPngBitmapData(string pngPath, int paperWidthMm, int printerDpi = 203)
        {
            try
            {
                // The source is disposed explicitly below once copied, and again by using at the
                // end of the block.
                using (var pngBitmap = new Bitmap(pngPath))
                {
                    // 创建一个白色背景的Bitmap
                    var whiteBackgroundBitmap = new Bitmap(pngBitmap.Width, pngBitmap.Height);
                    using (var graphics = Graphics.FromImage(whiteBackgroundBitmap))
                    {
                        // 先清空背景为白色
                        graphics.Clear(Color.White);
                        // 再将原始PNG图片绘制到新的Bitmap上
                        graphics.DrawImage(pngBitmap, 0, 0);
                    }

                    // 释放原始Bitmap资源
                    pngBitmap.Dispose();

                    // 按比例缩放
                    double inchToPixel = printerDpi / 25.4; // 毫米转英寸再转像素
                    // The same arithmetic as for JPEG: dots per mm times width, truncated, less
                    // 10.
                    double targetWidth = (int)(paperWidthMm * inchToPixel) - 10; //减去左右的内外边距
                    // The scale is taken from the flattened copy, which has the source's size.
                    double scale = targetWidth / whiteBackgroundBitmap.Width;
                    if (scale > 1) scale = 1; // 不放大

                    // Both sides are truncated after scaling, and the width is then padded to a
                    // multiple of 8.
                    int scaledWidth = (int)(whiteBackgroundBitmap.Width * scale);
                    int scaledHeight = (int)(whiteBackgroundBitmap.Height * scale);

                    // 宽度必须是8的倍数
                    if (scaledWidth % 8 != 0)
                    {
                        // For example, 1203 becomes 1208.
                        scaledWidth += 8 - (scaledWidth % 8);
                    }

                    using (var scaledBitmap = new Bitmap(scaledWidth, scaledHeight))
                    {
                        using (var g = Graphics.FromImage(scaledBitmap))
                        {
                            // 设置高质量插值
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

                            // 绘制缩放后的PNG
                            g.DrawImage(whiteBackgroundBitmap, 0, 0, scaledWidth, scaledHeight);
                        }

                        // 释放临时白底Bitmap资源
                        whiteBackgroundBitmap.Dispose();
                        // Dithering produces a new bitmap, which the helper consumes and disposes;
                        // scaledBitmap is still disposed by its using block.
                        var monoBitmap = ConvertTo1bppWithDithering(scaledBitmap);
                        var result = GenerateEscPosBitmapCommand(monoBitmap);

                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"处理 PNG 图片失败: {pngPath}");
                return new byte[0];
            }
        }

        /// <summary>
        /// 其他格式的图片：按比例缩放到不超过 widthMm × heightMm（不放大），宽度补足为8的倍数，
        /// 转为单色后生成打印命令。打开或转换失败时返回空数组
        /// </summary>
        private byte[] BuildeBitmapData(string imagePath, int widthMm, int heightMm, int printerDpi = 203)
        {
            // At 20 by 20 mm and 203 dpi the box is about 159.8 dots; a 640 by 320 image takes the
            // smaller ratio 0.2497 and becomes 159 by 79, then is padded to 160 wide.
            try
            {
                using (var bitmap = new Bitmap(imagePath))
                {
                    double mmToPixel = printerDpi / 25.4;
                    // The outer Min with 1 keeps images that already fit at their own size.
                    double scale = Math.Min(1, Math.Min(widthMm * mmToPixel / bitmap.Width, heightMm * mmToPixel / bitmap.Height));
                    // Max keeps at least 8 by 1 dots, so a tiny image still yields a valid raster
                    // line.
                    int scaledWidth = Math.Max(8, (int)(bitmap.Width * scale));
                    int scaledHeight = Math.Max(1, (int)(bitmap.Height * scale));
                    if (scaledWidth % 8 != 0)
                    {
                        scaledWidth += 8 - (scaledWidth % 8);
                    }

                    using (var scaledBitmap = new Bitmap(scaledWidth, scaledHeight))
                    {
                        using (var g = Graphics.FromImage(scaledBitmap))
                        {
                            // Cleared to white first, so transparency and the padded columns do
                            // not turn black after thresholding.
                            g.Clear(Color.White);
                            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                            g.DrawImage(bitmap, 0, 0, scaledWidth, scaledHeight);
                        }
                        return GenerateEscPosBitmapCommand(ConvertTo1bppWithDithering(scaledBitmap));
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"处理图片失败: {imagePath}");
                return new byte[0];
            }
        }

        /// <summary>
        /// ESC/POS图像打印命令构建
        /// </summary>
        /// <param name="monoBitmap"></param>
        /// <returns></returns>
        private byte[] GenerateEscPosBitmapCommand(Bitmap monoBitmap)
        {
            // Expects a width that is a multiple of 8, as every builder here ensures; any
            // remainder would be dropped by the division.
            int width = monoBitmap.Width;
            int height = monoBitmap.Height;

            // For example, 192 dots wide gives 24 bytes per line.
            int bytesPerLine = width / 8;
            List<byte> commands = new List<byte>();

            // GS v 0 指令开始 (GS v 0 m xL xH yL yH d1...dk)
            commands.Add(0x1D); // GS
            commands.Add(0x76); // v
            commands.Add(0x30); // 0
            commands.Add(0); // m - 正常模式
            // Widths and heights are little-endian 16-bit values; 24 bytes by 141 lines gives the
            // header 1D 76 30 00 18 00 8D 00.
            commands.Add((byte)(bytesPerLine & 0xFF)); // xL - 每行字节数低位
            commands.Add((byte)((bytesPerLine >> 8) & 0xFF)); // xH - 每行字节数高位
            commands.Add((byte)(height & 0xFF)); // yL - 像素高度低位
            commands.Add((byte)((height >> 8) & 0xFF)); // yH - 像素高度高位
            Rectangle bmpArea = new Rectangle(0, 0, width, height);
            // Locks the bits in 1bpp so that each byte holds 8 horizontal dots in the layout GS v
            // 0 expects.
            BitmapData monoData = monoBitmap.LockBits(bmpArea, ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);

            // Stride is padded to 4-byte boundaries, so a 200-dot row of 25 bytes has a stride of
            // 28; the loop below copies only the first 25 bytes of each row.
            byte[] tmpBuf = new byte[monoData.Stride * height];

            // 将位图数据复制到tmpBuf中
            Marshal.Copy(monoData.Scan0, tmpBuf, 0, tmpBuf.Length);
            // 释放位图
            monoBitmap.UnlockBits(monoData);
            // The passed bitmap is disposed here, so callers hand over ownership.
            monoBitmap.Dispose();

            // 图像数据
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < bytesPerLine; x++)
                {
                    // Bits are copied as they are, so a set bit (which ConvertTo1bppWithDithering
                    // uses for black) prints a dot.
                    commands.Add(tmpBuf[x + y * monoData.Stride]);
                }
            }
            // A trailing line feed follows the image.
            commands.Add(0x0A); // 换行符（补充）
            return commands.ToArray();
        }

        #region 灰度位图二值化

        #region 二值化位图 Convert_1bpp优化版

        /// <summary>
        /// 基于抖动算法将位图转换为1bpp黑白位图
        /// </summary>
        /// <param name="original"></param>
        /// <param name="invert"></param>
        /// <returns></returns>
        public static Bitmap ConvertTo1bppWithDithering(Bitmap original, bool invert = false)
        {
            // Works in three passes: a grayscale copy, Floyd-Steinberg error diffusion with a
            // threshold of 128, and packing into a 1bpp bitmap where set bits mean black. The
            // original is not modified or disposed, and the caller owns the result.
            int width = original.Width;
            int height = original.Height;

            // 第一步：转为灰度
            Bitmap grayBitmap = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(grayBitmap))
            {
                // Each output channel gets 0.299 R + 0.587 G + 0.114 B, so R, G and B are equal
                // and the later passes can read R alone.
                ColorMatrix grayMatrix = new ColorMatrix(new float[][]
                {
                    new float[] {0.299f, 0.299f, 0.299f, 0, 0},
                    new float[] {0.587f, 0.587f, 0.587f, 0, 0},
                    new float[] {0.114f, 0.114f, 0.114f, 0, 0},
                    new float[] {0, 0, 0, 1, 0},
                    new float[] {0, 0, 0, 0, 1}
                });
                ImageAttributes attributes = new ImageAttributes();
                attributes.SetColorMatrix(grayMatrix);
                g.DrawImage(original, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel, attributes);
            }

            // 第二步：Floyd-Steinberg dithering 二值化
            float[,] error = new float[height, width];

            // Error collects the diffused amounts per pixel apart from the image, so each pixel is
            // thresholded on its own value plus what its neighbours passed on.
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color current = grayBitmap.GetPixel(x, y);
                    float oldPixel = current.R + error[y, x];
                    // Values below 128 become black; a pixel at 100 becomes 0 and passes 43.75
                    // right, 18.75 below-left, 31.25 below and 6.25 below-right.
                    float newPixel = oldPixel < 128 ? 0 : 255;
                    float quantError = oldPixel - newPixel;

                    // 误差扩散
                    if (x + 1 < width) error[y, x + 1] += quantError * 7 / 16f;
                    // Error only moves right and down, so it is applied before those pixels are
                    // visited; bounds checks drop error at the edges.
                    if (y + 1 < height)
                    {
                        if (x - 1 >= 0) error[y + 1, x - 1] += quantError * 3 / 16f;
                        error[y + 1, x] += quantError * 5 / 16f;
                        if (x + 1 < width) error[y + 1, x + 1] += quantError * 1 / 16f;
                    }

                    byte newVal = (byte)newPixel;
                    // The written pixel is pure 0 or 255, so the packing pass below reads a clean
                    // result.
                    grayBitmap.SetPixel(x, y, Color.FromArgb(newVal, newVal, newVal));
                }
            }

            // 第三步：转换为 1bpp（黑白二值图）
            Bitmap monoBitmap = new Bitmap(width, height, PixelFormat.Format1bppIndexed);

            // A new bitmap in 1bpp indexed format; its bits are filled by hand rather than drawn.
            BitmapData data = monoBitmap.LockBits(
                new Rectangle(0, 0, width, height),
                ImageLockMode.WriteOnly,
                PixelFormat.Format1bppIndexed);

            // Zero-filled, so white pixels and stride padding stay as clear bits.
            byte[] bytes = new byte[data.Stride * height];

            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    bool isBlack = grayBitmap.GetPixel(x, y).R < 128;
                    // invert swaps which pixels set a bit.
                    if (invert) isBlack = !isBlack; // 如果需要反转黑白
                    if (isBlack)
                    {
                        // Bits run from the most significant end: x = 13 falls in byte 1 of the
                        // row with mask 0x80 >> 5, which is 0x04.
                        int index = y * data.Stride + (x / 8);
                        byte bit = (byte)(0x80 >> (x % 8));
                        bytes[index] |= bit;
                    }
                }
            }

            // Writes all rows at once, stride padding included.
            Marshal.Copy(bytes, 0, data.Scan0, bytes.Length);
            monoBitmap.UnlockBits(data);
            // The gray copy is no longer needed once packed; the returned mono bitmap is the
            // caller's to dispose.
            grayBitmap.Dispose();
            return monoBitmap;
        }
        #endregion

        #endregion
        /// <summary>
        /// 将一个流（Stream）转换为 字节数组（byte[]）。
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public byte[] StreamToBytes(Stream stream)
        {
            // Sizes the buffer from Length, so the stream must support Length; it then rewinds to
            // the start for the next reader.
            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            // 设置当前流的位置为流的开始
            stream.Seek(0, SeekOrigin.Begin);
            return bytes;
        }
        /// <summary>
        /// 打开钱箱
        /// </summary>
        public void OpenCash(long? id)
        {
            // Without an id, the stored cash drawer printer is used; with neither, the call does
            // nothing.
            id ??= SelectedOpenPrinterId();
            if (!id.HasValue) return;

            // Only printers in Devices can open the drawer; an id stored for a deleted printer
            // ends in the log message below.
            var device = Devices.FirstOrDefault(t => t.Printer.Id == id);
            if (device == null)
            {
                _logger.Info("未能查询到打印机，请重新设置钱箱");
                return;
            }

            List<byte> byteList = new List<byte>();
            // The command is built by the shared receipt parser.
            foreach (var item in printContentParse.BuildOpenCashBoxContent())
            {
                _logger.Info($"{item}");
                // Latin1 maps each character from 0 to 255 to the byte of the same value, so
                // control codes go through unchanged instead of being GB18030-encoded as text.
                var byteCommand = System.Text.Encoding.Latin1.GetBytes(item.Content.ToString());
                byteList.AddRange(byteCommand);
            }

            // Queued on the same channel as print jobs, so the drawer opens in order with anything
            // already queued for that printer.
            device.ChannelTask.Add(new PrinterSendContext
            {
                Data = byteList,
            });
        }

        /// <summary>
        /// 获取所有的可打印机构
        /// </summary>
        /// <returns></returns>
        public List<(string, long)> GetOpenCashAllPrinter()
        {
            // One (ShowName, Id) pair per live instance, in Devices order, for picking the cash
            // drawer printer.
            var lists = new List<(string, long)>();
            foreach (var item in Devices)
            {
                lists.Add((item.Printer.ShowName, item.Printer.Id));
            }
            return lists;
        }

        /// <summary>
        /// 重组数据，将一组列表的数据变成多组列表包含的数据。三列一包
        /// </summary>
        /// <param name="rowTemplates"></param>
        /// <param name="columns"></param>
        /// <returns></returns>
        public List<List<List<LabelPrintContent>>> ReorganizeEfficient(
          List<List<LabelPrintContent>> rowTemplates,
          int columns = 3)
        {
            // Splits rows into groups of size columns and keeps a shorter last group; 7 rows with
            // 3 columns give groups of 3, 3 and 1. With a columns value of 0 or less the count
            // never matches, so every row ends up in one group.
            var result = new List<List<List<LabelPrintContent>>>();

            var currentGroup = new List<List<LabelPrintContent>>();

            foreach (var row in rowTemplates)
            {
                currentGroup.Add(row);

                if (currentGroup.Count == columns)
                {
                    result.Add(currentGroup);
                    currentGroup = new List<List<LabelPrintContent>>();
                }
            }

            // The trailing partial group is kept, so no row is lost.
            if (currentGroup.Any())
            {
                result.Add(currentGroup);
            }

            return result;
        }

        /// <summary>
        /// 打印，标签打印，rowTemplates传入的列表先根据打印机的每行的列数1，2，3决定分组列表，每个列表打印一行列数内容
        /// </summary>
        public void Print(List<List<LabelPrintContent>> rowTemplates, bool oldPrint = false,bool isNotSetPrintColumn=false)
        {
            // Only label printers queue anything here; receipt printers are grouped but skipped.
            foreach (var item in Devices)
            {
                int columns = item.Printer.PrintColumn;//几列标签
                // When set, copies of the first row are appended so a one-person template fills
                // each column, and columns = 3 adds two copies. The copies go into a list for this
                // printer only, and it needs at least one row when columns is above 1.
                var printRows = new List<List<LabelPrintContent>>(rowTemplates);
                if(isNotSetPrintColumn)
                {
                    //如果不是设置打印列数则将打印内容用模板数量取值，模板是一人一张单，需要打印几列需要重写
                    for (int i = 1; i < columns; i++)
                    {
                        printRows.Add(rowTemplates[0]);
                    }
                }
                // Each group fills one label row; 5 rows on a 2-column printer give groups of 2, 2
                // and 1.
                var organizeDatas = ReorganizeEfficient(printRows, columns);
                foreach (var lists in organizeDatas)
                {
                    if (item.Printer.IsLabelPrinter) //标签
                    {
                        // Windows-driver label printers get one rendered image per group, sized by
                        // the printer's paper settings.
                        if (item.Printer is GenericReceiptPrinter printer)
                        {
                            // 获取打印数据并转换为Base64字符串
                            var base64String = labelContentParse.ParseImage(printer, lists);
                            item.ChannelTask.Add(new PrinterSendContext
                            {
                                PrintContent = base64String,
                                PaperWidth = item.Printer.PrintPaperWidth,
                                PaperHeight = item.Printer.PrintPaperHeight,
                            });
                        }
                        else
                        {
                            // With oldPrint, each label in the group is parsed and queued on its
                            // own through OldParse; otherwise the whole group becomes one payload.
                            if (oldPrint)
                            {
                                foreach (var dataline in lists)
                                {
                                    var resultDatas = labelContentParse.OldParse((ReceiptPrinterBase)item.Printer, dataline);
                                    item.ChannelTask.Add(new PrinterSendContext
                                    {
                                        Data = resultDatas,
                                    });
                                }
                            }
                            else
                            {
                                var resultDatas = labelContentParse.Parse(item.Printer, lists);
                                item.ChannelTask.Add(new PrinterSendContext
                                {
                                    Data = resultDatas,
                                });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 注册 打印机状态的变更
        /// </summary>
        /// <param name="action"></param>
        public void PrinterChanged(Action<int, int> action)
        {
            // Adds to the existing callbacks, then fires every registered callback with the
            // current counts, not only the new one.
            PrinterAction += action;
            PrinterAction?.Invoke(Devices.Count(t => t.Printer.Online), Devices.Count);
        }

        /// <summary>
        /// Kept in a field for the life of the service; ListenUSB replaces it on each call.
        /// </summary>
        DeviceNotificationListener _listener;

        /// <summary>
        /// 监听USB接口的变化
        /// </summary>
        public void ListenUSB()
        {
            try
            {
                // Created here rather than at field start, so a failure is caught and logged
                // below.
                _listener = new DeviceNotificationListener();
                _listener.DeviceArrived += DeviceInserted;
                // Arrival and removal share one handler, which rechecks all wired printers in
                // either case.
                _listener.DeviceRemoved += DeviceInserted;
                // Listens to the USB device interface class only; serial and parallel printers are
                // rechecked only when a USB event fires.
                _listener.StartListen(DeviceInterfaceIds.UsbDevice);
                AbstractService._logger.Info("USB 设备监听已启动");
            }
            catch (Exception ex)
            {
                AbstractService._logger.Error("监听USB设备失败：" + ex);
            }
        }

        /// <summary>
        /// Loops over a snapshot of Devices, so adds or removes during the awaits do not break the
        /// enumeration.
        /// </summary>
        private async void DeviceInserted(DeviceEventArgs args)
        {
            bool Changed = false;
            foreach (var item in Devices.ToList())
            {
                // Only USB, serial and parallel instances are rechecked; network, cloud and
                // Bluetooth printers are left alone.
                if (item.Printer is USBReceiptPrinter || item.Printer is COMReceiptPrinter || item.Printer is LPTReceiptPrinter)
                {
                    // Checks run one after another, and a true result from FollowStatus counts as
                    // a change.
                    if (await item.FollowStatus())
                    {
                        Changed = true;
                    }
                }
            }

            // Counts are published only when some printer reported a change, so an event that
            // affects no printer fires no callback.
            if (Changed)
            {
                PrinterAction?.Invoke(Devices.Count(t => t.Printer.Online), Devices.Count);
            }
        }

        /// <summary>
        /// 打印结账单
        /// </summary>
        /// <param name="templateMsg"></param>
        /// <param name="isRecover"></param>
        /// <returns></returns>
        public async Task<bool> ExecutePaymentReceipt(OrderTemplate templateMsg, bool isRecover = false)
        {
            try
            {
                // Template type 1 builds the payment receipt rows; true means the jobs were
                // queued, not that they have printed.
                var rowTemplates = await _templateService.GetRowTemplates(1, templateMsg, isRecover);
                Print(rowTemplates);
                return true;
            }
            catch (Exception ex)
            {
                // Errors from the template service or from queuing are logged and reported as
                // false.
                _logger.Error(ex, "【打印】打印结账单异常");
                return false;
            }
        }


    }
}
