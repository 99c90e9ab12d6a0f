using HardwareDevice.Enums;
using HardwareDevice.Factory.BarCode;
using HardwareDevice.Model;
using NLog;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace HardwareDevice.BarcodeScale
{
    /// <summary>
    /// 条码秤管理器（单例）：保存条码规则，按秤缓存处理类实例
    /// </summary>
    public class BarcodeScaleManager
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        private static readonly Lazy<BarcodeScaleManager> _instance = new(() => new BarcodeScaleManager());

        /// <summary>
        /// 同一时间只执行一个连接测试
        /// </summary>
        private readonly SemaphoreSlim _testLock = new(1, 1);

        private readonly ConcurrentDictionary<long, BarcodeScaleBase> _barcodeScales = new();

        private BarcodeScaleManager() { }

        public static BarcodeScaleManager Instance => _instance.Value;

        /// <summary>
        /// 当前门店的条码规则
        /// </summary>
        public BarcodeScaleRule ScaleRules { get; set; }

        /// <summary>
        /// 获取秤的处理类，同一秤且型号不变时复用
        /// </summary>
        public BarcodeScaleBase GetBarcodeScaleInstance(BarCodeScaleModel scaleModel, long balanceId)
        {
            return _barcodeScales.AddOrUpdate(balanceId,
                _ => BarcodeScaleFactory.GetScale(scaleModel),
                (_, old) => old.ScaleModel == scaleModel ? old : BarcodeScaleFactory.GetScale(scaleModel));
        }

        /// <summary>
        /// 清空缓存的处理类
        /// </summary>
        public void ClearBarcodeScaleDictionary()
        {
            _barcodeScales.Clear();
        }

        /// <summary>
        /// 测试条码秤连接，已有测试执行中时返回"请等待执行完成"
        /// </summary>
        public async Task<(bool Success, string ErrorMessage)> TestConnect(BarcodeScaleItem scaleItem)
        {
            if (!await _testLock.WaitAsync(0))
            {
                return (false, "请等待执行完成");
            }
            try
            {
                if (scaleItem == null || string.IsNullOrWhiteSpace(scaleItem.IpAddress))
                {
                    return (false, "IP地址不能为空");
                }
                var scale = GetBarcodeScaleInstance(scaleItem.ScaleModel, scaleItem.BalanceId);
                var success = await scale.CheckPingOrClientConnect(scaleItem.IpAddress, scaleItem.Port);
                return success ? (true, string.Empty) : (false, "连接失败，请检查网络或客户端连接");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "条码秤连接测试失败");
                return (false, ex.Message);
            }
            finally
            {
                _testLock.Release();
            }
        }
    }
}
