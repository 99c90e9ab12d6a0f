/*
 * Keeps one process-wide scale driver and turns its kilogram readings into events in the chosen
 * unit. CreateScale builds the driver through the factory, StartAsync connects and subscribes
 * HandleWeightReceived, and Stop unsubscribes and closes it; those two share a one-slot semaphore.
 * Every reading, whether pushed, pulled by PublishWeight or replayed after the accumulated weight
 * changes, is stored and, in continuous mode, reduced by the accumulated weight before conversion.
 * CreateScale must run before StartAsync, and a unit other than None must be set before any
 * reading is converted.
 */
using Printer.HardwareDevice.Paramter.Connect;
using HardwareDevice.Common.Enums;
using HardwareDevice.Common.Utils;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Factory;
using HardwareDevice.Interface;
using HardwareDevice.Paramter.connect;
using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace HardwareDevice.EleScale
{
    /// <summary>
    /// 电子秤管理器（单例模式，线程安全）
    /// </summary>
    public class ScaleManager
    {
        /// <summary>
        /// 默认单位，kg
        /// </summary>
        public const ScaleUnit DefualtUnit = ScaleUnit.kg;

        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        // 使用Lazy实现线程安全的延迟初始化
        private static readonly Lazy<ScaleManager> _instance =
            new Lazy<ScaleManager>(() => new ScaleManager());

        /// <summary>
        /// Serialises StartAsync and Stop; no other member takes it.
        /// </summary>
        private readonly SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);
        private IScale _scale;
        private SerialPortConnect _serialPortConnect;
        private bool _isEnableContinuousWeighing = false;
        private ScaleUnit _currentScaleUnit = ScaleUnit.None;

        /// <summary>
        /// The last reading exactly as the driver delivered it, before subtraction or conversion;
        /// Stop clears it.
        /// </summary>
        private ScaleWeightData _lastScaleWeightData;

        // 私有构造函数
        private ScaleManager() { }

        /// <summary>
        /// 实例单例
        /// </summary>
        public static ScaleManager Instance => _instance.Value;

        /// <summary>
        /// 累积重量（kg）
        /// </summary>
        private decimal _curAccumulatedWeight = 0.000m;
        /// <summary>
        /// 假 称-物 累积重量
        /// </summary>
        public decimal CurAccumulatedWeight => _curAccumulatedWeight;
        /// <summary>
        /// 判断是否连续称重
        /// </summary>
        public bool IsContinuousWeight => _isEnableContinuousWeighing;

        //判断电子秤是否已连接，返回布尔值
        public bool IsConnect => _scale != null && _scale.IsConnected;
        //获取电子秤称量单位，返回ScaleUnit枚举类型
        public ScaleUnit ScaleUnit => _currentScaleUnit;

        /// <summary>
        /// 获取当前商品重量（kg）
        /// </summary>
        /// <param name="NewWeight">电子秤重量（kg）</param>
        /// <param name="ProductWeight">商品重量（kg）</param>
        /// <returns>当前商品重量（kg）</returns>
        public decimal GetCurrentProductWeight(decimal NewWeight, decimal ProductWeight)
        {
            // Outside continuous mode, or with nothing accumulated, the scale weight is returned
            // unchanged. Otherwise the accumulated weight minus the product weight is subtracted:
            // NewWeight 0.300, accumulated 1.200 and ProductWeight 0.500 give 0.300 − (1.200 −
            // 0.500) = −0.400.
            if (_isEnableContinuousWeighing == false)
            {
                return NewWeight;
            }

            if (CurAccumulatedWeight <= 0)
            {
                return NewWeight;
            }
            else
            {
                return NewWeight - (Math.Abs(CurAccumulatedWeight) - Math.Abs(ProductWeight));
            }
        }

        /// <summary>
        /// 配置称（重启生效）
        /// </summary>
        /// <param name="eScaleConfig"></param>
        public void CreateScale(EScaleConfig eScaleConfig)
        {
            // A connected scale is left as it is. Otherwise the connection parameters and
            // continuous flag are replaced and a new driver is built; no connection is opened
            // until StartAsync.
            if (IsConnect) return;

            _serialPortConnect = ScaleConfigManager.GetSerialPortConnect(eScaleConfig);
            _isEnableContinuousWeighing = eScaleConfig.IsEnableContinuousWeighing;

            ScaleFactoryParamter scaleFactoryParamter = new ScaleFactoryParamter()
            {
                ScaleBrand = eScaleConfig.Brand,
                ScaleModel = eScaleConfig.Model,
                Paramter = _serialPortConnect,
            };
            ScaleProcessorFactory processorFactory = new ScaleProcessorFactory(scaleFactoryParamter);

            _scale = processorFactory.CreateScaleProcessor();

            _logger.Info("电子秤实例创建成功，端口：" + _serialPortConnect.PortName);
        }

        /// <summary>
        /// Changes only the stored unit or the continuous flag. The accumulated weight is not
        /// reset, and the next reading uses the new value.
        /// </summary>
        public void SetConfig(ScaleUnit ScaleUnit)
        {
            _currentScaleUnit = ScaleUnit;
        }
        public void SetConfig(bool IsEnableContinuousWeighing)
        {
            _isEnableContinuousWeighing = IsEnableContinuousWeighing;
        }

        /// <summary>
        /// 电子秤重量变化事件
        /// </summary>
        public event Action<ScaleWeightData> OnWeightReceived;

        /// <summary>
        /// 启动电子秤服务
        /// </summary>
        public async Task<bool> StartAsync(ScaleUnit ScaleUnit)
        {
            // Without CreateScale the parameters are null, so the start fails at once, before the
            // semaphore is taken.
            if (_serialPortConnect == null)
            {
                _logger.Warn("电子秤连接参数未设置");
                return false;
            }

            await _semaphore.WaitAsync().ConfigureAwait(false);
            try
            {
                // Run off the caller's context, so the driver's awaits never wait for a thread blocked in Stop.
                var success = await Task.Run(() => _scale.ConnectAsync(_serialPortConnect)).ConfigureAwait(false);
                if (success)
                {
                    // Removing the handler before adding it keeps a single subscription when
                    // StartAsync is called again on the same driver.
                    _scale.OnWeightReceived -= HandleWeightReceived;
                    _scale.OnWeightReceived += HandleWeightReceived;
                    _logger.Info("电子秤已启动");
                }
                else
                {
                    _logger.Info("电子秤启动失败");
                }
                // The unit is stored whether or not the connection succeeded, so later readings
                // can still be converted.
                _currentScaleUnit = ScaleUnit;
                return success;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "电子秤启动失败: " + ex.Message);
                return false;
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// 秤重量数据
        /// </summary>
        public ScaleWeightData ScaleWeightData => _lastScaleWeightData?.Clone();

        /// <summary>
        /// 发布重量
        /// </summary>
        /// <returns></returns>
        public async Task PublishWeight()
        {
            // Pulls one reading from the driver and sends it down the same path as pushed
            // readings; a null reading is skipped.
            var weight = await _scale.GetWeightAsync();
            if (weight != null)
            {
                HandleWeightReceived(null, weight);
            }
        }

        /// <summary>
        /// 处理重量更新(转换为当前单位的重量)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleWeightReceived(object sender, ScaleWeightData e)
        {
            //设置秤体重量（公斤）
            _lastScaleWeightData = e;

            _logger.Info(e.NetWeight);

            // Outside continuous mode the reading is only converted. In continuous mode the
            // accumulated weight is subtracted first: 1.500 on the scale with 1.200 accumulated is
            // raised as 0.300, while the stored last reading keeps 1.500.
            if (!_isEnableContinuousWeighing)
            {
                //转换为当前单位 返回
                var convertData = ConverUnit(e);

                OnWeightReceived?.Invoke(convertData);
                return;
            }

            //计算连续称重重量（kg）
            var newWeight20 = e.NetWeight - _curAccumulatedWeight;
            //返回最新重量（kg）
            var newWeight21 = new ScaleWeightData();
            // A new object is built so the stored last reading is not changed; both weights pass
            // through NumberUtil.RoundFixed.
            newWeight21.Status = e.Status;
            newWeight21.NetWeight = NumberUtil.RoundFixed(newWeight20);
            newWeight21.TWeight = NumberUtil.RoundFixed(e.TWeight);

            //转换为当前单位 返回
            var convertData2 = ConverUnit(newWeight21);

            OnWeightReceived?.Invoke(convertData2);

            return;
        }

        /// <summary>
        /// 单位转换
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private ScaleWeightData ConverUnit(ScaleWeightData e)
        {
            // With no unit set this throws. When called from HandleWeightReceived, the exception
            // reaches whoever delivered the reading: the driver event, PublishWeight, AddWeight or
            // ReduceWeight.
            if (_currentScaleUnit == ScaleUnit.None)
            {
                throw new Exception("当前称重单位未设置");
            }

            return NewMethod(e);
        }

        private ScaleWeightData NewMethod(ScaleWeightData e)
        {
            // For kg and 公斤 the same instance is returned without copying. Other units get a new
            // object with both weights converted from kilograms and the status kept.
            if (_currentScaleUnit == ScaleUnit.kg || _currentScaleUnit == ScaleUnit.公斤)
            {
                return e;
            }
            ScaleWeightData newWeight = new ScaleWeightData()
            {
                NetWeight = e.NetWeight.FromKilogramTo(_currentScaleUnit),
                TWeight = e.TWeight.FromKilogramTo(_currentScaleUnit),
                Status = e.Status,
            };
            return newWeight;
        }

        /// <summary>
        /// 停止电子秤服务
        /// </summary>
        public void Stop()
        {
            // Stop blocks synchronously on the semaphore, so it waits for any StartAsync in
            // progress. The driver instance is kept and can be started again.
            if (_scale == null) return;

            _semaphore.Wait();
            try
            {
                _scale.OnWeightReceived -= HandleWeightReceived;
                _scale.Close();
                // Clearing the last reading makes GetWeightAndConvert return EmptyWeight until a
                // new reading arrives.
                _lastScaleWeightData = null;
                _logger.Info("电子秤已停止");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "停止失败: " + ex.Message);
            }
            finally
            {
                _semaphore.Release();
            }
        }

        /// <summary>
        /// 获取最新重量
        /// </summary>
        /// <returns></returns>
        public Task<ScaleWeightData> GetWeightAsync()
        {
            // Without a driver this returns the shared EmptyWeight instead of throwing. Otherwise
            // the driver's reading is returned as is, with no subtraction or unit conversion.
            if (_scale == null)
            {
                _logger.Warn("电子秤实例未创建，请先调用CreateScale方法创建电子秤实例");
                return Task.FromResult(ScaleResult.EmptyWeight);
            }
            return _scale.GetWeightAsync();
        }

        /// <summary>
        /// 获取称重并转换为当前称重单位
        /// </summary>
        /// <returns></returns>
        public ScaleWeightData GetWeightAndConvert()
        {
            if (_scale == null)
            {
                _logger.Warn("电子秤实例未创建，请先调用CreateScale方法创建电子秤实例");
                return ScaleResult.EmptyWeight;
            }
            // Uses a clone of the last stored reading rather than asking the driver, and never
            // subtracts the accumulated weight, even in continuous mode.
            var sw = ScaleWeightData;
            if (sw == null)
            {
                _logger.Warn($"电子秤取重为null");
                return ScaleResult.EmptyWeight;
            }
            return ConverUnit(sw);
        }

        /// <summary>
        /// 秤清零
        /// </summary>
        public void SetZero()
        {
            if (_scale == null)
            {
                _logger.Warn("电子秤实例未创建，请先调用CreateScale方法创建电子秤实例");
                return;
            }
            // Zero, Tare and OpenCashBox call the driver and do not wait for a result. The driver
            // Zero and Tare methods shown are async void, so these calls may return before the
            // commands are sent.
            _scale.Zero();
        }
        /// <summary>
        /// 秤去皮
        /// </summary>
        public void Tare()
        {
            if (_scale == null)
            {
                _logger.Warn("电子秤实例未创建，请先调用CreateScale方法创建电子秤实例");
                return;
            }
            _scale.Tare();
        }
        /// <summary>
        /// 打开钱箱
        /// </summary>
        public void OpenCashBox()
        {
            if (_scale == null)
            {
                _logger.Warn("电子秤实例未创建，请先调用CreateScale方法创建电子秤实例");
                return;
            }
            _scale.OpenCashBox();
        }

        #region Accumulated

        /// <summary>
        /// 累积称重重量重置为0
        /// </summary>
        public void AccumulatedWeightResetToZero()
        {
            if (_scale == null)
            {
                return;
            }

            // Unlike ClearWeight, this resets even when continuous mode is off, and it does not
            // replay the last reading.
            this._curAccumulatedWeight = 0.000m;
        }

        /// <summary>
        /// 增加称重重量
        /// </summary>
        /// <param name="weight"></param>
        public void AddWeight(decimal weight)
        {
            if (_scale == null)
            {
                return;
            }
            if (!_isEnableContinuousWeighing)
            {
                return;
            }
            // The weight is rounded before it is added, then the last reading is replayed so
            // subscribers see the new net at once. For example, 1.500 on the scale with nothing
            // accumulated is raised as 0 after adding 1.500.
            this._curAccumulatedWeight += NumberUtil.RoundFixed(weight);
            if (_lastScaleWeightData != null)
            {
                HandleWeightReceived(null, _lastScaleWeightData);
            }
        }
        /// <summary>
        /// 清空称重重量
        /// </summary>
        public void ClearWeight()
        {
            if (_scale == null)
            {
                return;
            }
            if (!_isEnableContinuousWeighing)
            {
                return;
            }
            // Clears the total without replaying the last reading, so subscribers see the change
            // only with the next reading.
            this._curAccumulatedWeight = 0;
        }
        /// <summary>
        /// 重设称重重量
        /// </summary>
        /// <param name="weight"></param>
        public void ReSetWeight(decimal weight)
        {
            if (_scale == null)
            {
                return;
            }
            if (!_isEnableContinuousWeighing)
            {
                return;
            }
            // Sets the total exactly as given, without rounding and without replaying the last
            // reading.
            this._curAccumulatedWeight = weight;
        }
        /// <summary>
        /// 减少称重重量
        /// </summary>
        /// <param name="weight"></param>
        public void ReduceWeight(decimal weight)
        {
            if (_scale == null)
            {
                return;
            }
            if (!_isEnableContinuousWeighing)
            {
                return;
            }
            // Subtracts the rounded weight and replays the last reading, so the raised net grows
            // back by that amount.
            this._curAccumulatedWeight -= NumberUtil.RoundFixed(weight);
            if (_lastScaleWeightData != null)
            {
                HandleWeightReceived(null, _lastScaleWeightData);
            }
        }
        #endregion
    }
}
