/*
 * Card reader access: Connect returns a success flag, a message and an int that Close,
 * WriteCardNo, ReadCardNo and GetCardFillState then take as their handle, along with byte-array
 * keys.
 */
using Cashier.Device.CardReader;
using Cashier.Model.Enums;

namespace Cashier.Service.Sys.CardReader
{

    /// <summary>
    /// 卡实体读取器
    /// </summary>
    public interface ICardAccessor
    {
        Tuple<bool, string, int> Connect(CardReadItemSetting connectParam);

        void Close(int handle);

        void WriteCardNo(int handle, string cardNo, byte[] keyA, byte[] keyB);

        Tuple<bool, string> ReadCardNo(int handle, byte[] keyA, bool halt);

        CardFillState GetCardFillState(int handle, byte[] keyA);
    }
}
