/*
 * Reads and writes a card number on a magnetic stripe card through a reader on a serial port.
 * Connect only stores the settings. Each read or write takes the port number from the port name
 * after its first three characters, so "COM3" gives 3. The number is kept on the stripe
 * XOR-encrypted with a fixed integer key, and GetCardFillState derives its answer from a read.
 */
using Cashier.Common.Validation;
using Cashier.Device.CardReader;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Security;
using Cashier.Model.Enums;
using NLog;
using System;
using System.Text;

namespace Cashier.Service.Sys.CardReader
{
    public class SuoLiKe302CardAccessor : CardAccessorBase
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The same value encrypts on write and decrypts on read, so a stripe reads back correctly
        /// only with the key it was written with.
        /// </summary>
        private const int Key = 2020920;
        private CardReadItemSetting cardReadParam = null;

        public override void Close(int handle)
        {

        }

        public override Tuple<bool, string, int> Connect(CardReadItemSetting connectParam)
        {
            // No port is opened here. The settings are kept for ReadCardNo and WriteCardNo, and
            // ReadCardNo asserts they were set.
            cardReadParam = connectParam;
            return new Tuple<bool, string, int>(true, "读卡器已初始化成功", 0);
        }

        public override Tuple<bool, string> ReadCardNo(int handle, byte[] keyA, bool halt)
        {
            Assert.NotNull(cardReadParam, "读卡器连接参数不能为空");
            var port = cardReadParam.PortName.Substring(3).ToIntEx();
            StringBuilder cardInfo_buffer = new StringBuilder(256);
            StringBuilder baseInfo_buffer = new StringBuilder(256);
            StringBuilder devInfo_buffer = new StringBuilder(256);
            int cardInfoLen = 0;
            int baseInfoLen = 0;
            int devInfoLen = 0;
            // The reader fills three buffers. Only the base info buffer is used for the card
            // number.
            int ret_val = HW300MagneticStripeCard.ReadCard(port, 2,20, cardInfo_buffer, ref cardInfoLen, baseInfo_buffer, ref baseInfoLen, devInfo_buffer, ref devInfoLen);

            if (ret_val == (int)CardResultCode.Success)
            {
                // The stripe holds the number XOR-encrypted as an integer with Key. NULs are
                // removed, the rest is parsed, then decrypted; an empty stripe gives an empty number.
                var rawCardNo = baseInfo_buffer.ToStringEx().Replace("\0", "");
                var cardNo = rawCardNo.IsNotNullAndEmpty() ? XorEncryptor.decrypt(rawCardNo.ToIntEx(),Key).ToStringEx() : string.Empty;
                _logger.Info("读卡成功！卡号为[{0}]", baseInfo_buffer);
                return new Tuple<bool, string>(true, cardNo);
            }
            else if (ret_val == (int)CardResultCode.串口无法使用)
            {
                return new Tuple<bool, string>(false, "串口没法使用,请确认!");
            }
            else if (ret_val == (int)CardResultCode.操作超时)
            {
                return new Tuple<bool, string>(false, "操作超时,请确认!");
            }
            else if(ret_val == (int)CardResultCode.读卡失败)
            {
                _logger.Info("读卡失败！卡号为[{0}]", baseInfo_buffer);
                return new Tuple<bool, string>(false, "读磁卡失败,请重新读取!");
            }

            // Any result code not handled above gives a generic read failure.
            return new Tuple<bool, string>(false, "索利克_302HU读卡器读卡失败！");
        }

        public override void WriteCardNo(int handle, string cardNo, byte[] card_key_a, byte[] card_key_b)
        {
            var port = cardReadParam.PortName.Substring(3).ToIntEx();
            //加密
            var encryptCardNo = XorEncryptor.encrypt(cardNo.ToIntEx(),Key).ToStringEx();
            // cardNo is converted with ToIntEx before XOR encryption, so it is handled as an
            // integer. The encrypted text is the only data argument passed with a non-zero length.
            int ret_val = HW300MagneticStripeCard.WriteCard(port, 20, "", 0, encryptCardNo, encryptCardNo.Length, "", 0);
            // Failures throw here, whereas ReadCardNo reports them in its result.
            if (ret_val == (int)CardResultCode.Success)
            {
                return;
            }
            if (ret_val == (int)CardResultCode.串口无法使用)
            {
                throw new ServiceException("串口没法使用,请确认!");
            }
            else if (ret_val == (int)CardResultCode.操作超时)
            {
                throw new ServiceException("操作超时,请确认!");
            }
            throw new ServiceException("写磁卡失败!");
        }

        public override CardFillState GetCardFillState(int handle, byte[] keyA)
        {
            // A successful read with a non-empty number gives Written, and an empty stripe gives
            // Empty. A failed read throws with the read's message, so Unrecognized is not returned
            // here.
            var result = ReadCardNo(handle, keyA, false);
            if (result.Item1)
            {
                return result.Item2.IsNotNullAndEmpty() ? CardFillState.Written : CardFillState.Empty;
            }
            throw new ServiceException(result.Item2);
        }
    }
}
