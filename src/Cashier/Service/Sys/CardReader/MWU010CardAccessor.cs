/*
 * Reads and writes a card number kept in sectors 0 and 1 of a card through MifareCardUtils and
 * Mwrf32 calls. Before touching any blocks, each operation loads a key for both sectors, locates
 * the card and authenticates the sector. The helpers ending in Ensured turn a failed step into a
 * ServiceException. Writing accepts a card that passes the factory key or the caller's key A, puts
 * an identity block in sector 0 and an encrypted number in sector 1, and then sets each sector to
 * the caller's keys. Reading and GetCardFillState probe the same keys to tell blank, foreign and
 * written cards apart.
 */
using Cashier.Device.CardReader;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Model.Enums;
using System;
using System.Linq;
using System.Text;
using NLog;

namespace Cashier.Service.Sys.CardReader
{
   public class MWU010CardAccessor : CardAccessorBase
	{
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();


        //这里需要根据实际部署情况修改
        //将要使用的扇区：扇区0和扇区1
        private static readonly int[] UseSectors = {0,1 };
        public override Tuple<bool, string, int> Connect(Device.CardReader.CardReadItemSetting connectParam)
        {
            //初始化成功返回初始化成功<应该是handle>。
            //初始化失败返回 0
            //波特率先写死，端口号为 0，波特率为9600
            int init = MifareCardUtils.Init(0, 9600);
            // A positive result is the handle used by every later call. Zero or a negative result
            // is reported as a failure with handle 0.
            if (init > 0)
            {
                return new Tuple<bool, string, int>(true, "读卡器初始化成功", init);
            }
            _logger.Info("读卡器连接失败，返回结果：<{0}>", init);
            return new Tuple<bool, string, int>(false, "读卡器连接失败", 0);
        }

        public override void Close(int handle)
        {
          MifareCardUtils.Exit(handle);
        }

        public override Tuple<bool, string> ReadCardNo(int handle, byte[] keyA, bool halt)
        {
            int Sector = 0;
            //读到返回卡号

            //装载读卡密钥
            LoadKey(handle, keyA);
            // The key is loaded before the card is located, so the following authentication of
            // sector 0 uses keyA.
            LocateCardEnsured(handle);

            //验证当前读到的扇区
            var authR1 = AuthSector(handle, Sector);
            // If keyA fails, the factory key is tried. Success means an unwritten card and is
            // reported as blank; otherwise the card's keys are unknown here. Both cases throw
            // instead of returning false.
            if (MifareCardUtils.IsFailed(authR1))
            {
                LoadKey(handle, Mwrf32.FactoryKeyA);
                LocateCardEnsured(handle);
                if (MifareCardUtils.IsSuccess(AuthSector(handle, Sector)))
                {
                    ResetDevice(handle);
                    throw new ServiceException("当前卡是空白卡，请放入正确的卡");
                }
                //如果使用默认密钥无法成功验证扇区，则说明该卡不是正确的卡
                throw new ServiceException("无法识别的卡");
            }
            //进行密码验证
            AuthSectorEnsured(handle, Sector);

            //0扇区Block1
            var pNr = MifareCardUtils.ReadBlock(handle, Sector, 1);

            //1扇区Block0 Block1存放的是卡号信息
            Sector = 1;
            // Sector 1 needs its own authentication before its blocks are read. LoadKey already
            // loaded keyA for it.
            AuthSectorEnsured(handle, Sector);
            var cardNoR1 = MifareCardUtils.ReadBlock(handle, Sector, 0);
            var cardNoR2 = MifareCardUtils.ReadBlock(handle, Sector, 1);

            // A failed block read returns false with a message, unlike the authentication failures
            // above, which throw.
            if (!pNr.Item1 || !cardNoR1.Item1 || !cardNoR2.Item1)
            {
                return new Tuple<bool, string>(false, "读卡失败，无法识别的卡");
            }

            //需要将卡号中的末尾 0 占位符去除掉
            var cardNo = (cardNoR1.Item2 + cardNoR2.Item2).Replace("\0", "");
            // The number spans sector 1 blocks 0 and 1, matching the two halves WriteCardNo writes
            // from buffer offsets 0 and 16.
            _logger.Info("读卡成功，卡号：[" + cardNo + "]");

            Beep(handle);
            // With halt the card is halted after the read; otherwise ResetDevice is called.
            if (halt)
            {
                MifareCardUtils.Halt(handle);
            }
            else
            {
                ResetDevice(handle);
            }
            return new Tuple<bool, string>(true, cardNo);
        }

        private static void ResetDevice(int handle)
        {
            const int OpenLight = 30;
            Mwrf32.rf_reset(handle, OpenLight);
        }

        public override void WriteCardNo(int handle, string cardNo, byte[] keyA, byte[] keyB)
        {
            //第一次写卡使用工厂密码，写卡成功后改为自定义密码。

            //使用工厂密码尝试验证扇区0，验证成功则说明该卡还是一个未使用过卡
            var authR1 = LoadKeyAndAuthSector0(handle, Mwrf32.FactoryKeyA);
            // If the factory key passes, the card is blank. Otherwise a card that passes keyA was
            // written with these keys and may be rewritten. Writing stops only when both keys
            // fail.
            if (MifareCardUtils.IsFailed(authR1))
            {
                //如果失败则尝试使用给定的密码验证扇区0，如果成功则说明该卡被使用过，却使用的指定个密码
                authR1 = LoadKeyAndAuthSector0(handle, keyA);
                if (MifareCardUtils.IsFailed(authR1))
                {
                    //如果失败则说明无办法写入，卡已被使用
                    throw new ServiceException("由于卡片密码验证失败，无法写卡");
                }
            }

            //************************************************
            //身份块位于扇区0的Block1，格式为：01 00 00 00 + 单位代码(8字节) + 日期MMdd(4字节)
            //单位代码不足8位时左侧用0补齐

            //如果扇区0都验证通过，则进行扇区0的身份写入
            var section = 0;

            // The identity goes to sector 0 block 1, which is absolute block 1 by GetBlockIndex
            // (0*4+1).
            var  babyDay = BuildIdentity();
            int blockNr = GetBlockIndex(0, 1);//扇区0身份块
            // This authenticates again with the key that passed the check above, because
            // LoadKeyAndAuthSector0 left that key loaded.
            AuthSectorEnsured(handle, 0);
            WriteDataEnsured(handle, blockNr, babyDay);

            //更新密码并写入
            ChangeKeyEnsured(handle, 0, keyA, keyB);
            //更新扇区1卡号
            section = 1;
            // Sector 1 is authenticated with the key loaded for it during the key check above,
            // since only sector 0's keys have changed so far.
            AuthSectorEnsured(handle, section);
            // The card number occupies absolute blocks 4 and 5 (1*4+0 and 1*4+1).
            int cardNoPart1Nr = GetBlockIndex(1, 0);//扇区1卡号块0
            int cardNoPart2Nr = GetBlockIndex(1, 1);//扇区1卡号块1
            // The number is copied into a zero-filled 32-byte buffer, so a shorter number is
            // padded with NULs. A number longer than 32 characters makes Array.Copy throw.
            var cardNoData = Enumerable.Repeat<byte>(0, 32).ToArray();
            Array.Copy(Encoding.Default.GetBytes(cardNo), 0, cardNoData, 0, cardNo.Length);
           
            // Each half is encrypted as its own block. The buffer from offset 0 goes to block 4,
            // and from offset 16 to block 5.
            WriteCardNoPart(handle, cardNoPart1Nr, cardNoData, 0);
            WriteCardNoPart(handle, cardNoPart2Nr, cardNoData, 16);

            //更新密码并写入
            ChangeKeyEnsured(handle, 1, keyA, keyB);
            Beep(handle);
        }

        public override CardFillState GetCardFillState(int handle, byte[] keyA)
        {
            var state = CardFillState.Empty;
            // The order matters. The factory key is tried first, so a blank card is Empty; keyA
            // then means Written; anything else is Unrecognized. Both probes need a card present,
            // or LocateCardEnsured throws.
            if (MifareCardUtils.IsSuccess(LoadKeyAndAuthSector0(handle, Mwrf32.FactoryKeyA)))
            {
                //崭新卡，可以不经过验证，直接写入单位加密身份
                state = CardFillState.Empty;
            }
            else if (MifareCardUtils.IsSuccess(LoadKeyAndAuthSector0(handle, keyA)))
            {
                //已使用卡
                state = CardFillState.Written;
            }
            else
            {
                //非崭新卡也无法验证，说明已被其他系统使用过
                state = CardFillState.Unrecognized;
            }
            // The reader is reset before returning, whatever the state.
            ResetDevice(handle);
            return state;
        }

        private void LocateCardEnsured(int handle)
        {
            // Card reports whether a card was found, along with its serial. If none is found, this
            // throws with advice to place the card again.
            var locate = MifareCardUtils.Card(handle);
            if(!locate.Item1)
            {
                throw new ServiceException("未发现卡，请将卡片正确放到读卡器上，或将卡拿起重新放一下");
            }
            _logger.Info($"发现卡，卡序列号：{locate.Item2}");
        }

        /// <summary>
        /// 加载密钥，然后进行扇区0验证
        /// </summary>
        /// <param name="handle"></param>
        /// <param name="key"></param>
        private short LoadKeyAndAuthSector0(int handle, byte[] key)
        {

            LoadKey(handle, key);
            LocateCardEnsured(handle);
            //验证扇区-扇区0
            return AuthSector(handle, 0);
        }

        private static int GetBlockIndex(int sector, int block)
        {
            // Each sector spans four blocks. For example, sector 1 block 1 is absolute block 5.
            return sector * 4 + block;
        }

        /// <summary>
        /// 写入卡号加密后的数据
        /// </summary>
        private static void WriteCardNoPart(int handle, int cardNoPart1Nr, byte[] cardNoData, int startIndex/*写入加密卡号的开始索引*/)
        {
            var data = MifareCardUtils.EncryptOneBlock(cardNoData, startIndex);
            WriteDataEnsured(handle, cardNoPart1Nr, data);
        }

        private static byte[] BuildIdentity()
        {
            // Bytes 0-3 are 01 00 00 00, bytes 4-11 hold the tenant code left-padded with '0' to 8
            // characters, and bytes 12-15 hold the current MMdd. For example, code 123 on 5 March
            // gives 000001230305. A code longer than 8 characters overflows the 16 bytes, and the
            // copy throws.
            var babyDay = new byte[16];
            babyDay[0] = 0x01;
            babyDay[1] = 0x00;
            babyDay[2] = 0x00;
            babyDay[3] = 0x00;

            //前四个字节为01 00 00 00，后续的十二个字节为单位代码(8字节)+日期(4字节)
            var sysCode = ShareData.TenantCode.PadLeft(8, '0');
            var month = DateTime.Now.ToString("MMdd");
            var identity = sysCode + month;
            Array.Copy(Encoding.Default.GetBytes(identity), 0, babyDay, 4, identity.Length);
            return babyDay;
        }

        private static void WriteDataEnsured(int handle, int blockNr,byte[] data)
        {
            var writeResult = Mwrf32.rf_write(handle, blockNr, data);
            LogResult(nameof(Mwrf32.rf_write), writeResult);
            // rf_write signals success with 0. Any other code throws.
            if (writeResult != 0)
            {
                throw new ServiceException("写入数据失败：无法访问");
            }
        }
        private static void AuthSectorEnsured(int handle, int sector)
        {
            if (MifareCardUtils.IsFailed(AuthSector(handle, sector)))
            {
                throw new ServiceException($"扇区[{sector}]密码验证失败，无法访问");
            }
        }
        private static void ChangeKeyEnsured(int handle, int sector, byte[] keyA, byte[] keyB)
        {
            var changeResult = Mwrf32.rf_changeb3(handle, sector, keyA, 0, 0, 0, 1, 0, keyB);
            LogResult(nameof(Mwrf32.rf_changeb3), changeResult);
            if (MifareCardUtils.IsFailed(changeResult))
            {
                throw new ServiceException("芯片密码修改失败，无法操作");
            }
        }
        private static short AuthSector(int handle, int sector)
        {
            // The result code is returned unchecked. The probing callers test it themselves, while
            // AuthSectorEnsured throws on failure.
            var authResult = Mwrf32.rf_authentication(handle, 0, sector);
            LogResult(nameof(Mwrf32.rf_authentication), authResult);
            return authResult;
        }

        private static void LogResult(string api, short resultCode)
        {
            // The message is built only when debug logging is enabled.
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug($"IC卡操作-->{api}结果码（0为成功，其他为失败）：{resultCode}");
            }
        }

        //对要使用的扇区逐个装载密钥
        private void LoadKey(int handle, byte[] keyA)
        {
            // Load results are logged but not checked. Success is decided by the authentication
            // that follows.
            foreach (var sc in UseSectors)
            {
                var loadResult = Mwrf32.rf_load_key(handle, 0, sc, keyA);
                LogResult($"rf_load_key[sector:{sc}]", loadResult);
            }
        }

        private static void Beep(int handle)
        {
            MifareCardUtils.Beep(handle, 25);
        }
    }
}
