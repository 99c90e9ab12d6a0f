/*
 * Exchanges framed binary messages with a payment terminal over an IDataTransport. Each frame
 * holds a 0x5A head byte, a two-byte big-endian index, a version byte, a command byte, a two-byte
 * length, the payload and a one-byte checksum. Pay, PayHasGoods, CancelPay and GetTerminalPara
 * build and send request frames. Replies arrive through the transport's data event, where
 * fragments are reassembled, checked and decoded into an ObtarexPayResult that is passed to
 * DataCallBack. Open supplies a serial transport if none is set and subscribes to replies only
 * when opening succeeds.
 */
using Cashier.Common;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Helper;
using Cashier.Device.Peripheral;
using Cashier.Device.Transport;
using Cashier.Device.Transport.Model;
using Cashier.Device.Transport.Peripheral;
using Cashier.Infrastructure.Global;
using Cashier.Model.Enums;
using HardwareDevice.Extens;
using Mapster;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ValidatorHelper = Cashier.UIPro.Controls.ValidatorHelper;

namespace Cashier.Device.ThridPay
{
    /// <summary>
    /// 海马非银行卡支付
    /// </summary>
    public class ObtarexPay : AccessablePeripharal
    {
        /// <summary>
        /// Logger shared by every ObtarexPay instance.
        /// </summary>
        static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();

        #region Private Variables
        //部分命令
        static readonly byte HeadCmd = 0x5A;
        static readonly byte VerCmd = 0x01;
        static readonly byte PayCmd = 0xA2;
        static readonly byte CancelPayCmd = 0xA4;
        static readonly byte PayHasGoodsCmd = 0xA6;
        static readonly byte TerminalParaCmd = 0x99;

        /// <summary>
        /// Fragments that arrive further apart than this many milliseconds are not joined; GetQueue
        /// drops the older bytes.
        /// </summary>
        static readonly int receiveTimeOut = 800;//ms        
        /// <summary>
        /// The smallest frame is head 1 + index 2 + version 1 + command 1 + length 2 + checksum 1 =
        /// 8 bytes.
        /// </summary>
        static readonly int minMessageLen = 8;//报文最小长度

        //返回
        private const byte PayReturnCmd = 0x52;
        /// <summary>
        /// Reply codes are compared with byte 4 of a received frame. They are const so they can
        /// serve as switch case labels.
        /// </summary>
        private const byte CancelPayReturnCmd = 0x54;
        private const byte TerminalParaReturnCmd = 0x19;

        /// <summary>
        /// Static, so every ObtarexPay instance draws from one counter. It runs 1..65535 and never
        /// uses 0, because Pay returns 0 to mean "not sent".
        /// </summary>
        static ushort _index = 1;//交易验证码
        //命令发出行为，处理后的数据通过此公开
        public Action<Model.Pay.ObtarexPayResult>? DataCallBack
        {
            // The getter is private, so only this class invokes the callback; outside code can
            // only assign it.
            private get;
            set;
        }

        //商品信息编码
        readonly System.Text.Encoding CurEncoding = System.Text.Encoding.UTF8;

        #endregion
        /// <summary>
        /// lstData collects fragments between events and lastTime records when the latest one
        /// arrived. Both are guarded by _lock.
        /// </summary>
        List<byte> lstData = new List<byte>();
        private readonly object _lock = new object();
        private DateTime lastTime = DateTime.MinValue;
        #region ctor

        public ObtarexPay()
        {
        }
        #endregion

        public ushort Index
        {
            get { return _index; }
            set { _index = Math.Max(value, (ushort)1); }
        }

        /// <summary>
        /// Returns the current index as two big-endian bytes together with its value, then advances
        /// the counter. For example, 0x0102 yields 01 02 and leaves 0x0103, and 65535 wraps to 1.
        /// The reversal turns BitConverter's little-endian output on typical hardware into
        /// big-endian.
        /// </summary>
        private Tuple<byte[], ushort> GetIndexCmd()
        {
            var result = _index;
            var resultBytes = BitConverter.GetBytes(result);
            if (_index < ushort.MaxValue) _index++;
            else _index = 1;
            Array.Reverse(resultBytes);
            return Tuple.Create(resultBytes, result);
        }
        #region IDataTransport

        /// <summary>
        /// 打开设备
        /// </summary>
        /// <param name="portParam"></param>
        /// <returns></returns>
        public bool Open(PortParam portParam)
        {
            // Without a preset transport, a serial one is taken from the factory. The reply
            // handler is attached only after a successful open.
            if (Transport == null)
                Transport = DataTransportFactory.GetTransport(PortType.SerialPort);
            var result = Transport.Open(PeripheralType.ThridPay, portParam);
            if (result)
            {
                Transport.OnDataReceived += Transport_OnDataReceived;
            }
            return result;
        }

        /// <summary>
        /// 关闭设备
        /// </summary>
        public void Close()
        {
            if (Transport == null) return;
            Transport.Close();
            Transport.OnDataReceived -= Transport_OnDataReceived;
        }


        /// <summary>
        /// 拼接分包数据，校验通过后返回完整报文
        /// </summary>
        /// <param name="bytes"></param>
        byte[] GetQueue(byte[] bytes)
        {
            List<byte> lstDataNew = new List<byte>();
            lock (_lock)
            {
                if (lstData.IsNotNullAndEmpty())
                {
                    // Bytes left from a fragment older than receiveTimeOut are dropped before the
                    // new bytes join, so a stale partial frame cannot prefix a fresh one.
                    if ((DateTime.Now - lastTime).TotalMilliseconds > receiveTimeOut)
                    {

                        lstData.Clear();
                    }
                }
                lastTime = DateTime.Now;
                lstData.AddRange(bytes);

                // The joined bytes stay buffered, and null is returned, until they form at least 8
                // bytes ending in a valid checksum.
                if (IsLRC(lstData) == false) return null;

                lstDataNew = lstData.Adapt<List<byte>>();
                lstData.Clear();
            }
            _logger.Info($"Lrc校验成功(hex)：{lstDataNew.ToArray().ToHexString(true)}");
            return lstDataNew.ToArray();

        }


        /// <summary>
        /// 数据处理
        /// </summary>
        /// <param name="eventArgs"></param>
        private void Transport_OnDataReceived(object sender, PortDataReceivedEventArgs eventArgs)
        {
            

            _logger.Info($"ObtarexPay收到(hex)：{eventArgs.Data.ToHexString(true)}");

            //搜索正确协议
            byte[] localBuffer = eventArgs.Data;

            if (localBuffer.IsNullOrEmpty()) return;
            int dataLen = localBuffer.Length;

            // A full, valid frame is decoded straight from the event. A short chunk, a wrong head
            // byte or a bad checksum routes the bytes through GetQueue instead. GetQueue returns a
            // frame only once the buffered pieces add up to one.
            if (dataLen < minMessageLen)
            {
                localBuffer = GetQueue(localBuffer);
                if (localBuffer.IsNullOrEmpty()) return;
                dataLen = localBuffer.Length;
                if (dataLen < minMessageLen) return;
            }

            if (localBuffer[0] != HeadCmd)
            {
                localBuffer = GetQueue(localBuffer);
                if (localBuffer.IsNullOrEmpty()) return;
                dataLen = localBuffer.Length;
            }

            var lrc = localBuffer.ToList();
            lrc.RemoveAt(lrc.Count - 1);

            // The checksum is recomputed over every byte except the last and compared with the
            // last byte.
            if (LrcBitCalc(lrc) != localBuffer.LastOrDefault())
            {
                _logger.Info($"Lrc校验失败(hex)：{eventArgs.Data.ToHexString(true)}");
                localBuffer = GetQueue(localBuffer);
                if (localBuffer.IsNullOrEmpty()) return;
                dataLen = localBuffer.Length;
            }

            var result = new Model.Pay.ObtarexPayResult();
            var indexbytes = new byte[2];
            Array.Copy(localBuffer, 1, indexbytes, 0, 2);
            // Bytes 1 and 2 form the index in big-endian order, so 00 01 gives 1.
            result.Index = (ushort)(indexbytes[0] * 256 + indexbytes[1]);

            // Byte 4 selects the reply type. Any other code still reaches DataCallBack with a
            // default result.
            switch (localBuffer[4])
            {
                case PayReturnCmd:
                    result.BusinessType = Model.Enums.EnumHmBusinessType.Pay;
                    // In payment replies byte 7 is a status. 0x00 marks success and 0x07 marks a
                    // timeout; any other value leaves both flags false.
                    if (localBuffer[7] == 0x00)
                    {
                        result.Success = true;
                    }
                    else if (localBuffer[7] == 0x07)
                    {
                        result.PayTimeOut = true;
                    }
                    break;
                case CancelPayReturnCmd:
                    result.Success = true;
                    result.BusinessType = Model.Enums.EnumHmBusinessType.CancelPay;
                    break;
                case TerminalParaReturnCmd:
                    result.BusinessType = Model.Enums.EnumHmBusinessType.TerminalPara;
                    result.TerminalInfo = new Model.Pay.ObtarexTerminalParaResult();
                    // Bytes 5, 6 and 7 give the merchant, terminal and school field lengths, and
                    // byte 8 gives the card type. The fields themselves start at byte 9.
                    int merchantLen = localBuffer[5];
                    int terminalLen = localBuffer[6];
                    int schoolLen = localBuffer[7];
                    int cardType = localBuffer[8];
                    // Card types 1 and 2 mark a newer device with its own pay type. Any other
                    // value marks an older device that pays with RuYiPay.
                    switch (cardType)
                    {
                        case 1:
                            result.IsDevNewVer = true;
                            result.EduPayType = EduPayType.RuYiPay;
                            break;
                        case 2:
                            result.IsDevNewVer = true;
                            result.EduPayType = EduPayType.YiYingTong;
                            break;
                        default:
                            result.IsDevNewVer = false;
                            result.EduPayType = EduPayType.RuYiPay;
                            break;
                    }
                    // The global pay type is set before the length check, so it changes even when
                    // the fields are not parsed and Success stays false.
                    Common.Global.GlobalData.Instance.CurEduPayType = result.EduPayType;

                    var total = merchantLen + terminalLen + schoolLen;
                    // The frame must be exactly 8 + the field lengths + 2 bytes long. With lengths
                    // 4, 4 and 2 that is 20 bytes: the fields sit at 9–12, 13–16 and 17–18, and
                    // the checksum at 19.
                    if (dataLen == minMessageLen + total + 2)
                    {
                        result.Success = true;
                        result.TerminalInfo = new Model.Pay.ObtarexTerminalParaResult();
                        byte[] bytes4 = new byte[merchantLen];
                        Array.Copy(localBuffer, 9, bytes4, 0, merchantLen);
                        result.TerminalInfo.MerchantNo = bytes4.ToHexString(true).TrimStart('0');

                        byte[] bytes5 = new byte[terminalLen];
                        Array.Copy(localBuffer, 9 + merchantLen, bytes5, 0, terminalLen);
                        result.TerminalInfo.TerminalNo = bytes5.ToHexString(true).TrimStart('0');

                        byte[] bytes6 = new byte[schoolLen];
                        Array.Copy(localBuffer, 9 + merchantLen + terminalLen, bytes6, 0, schoolLen);
                        result.TerminalInfo.SchoolCode = bytes6.ToHexString(true).TrimStart('0');
                    }

                    break;
            }
            DataCallBack?.Invoke(result);
        }

        #region 报文实现

        /// <summary>
        /// 获取支付二维码
        /// </summary>
        /// <param name="money">交易金额</param>
        /// <param name="traceNo">交易流水号</param>
        /// <param name="traceTime">交易时间</param>
        /// <returns></returns>
        public (bool result, ushort index) Pay(int money, string traceNo, string traceTime)
        {
            // Invalid input returns index 0 before GetIndexCmd runs, so a rejected request never
            // uses up a sequence number.
            if (money <= 0) return (false, 0);
            if (traceNo.Length > 32)
                return (false, 0);

            // traceNo is left-padded with '0' to 32 characters before HexStringToBytes converts
            // it.
            traceNo = traceNo.PadLeft(32, '0');

            List<byte> bytes = new List<byte>() { HeadCmd };
            var indexCmd = GetIndexCmd();
            bytes.AddRange(indexCmd.Item1);
            bytes.Add(VerCmd);
            bytes.Add(PayCmd);
            // The length field is fixed at 27, whatever the trace values convert to.
            bytes.AddRange(new byte[] { 0, 27 });

            byte[] moneyByte = BitConverter.GetBytes(money);
            // On little-endian hosts the amount goes out big-endian, so 100 becomes 00 00 00 64.
            Array.Reverse(moneyByte);
            bytes.AddRange(moneyByte);

            var traceNoBytes = traceNo.HexStringToBytes();
            if (traceNoBytes.IsNotNullAndEmpty())
                bytes.AddRange(traceNoBytes);

            var traceTimeBytes = traceTime.HexStringToBytes();
            if (traceTimeBytes.IsNotNullAndEmpty())
                bytes.AddRange(traceTimeBytes);

            bytes.Add(LrcBitCalc(bytes));
            _logger.Info($"海马支付报文(hex)：{bytes.ToArray().ToHexString(true)}");
            // Transport must already be set, normally by Open, or this line throws.
            var result = Transport.SendData(bytes.ToArray());
            return (result, indexCmd.Item2);
        }

        /// <summary>
        /// 获取支付二维码
        /// </summary>
        /// <param name="money">交易金额</param>
        /// <param name="traceNo">交易流水号</param>
        /// <param name="traceTime">交易时间</param>
        /// <param name="goodsInfo">商品信息，最大256个字节</param>
        /// <returns></returns>
        public (bool result, ushort index) PayHasGoods(int money, string traceNo, string traceTime, string goodsInfo)
        {
            if (money <= 0) return (false, 0);
            if (traceNo.Length > 32)
                return (false, 0);
            traceNo = traceNo.PadLeft(32, '0');

            // The length counts 27 fixed payload bytes plus the UTF-8 goods bytes. Goods "AB" adds
            // 2, giving 29, which is sent as 00 1D.
            int length = 27;
            var byteGoods = CurEncoding.GetBytes(goodsInfo);
            length += byteGoods.Length;
            // A total over 65535 cannot fit the two-byte length field, so the request is refused
            // with index 0.
            if (length > ushort.MaxValue) return (false, 0);

            List<byte> bytes = new List<byte>() { HeadCmd };
            var indexCmd = GetIndexCmd();
            bytes.AddRange(indexCmd.Item1);
            bytes.Add(VerCmd);
            bytes.Add(PayHasGoodsCmd);
            var lenBytes = BitConverter.GetBytes((ushort)length);
            Array.Reverse(lenBytes);
            bytes.AddRange(lenBytes);

            byte[] moneyByte = BitConverter.GetBytes(money);
            Array.Reverse(moneyByte);
            bytes.AddRange(moneyByte);

            var traceNoBytes = traceNo.HexStringToBytes();
            if (traceNoBytes.IsNotNullAndEmpty())
                bytes.AddRange(traceNoBytes);

            var traceTimeBytes = traceTime.HexStringToBytes();
            if (traceTimeBytes.IsNotNullAndEmpty())
                bytes.AddRange(traceTimeBytes);

            bytes.AddRange(byteGoods);

            bytes.Add(LrcBitCalc(bytes));
            _logger.Info($"海马支付报文(hex)：{bytes.ToArray().ToHexString(true)}");
            var result = Transport.SendData(bytes.ToArray());
            return (result, indexCmd.Item2);
        }

        /// <summary>
        /// 取消支付
        /// </summary>
        /// <returns></returns>
        public bool CancelPay(ushort index)
        {
            // CancelPay reuses the caller's index instead of drawing a new one, and it sends no
            // payload. With index 1 the frame is 5A 00 01 01 A4 00 00 5A.
            List<byte> bytes = new List<byte>();
            bytes.Add(HeadCmd);
            bytes.AddRange(BitConverter.GetBytes(index).Reverse().ToArray());
            bytes.Add(VerCmd);
            bytes.Add(CancelPayCmd);
            bytes.AddRange(new byte[] { 0, 0 });
            bytes.Add(LrcBitCalc(bytes));
            _logger.Info($"海马取消支付报文(hex)：{bytes.ToArray().ToHexString(true)}");
            return Transport.SendData(bytes.ToArray());
        }
        /// <summary>
        /// 获取终端参数
        /// </summary>
        /// <returns></returns>
        public bool GetTerminalPara()
        {                        
            List<byte> bytes = new List<byte>();
            bytes.Add(HeadCmd);

            // The drawn index value is discarded here; replies still carry one in bytes 1 and 2.
            bytes.AddRange(GetIndexCmd().Item1);
            bytes.Add(VerCmd);
            bytes.Add(TerminalParaCmd);
            bytes.AddRange(new byte[] { 0, 4 });
            // A posNo of at most 8 characters that passes IsPureNumber is read as hexadecimal and
            // appended as four big-endian bytes, so "12345678" gives 12 34 56 78. Otherwise only a
            // log line is written, and the frame goes out without these bytes while its length
            // field still reads 4.
            if (string.IsNullOrEmpty(ShareData.posNo) == false && ShareData.posNo.Length <= 8 && ValidatorHelper.IsPureNumber(ShareData.posNo))
            {
                var addBytes = BitConverter.GetBytes(Convert.ToInt32(ShareData.posNo ,16)).Reverse().ToArray();//查询数据库的PosNo，用16进制转换为字节流添加到后面
                bytes.AddRange(addBytes);
            }
            else
            {
                _logger.Info($"海马获取终端参数PosNo错误,posNo:{ShareData.posNo}");
            }
            
            bytes.Add(LrcBitCalc(bytes));
            _logger.Info($"海马初始化报文(hex)：{bytes.ToArray().ToHexString(true)}");
            return Transport.SendData(bytes.ToArray());
        }
        #endregion

        #region 校验
        /// <summary>
        /// lrc校验是否通过  
        /// </summary>
        /// <param name="lst">源数据</param>
        /// <returns></returns>
        bool IsLRC(List<byte> lst)
        {
            // A frame must have at least minMessageLen bytes and must end with the checksum of the
            // bytes before it.
            if (lst.IsNullOrEmpty()) return false;
            if (lst.Count() < minMessageLen) return false;
            byte[] temporaryByte = new byte[lst.Count - 1];
            lst.CopyTo(0, temporaryByte, 0, lst.Count - 1);
            if (LrcBitCalc(temporaryByte.ToList()) != lst.LastOrDefault()) return false;
            return true;
        }
        /// <summary>
        /// 计算lrc校验(除去起始ATK和尾部的lrc位，再计算剩余的Lrc值)
        /// </summary>
        /// <param name="bytes">计算byte[] </param>
        /// <returns></returns>
        byte LrcBitCalc(List<byte> bytes)
        {
            if (bytes.IsNullOrEmpty()) return 0;
            int sum = 0;

            // The head byte at index 0 is skipped. The result is 256 minus the sum modulo 256, so
            // the sum plus the checksum is a multiple of 256. A sum of 166 gives 90 (0x5A). A sum
            // that is already a multiple of 256 gives 256, which casts to 0. Empty input returns
            // 0.
            for (var i = 1; i < bytes.Count; i++)
            {
                sum += bytes[i];
            }

            return (byte)(256 - (sum % 256));
        }
        #endregion
        #endregion

        public override PeripheralType PeripheralType => PeripheralType.ThridPay;
    }
}
