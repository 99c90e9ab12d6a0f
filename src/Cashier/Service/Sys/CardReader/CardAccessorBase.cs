using Cashier.Device.CardReader;
using Cashier.Model.Enums;
using System;

namespace Cashier.Service.Sys.CardReader
{
    /// <summary>
    /// 卡片访问器的抽象类，用于处理卡片的连接、读取、写入等操作。
    /// </summary>
    public abstract class CardAccessorBase : ICardAccessor
    {
        /// <summary>
        /// 连接到卡片接口。
        /// </summary>
        /// <param name="connectParam">卡片的连接设置参数。</param>
        /// <returns>一个包含连接是否成功、错误信息和卡片网关的元组。</returns>
        public abstract Tuple<bool, string, int> Connect(CardReadItemSetting connectParam);

        /// <summary>
        /// 关闭至卡片读写器的连接。
        /// </summary>
        /// <param name="handle">卡片读写器句柄。</param>
        public abstract void Close(int handle);

        /// <summary>
        /// 获取卡片序列号。
        /// </summary>
        /// <param name="handle">卡片读写器句柄。</param>
        /// <param name="keyA">钥匙A。</param>
        /// <param name="halt">操作后是否暂停卡片。</param>
        /// <returns>一个包含操作是否成功和卡片序列号的元组。</returns>
        public abstract Tuple<bool, string> ReadCardNo(int handle,
            byte[] keyA,
            bool halt);

        /// <summary>
        /// 写入卡片序列号到卡片存储位置。
        /// </summary>
        /// <param name="handle">卡片读写器的句柄。</param>
        /// <param name="cardNo">卡片序列号。</param>
        /// <param name="keyA">钥匙A。</param>
        /// <param name="keyB">钥匙B。</param>
        public abstract void WriteCardNo(int handle, string cardNo, byte[] keyA, byte[] keyB);

        /// <summary>
        /// 获取卡片的状态信息。
        /// </summary>
        /// <param name="handle">卡片读写器句柄。</param>
        /// <param name="keyA">钥匙A。</param>
        /// <returns>卡片的状态信息。</returns>
        public abstract CardFillState GetCardFillState(int handle,
            byte[] keyA);
    }
}
