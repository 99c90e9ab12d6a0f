/*
 * Applies the sale setting for launching at system startup. InitAutoStartStatus resolves the scale
 * config service from the global container, reads the sale config through PosSettingService, and
 * calls PowerBoot.Start or PowerBoot.Stop to match it.
 */
using Cashier.Common.Util;
using Cashier.Service.Sys.Setting;
using Scales.Share.Interface;
using System;
using Cashier.Infrastructure;
using NLog;

namespace Cashier.Service.Common
{
    /// <summary>
    /// 开机自启动助手
    /// </summary>
    public class OpenAutoStartHelper
    {
        /// <summary>
        /// 初始化开机自启动状态
        /// </summary>
        public void InitAutoStartStatus()
        {
            try
            {
                var scaleService = GlobalContainer.Resolve<IScaleConfigService>();

                if (_posSettingService.GetSaleConfig(scaleService).IsAutoStartEnabled)
                {
                    PowerBoot.Start();
                }
                else
                {
                    PowerBoot.Stop();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including resolving the service from the container, is logged and
                // not rethrown, so callers never see it.
                _logger.Error(ex, "初始化开机自启动状态失败");
            }
        }

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly PosSettingService _posSettingService = new PosSettingService();
    }
}
