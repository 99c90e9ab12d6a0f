/*
 * Keeps process-wide settings in sync with change events. A single shared instance subscribes to
 * the sale-config and product-display events when StartTracking runs. Each handler then copies the
 * new value into the global stores that other code reads. Nothing is tracked until StartTracking
 * is called.
 */
using Cashier.Common;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using Cashier.Core.Event;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Main;
using Cashier.Model;
using NLog;
using Newtonsoft.Json;
using Prism.Events;
using System;
using Cashier.Infrastructure;
using Shared.Services.Service.Speech;

namespace Cashier.Business.DataChanging
{
    /// <summary>
    /// 数据追踪器，接收其他模块的数据变更消息
    /// </summary>

    public class DataTracker
    {
        private readonly IEventAggregator _eventAggregator;

        //追踪参数配置变更
        private DataTracker()
        {
            // Runs while the shared instance is initialized, so the container must already resolve
            // IEventAggregator when the class is first used.
            _eventAggregator = GlobalContainer.Resolve<IEventAggregator>();
        }

        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();
        private static readonly DataTracker s_dataTracker = new DataTracker();

        public static DataTracker Instance => s_dataTracker;

        /// <summary>
        /// Each call adds another subscription to both events, so it should run once; a failure
        /// goes to the exception handler instead of propagating.
        /// </summary>
        public void StartTracking()
        {
            try
            {
                //收银参数实时刷新
                _eventAggregator.GetEvent<SaleConfigChangedEvent>().Subscribe(OnSaleConfigChanged);
                //系统收银界面显示设置
                _eventAggregator.GetEvent<ProductShowConfigChangedEvent>().Subscribe(OnProductShowInfoChanged);
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, "启动数据追踪器出错");
            }
        }

        private void OnProductShowInfoChanged(ProductShowInfo newConfig)
        {
            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug("收到商品显示参数变更通知:" + JsonConvert.SerializeObject(newConfig));
            }
            Pos.Instance.Data.ProductShowInfo = newConfig;
            ShareData.ProductShowInfo = newConfig;
        }

        private void OnSaleConfigChanged(SaleConfig saleConfig)
        { 
            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug("收到收银参数变更通知:"+ JsonConvert.SerializeObject(saleConfig));
            }
           
            // The event object replaces the global config, then its volume is copied to the global
            // value and applied to the sound output.
            GlobalObject.SaleConfig= saleConfig;

            Common.Global.Global.Volume = saleConfig.Volume;
            //收银音量相关
            SoundUtil.SetVolume(saleConfig.Volume);
        }
    }
}
