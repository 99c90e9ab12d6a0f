/*
 * Sends receipts to a cloud printer through CloudPrinterService instead of local hardware.
 * CreateHardWare succeeds without building a device, and DoPrintAsync refuses raw byte printing.
 * Printing goes through HandleCloudPrintAsync, which passes the text content and the
 * CloudReceiptPrinter model to the service. FollowStatus never contacts the service; it marks the
 * printer online and always returns true.
 */
using Printer.Model;
using Printer.Service;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cashier.Common.Toast;
using System.Windows;

namespace Printer.Template.Receipt.Instance
{
    /// <summary>
    /// 云打印机实例
    /// </summary>
    public class CloudPrinterInstance : PrinterInstanceBase
    {
        private readonly CloudPrinterService _cloudPrinterService;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="printer">打印机模型</param>
        /// <param name="cloudPrinterService">云打印服务（可选）</param>
        public CloudPrinterInstance(PrinterBaseModel printer, CloudPrinterService cloudPrinterService = null) : base(printer)
        {
            // A caller-supplied service is used when one is given; otherwise each instance creates
            // its own.
            _cloudPrinterService = cloudPrinterService ?? new CloudPrinterService();
        }

        /// <summary>
        /// 创建硬件（云打印机不需要创建本地硬件，直接返回成功）
        /// </summary>
        protected override async Task<bool> CreateHardWare()
        {
            // 云打印机不需要创建本地硬件设备
            return await Task.FromResult(true);
        }

        /// <summary>
        /// 重写 DoPrintAsync —— 云打印既然不使用本地硬件，应该避免调用此方法
        /// </summary>
        public override async Task<bool> DoPrintAsync(List<byte> data)
        {
            // Raw bytes are rejected with a warning and false, so a path that reaches this method
            // for a cloud printer fails instead of printing.
            _logger.Warn("云打印机不应调用 DoPrintAsync，请检查数据流");
            return false;
        }

        /// <summary>
        /// 处理云打印任务
        /// </summary>
        protected override async Task<bool> HandleCloudPrintAsync(string printContent)
        {
            try
            {
                if (!(Printer is CloudReceiptPrinter cloudPrinter))
                {
                    _logger.Error("打印机类型不是云打印机");
                    return false;
                }

                // The service's result is returned unchanged; the third argument is always null
                // here.
                return await _cloudPrinterService.CloudPrinter(cloudPrinter, printContent, null);
            }
            catch (Exception ex)
            {
                // Any exception is logged, shown to the user as a toast with its message, and
                // turned into false. The type-mismatch case above only logs and shows no toast.
                _logger.Error(ex, "云打印执行失败");
                Toast.Show($"云打印失败：{ex.Message}", MessageBoxImage.None);
                return false;
            }
        }

        /// <summary>
        /// 检查云打印机状态
        /// </summary>
        public override async Task<bool> FollowStatus()
        {
            Printer.Online = true; 
            return await Task.FromResult(true);
        }
    }
}
