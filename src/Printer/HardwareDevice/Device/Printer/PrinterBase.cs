/*
 * Base for printers. A print run calls Init, InitCmd, Start, the caller's action and End in that
 * order, and any exception among them is logged and turns the result into false. Opening the cash
 * box reuses that run, with an action that sends three ESC/POS command byte arrays one after
 * another. Subclasses decide what Init, InitCmd, Start and End do.
 */
using Printer.HardwareDevice.EscPos;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.WindosAPI;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Printer
{
    public abstract class PrinterBase : HardwareDeviceBase, ICashBox
    {
        /// <summary>
        /// Built once per instance, in the order initialize, cash box command, then the pin-5 cash
        /// box command.
        /// </summary>
        private readonly List<byte[]> _openCashBoxbytes = new List<byte[]> {
        EscPosCommand.ParseEscPosCommandToByte(EscPosCommand.InitCommand),
         EscPosCommand.ParseEscPosCommandToByte(EscPosCommand.CashboxCommand),
         EscPosCommand.ParseEscPosCommandToByte(EscPosCommand.CashboxCommandPin5)
        };
        protected PrinterBase(ICommunicationChannel channel) : base(channel) { }
        public abstract bool Start();
        public abstract void End();
        public abstract Task Init();
        public abstract void InitCmd();
        public async Task<bool> ExecutePrint(Action action)
        {
           return await PrintProcess(action);
        }
        protected async Task<bool> PrintProcess(Action action)
        {
            bool result = false;
            try
            {

                await Init();
                 InitCmd();
                // Start's return value is ignored; only an exception stops the run before End.
                Start();
                action?.Invoke();
                End();
                result = true;
            }
            catch (Exception e)
            {
                _logger.Error(e, "打印流程执行失败");
            }
            return result;
        }

        /// <summary>
        /// 打开钱箱
        /// </summary>
        public virtual async Task OpenCashBoxAsync()
        {
            await PrintProcess(() =>
            {
                foreach (var item in _openCashBoxbytes)
                {
                   // Blocks until each send finishes, so the commands reach the channel in list
                   // order. A false send result does not stop the loop.
                   Task.Run(() => _channel.SendAsync(item)).GetAwaiter().GetResult();
                }
            });
        }
    }
 
}
