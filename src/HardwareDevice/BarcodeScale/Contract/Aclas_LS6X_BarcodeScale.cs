using HardwareDevice.Common.Enums;
using HardwareDevice.Enums;
using HardwareDevice.Factory.BarCode;
using HardwareDevice.Helper;
using HardwareDevice.Model;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace HardwareDevice.BarcodeScale.Contract
{
    /// <summary>
    /// 顶尖LS6X系列（LS615/IS615）条码秤。PLU和热键写成制表符分隔的文本文件（首行为字段名），
    /// 再由顶尖SDK的同步任务下发到秤；条码格式使用秤上的设置
    /// </summary>
    public class Aclas_LS6X_BarcodeScale : BarcodeScaleBase
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        /// <summary>SDK 动态库相对路径</summary>
        private const string AclasSdk = @"BarcodeScale\Aclas\AclasSDK.dll";

        /// <summary>秤的默认通讯端口</summary>
        private const int DefaultPort = 5002;

        /// <summary>任务类型：下发</summary>
        private const int ProceTypeDownload = 0;

        /// <summary>数据类型：PLU</summary>
        private const int DataTypePlu = 0x0000;

        /// <summary>数据类型：热键</summary>
        private const int DataTypeHotKey = 0x0003;

        /// <summary>单位：千克 / 个</summary>
        private const int UnitKg = 4;
        private const int UnitPcs = 10;

        [DllImport(AclasSdk, CallingConvention = CallingConvention.StdCall)]
        private static extern bool AclasSDK_Initialize(IntPtr adjuct);

        [DllImport(AclasSdk, CallingConvention = CallingConvention.StdCall)]
        private static extern void AclasSDK_Finalize();

        /// <summary>
        /// 同步执行任务，返回0为成功
        /// </summary>
        [DllImport(AclasSdk, CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi)]
        private static extern int AclasSDK_Sync_ExecTaskA(string addr, int port, int protocolType, int proceType, int dataType, string fileName);

        /// <summary>本次是否有热键需要下发</summary>
        private bool _hasHotKey;

        public override BarCodeScaleModel ScaleModel => BarCodeScaleModel.Aclas_LS615;

        public override bool IsUserPort => false;

        public override string[] SdkFiles => new[] { "AclasSDK.dll" };

        private static Encoding FileEncoding => global::Printer.HardwareDevice.Helper.EncoderHelper.Encoding_GB18030;

        /// <summary>
        /// 清空上次下发的数据文件
        /// </summary>
        public override void Init(BarcodeScaleItem scaleItem, BarcodeScaleRule barcodeConfig)
        {
            try
            {
                Directory.CreateDirectory(DataPath);
                foreach (var file in Directory.GetFiles(DataPath))
                {
                    File.Delete(file);
                }
                _hasHotKey = false;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "顶尖条码秤初始化失败");
            }
        }

        public override bool CheckDll()
        {
            var dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AclasSdk);
            if (!File.Exists(dll))
            {
                _logger.Warn("顶尖条码秤SDK不存在：" + dll);
                return false;
            }
            return true;
        }

        /// <summary>
        /// PLU号为秤码，商品编码为条码秤条码；计重商品的单价换算为每千克价格（元，两位小数）
        /// </summary>
        public override Task<bool> GeneratePLUFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleItem barcodeScaleItem, BarcodeScaleRule Rules)
        {
            var sb = new StringBuilder();
            sb.AppendLine(string.Join("\t", "ID", "ItemCode", "Name1", "UnitID", "Price", "ValidDate"));
            foreach (var p in scaleProducts)
            {
                bool byPiece = p.WeightWay == 2;
                var price = byPiece ? p.SalePrice : p.SalePrice.ToKgPrice(p.puName);
                sb.AppendLine(string.Join("\t",
                    p.SteelyardCode,
                    p.ScaleBarCode,
                    (p.pName ?? string.Empty).Replace("\t", " "),
                    byPiece ? UnitPcs : UnitKg,
                    ScaleDecimalUtils.ToRound(price, 2).ToString("0.00"),
                    (int)Math.Max(p.ExpireDays, 0)));
            }
            SavePluFile(sb.ToString(), FileEncoding);
            return Task.FromResult(true);
        }

        /// <summary>
        /// 热键号为整数的商品按热键号写入热键文件，同一热键取第一个商品
        /// </summary>
        public override Task<bool> GenerateHotKeyFile(List<ScaleBarProductItem> scaleProducts, BarcodeScaleRule barcodeConfig)
        {
            var hotKeys = scaleProducts
                .Where(p => int.TryParse(p.HotKey, out var key) && key > 0)
                .GroupBy(p => int.Parse(p.HotKey))
                .OrderBy(g => g.Key)
                .ToList();
            _hasHotKey = hotKeys.Any();
            if (!_hasHotKey)
            {
                return Task.FromResult(true);
            }
            var sb = new StringBuilder();
            sb.AppendLine(string.Join("\t", "ButtonIndex", "PluID"));
            foreach (var group in hotKeys)
            {
                sb.AppendLine(string.Join("\t", group.Key, group.First().SteelyardCode));
            }
            SaveHotkeyFile(sb.ToString(), FileEncoding);
            return Task.FromResult(true);
        }

        public override Task<bool> Upload(string ip, int port)
        {
            return Task.Run(() =>
            {
                if (!CheckDll())
                {
                    return false;
                }
                if (port <= 0)
                {
                    port = DefaultPort;
                }
                if (!AclasSDK_Initialize(IntPtr.Zero))
                {
                    _logger.Error("顶尖SDK初始化失败");
                    return false;
                }
                try
                {
                    var result = AclasSDK_Sync_ExecTaskA(ip, port, 0, ProceTypeDownload, DataTypePlu, PluFile);
                    _logger.Info($"顶尖条码秤[{ip}:{port}]下发PLU返回：{result}");
                    if (result != 0)
                    {
                        return false;
                    }
                    if (_hasHotKey)
                    {
                        result = AclasSDK_Sync_ExecTaskA(ip, port, 0, ProceTypeDownload, DataTypeHotKey, HotkeyFile);
                        _logger.Info($"顶尖条码秤[{ip}:{port}]下发热键返回：{result}");
                    }
                    return result == 0;
                }
                finally
                {
                    AclasSDK_Finalize();
                }
            });
        }
    }
}
