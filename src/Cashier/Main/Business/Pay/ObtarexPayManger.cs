/*
 * Drives a serial-port payment terminal through one reusable ObtarexPay object, also reachable
 * through the shared Instance. Open and Connect first Close any session, then hook ReceivedData as
 * the data callback, restore the saved sequence index and open the port. Open also needs school
 * pay to be enabled and a terminal-parameter reply within 2 s before it reports success.
 * ReceivedData passes pay replies to OnPayResult and stores terminal parameters in
 * Global.SchoolTerminalPara. It also completes any pending GetTerminalParaOnce wait. Pay and
 * CancelPay refuse to act unless the manager is open.
 */
using System;
using System.Threading.Tasks;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Device.ThridPay;
using Cashier.Device.Transport.Model;
using Cashier.Model.Context;
using Cashier.Model.Enums;
using Cashier.Model.Obtarex;
using Cashier.Model.Pay;
using NLog;
using Prism.Events;

namespace Cashier.Main.Business.Pay
{
    public class ObtarexPayManger
    {
        private readonly UserService userService = new UserService();
        private static readonly Logger _logger = NLog.LogManager.GetCurrentClassLogger();


        /// <summary>
        /// The constructor is public, so other instances with their own state can exist beside this
        /// shared one.
        /// </summary>
        private static readonly ObtarexPayManger _instance = new ObtarexPayManger();

        /// <summary>
        /// Created on the first Open or Connect and reused after Close.
        /// </summary>
        private ObtarexPay obtarex;

        /// <summary>
        /// Set by Open and Connect, and cleared by Close. Pay, CancelPay, GetStatus and
        /// IsNotConnect all read it.
        /// </summary>
        private bool isOpen;

        public ObtarexPayManger()
        {
        }

        /// <summary>
        /// 收到终端支付数据
        /// </summary>
        /// <param name="obtarexPay"></param>
        private void ReceivedData(ObtarexPayResult obtarexPay)
        {
            if (obtarexPay == null) return;


            // Other business types are not routed anywhere, but they still complete a pending wait
            // below.
            switch (obtarexPay.BusinessType)
            {
                case EnumHmBusinessType.Pay:
                case EnumHmBusinessType.PayHasGoods:
                    OnPayResult?.Invoke(obtarexPay);
                    break;
                case EnumHmBusinessType.TerminalPara:
                    if (obtarexPay.TerminalInfo != null)
                        Global.SchoolTerminalPara = obtarexPay.TerminalInfo;
                    break;
            }

            // Any reply, whatever its type, completes the pending GetTerminalParaOnce request. The
            // IsCompleted check stops a second reply from calling SetResult again, which would
            // throw.
            if (_responseTaskSource != null && !_responseTaskSource.Task.IsCompleted)
            {
                _responseTaskSource.SetResult(obtarexPay);
            }
        }

        public async Task<bool> Open()
        {
            try
            {
                // Closing first releases the old port and callback and saves the current index
                // before reopening.
                Close();
                // With school pay disabled the method returns false without touching the port.
                if (!userService.SchoolPayOpen()) return false;
                obtarex ??= new ObtarexPay();
                obtarex.DataCallBack = ReceivedData;
                // Restores the index that Close saved through SaveSchoolPayIndex.
                obtarex.Index = userService.SchoolPayIndex();
                SchoolPaySetting schoolPaySetting = userService.SchoolPaySerial();
                // With no serial setting the port is not opened, and the method returns isOpen,
                // which is false at this point.
                if (schoolPaySetting != null)
                {
                    // Fixed framing: 8 data bits and one stop bit. Only the baud rate and port
                    // name come from the setting.
                    isOpen = obtarex.Open(new PortParam()
                    {
                        ComBaudRate = schoolPaySetting.ComBaudRate,
                        PortType = PortType.SerialPort,
                        PortName = schoolPaySetting.PortName,
                        ComDataBits = 8,
                        ComStopBits = System.IO.Ports.StopBits.One,
                        ReadIntervalMillisecond=20
                    });
                    if (!isOpen)
                    {
                        _logger.Error($"Haima打开串口失败ComBaudRate：{schoolPaySetting.ComBaudRate}  PortName：{schoolPaySetting.PortName}");
                    }

                    if (isOpen)
                    {
                        // Waits at most 2000 ms. GetTerminalParaOnce clears
                        // Global.SchoolTerminalPara before it asks, so only a fresh reply counts.
                        ObtarexPayResult obtarexPayResult = await GetTerminalParaOnce(2000);
                        if (obtarexPayResult != null && obtarexPayResult.TerminalInfo != null)
                        {
                            Global.SchoolTerminalPara = obtarexPayResult.TerminalInfo;
                            // EduPayType is taken only from newer devices. Pay later reads
                            // CurEduPayType to choose between plain and goods payment.
                            if (obtarexPayResult.IsDevNewVer)
                            {
                                GlobalData.Instance.CurEduPayType = obtarexPayResult.EduPayType;
                            }
                            isOpen = true;
                        }
                        else
                        {
                            // The port stays open, but with isOpen false, Pay and CancelPay refuse
                            // until a later Open or Connect succeeds.
                            isOpen = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "ObtarexOpen失败");
                return false;
            }

            return isOpen;
        }

        /// <summary>
        /// Receives Pay and PayHasGoods replies from ReceivedData. While it is null, those replies
        /// are dropped.
        /// </summary>
        public Action<ObtarexPayResult> OnPayResult { get; set; } = null;

        public static ObtarexPayManger Instance
        {
            get { return _instance; }
        }

        public bool GetStatus()
        {
            return isOpen;
        }

        /// <summary>
        /// True while closed, or while no terminal-parameter reply has been stored.
        /// </summary>
        public bool IsNotConnect()
        {
            return !isOpen || Global.SchoolTerminalPara == null;
        }

        /// <summary>
        /// Unlike Open, this skips the school-pay-enabled check and the terminal-parameter
        /// handshake, so true means only that the port opened.
        /// </summary>
        public bool Connect(SchoolPaySetting schoolPaySetting)
        {

            if (schoolPaySetting == null) return false;
            try
            {
                Close();
                obtarex ??= new ObtarexPay();
                obtarex.DataCallBack = ReceivedData;
                obtarex.Index = userService.SchoolPayIndex();
                isOpen = obtarex.Open(new PortParam()
                {
                    ComBaudRate = schoolPaySetting.ComBaudRate,
                    PortType = PortType.SerialPort,
                    PortName = schoolPaySetting.PortName,
                    ComDataBits = 8,
                    ComStopBits = System.IO.Ports.StopBits.One,
                    ReadIntervalMillisecond=20
                });
                if (!isOpen)
                {
                    _logger.Error($"Haima连接串口失败ComBaudRate：{schoolPaySetting.ComBaudRate}  PortName：{schoolPaySetting.PortName}");
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "ObtarexConnect失败");
                return false;
            }

            return isOpen;
        }

        /// <summary>
        /// Makes up to two 2000 ms requests and stops as soon as parameters are present. A timeout
        /// leaves Global.SchoolTerminalPara null, so the loop asks again.
        /// </summary>
        private async void GetTerminalPara()
        {
            for (int i = 0; i < 2; i++)
            {
                if (Global.SchoolTerminalPara != null)
                    return;
                ObtarexPayResult obtarexPayResult = await GetTerminalParaOnce(2000);
                if (obtarexPayResult != null && obtarexPayResult.TerminalInfo != null)
                {
                    Global.SchoolTerminalPara = obtarexPayResult.TerminalInfo;
                    break;
                }
            }
        }

        /// <summary>
        /// Saves the index so the next Open or Connect continues from it. The callback is detached
        /// before closing so late data is not delivered. The ObtarexPay object is kept for reuse.
        /// </summary>
        public void Close()
        {
            // Does nothing before the first Open or Connect.
            if (obtarex == null) return;

            isOpen = false;
            userService.SaveSchoolPayIndex(obtarex.Index);
            obtarex.DataCallBack = null;
            obtarex.Close();
        }

        /// <summary>
        /// Returns (false, 0) when not open. Otherwise it returns the terminal call's status and
        /// index, and that index is what CancelPay takes.
        /// </summary>
        public (bool Status, ushort index) Pay(int money, string traceNo, string traceTime, string goodsInfo)
        {
            if (obtarex == null ||!isOpen)
            {
                _logger.Info($"海马支付:isOpen：{isOpen};obtarex{(obtarex == null ? "" : obtarex.ToJson())}");
                return (false, 0);
            }
            // Sends the plain payment when there is no goods text, when Global.ObtarexNotTranGoods
            // is set, or when the edu pay type is HMBDPAY. In every other case the goods text is
            // sent with the payment.
            if (string.IsNullOrEmpty(goodsInfo) || Global.ObtarexNotTranGoods
                                                || GlobalData.Instance.CurEduPayType == EduPayType.HMBDPAY)
            {
                return obtarex.Pay(money, traceNo, traceTime);
            }
            else
            {
                return obtarex.PayHasGoods(money, traceNo, traceTime, goodsInfo);
            }
        }


        /// <summary>
        /// Only one terminal-parameter request is tracked at a time. Each GetTerminalParaOnce call
        /// replaces this field.
        /// </summary>
        private TaskCompletionSource<ObtarexPayResult> _responseTaskSource;



        public async Task<ObtarexPayResult> GetTerminalParaOnce(int milliseconds = 3000)
        {
            _responseTaskSource = new TaskCompletionSource<ObtarexPayResult>();
            // Cleared so that old parameters cannot be read as the reply. IsNotConnect reports
            // true until a new reply arrives.
            Global.SchoolTerminalPara = null;

            try
            {
                // With no ObtarexPay object nothing is sent, and the call simply waits out the
                // timeout and returns null.
                obtarex?.GetTerminalPara();
                // Whichever finishes first wins, the reply or the delay. The default wait is 3000
                // ms, but Open and GetTerminalPara pass 2000.
                if (await Task.WhenAny(_responseTaskSource.Task, Task.Delay(milliseconds)) == _responseTaskSource.Task)
                {
                    return await _responseTaskSource.Task;
                }
                else
                {
                    return null; // 超时返回 null
                }
            }
            catch (Exception ex)
            {
                _logger.Error("获取校园通支付失败" + ex);
                return null;
            }
            finally
            {
                // Reset so ReceivedData stops completing a finished request. It checks this field
                // for null.
                _responseTaskSource = null;
            }
        }

        public bool CancelPay(ushort index)
        {

            if (obtarex == null || !isOpen)
            {
                _logger.Info($"海马取消支付:isOpen：{isOpen};obtarex{(obtarex == null ? "" : obtarex.ToJson())}");
                return false;
            }
            // The index is the one returned by Pay for the transaction to cancel.
            return obtarex.CancelPay(index);
        }

        public void Test()
        {
            // Uses fixed values, index 3 on COM3 at 9600 baud, and needs obtarex to already exist
            // from an earlier Open or Connect.
            ushort index = 3;
            obtarex.Index = index;
            obtarex.Open(new PortParam()
            {
                ComBaudRate = 9600,
                PortType = PortType.SerialPort,
                PortName = "COM3",
                ComDataBits = 8,
                ComStopBits = System.IO.Ports.StopBits.One
            });
            obtarex.GetTerminalPara();
        }
    }
}
