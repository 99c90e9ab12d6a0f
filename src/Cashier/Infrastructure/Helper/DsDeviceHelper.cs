/*
 * Reports whether Windows lists at least one DirectShow video input device, such as a camera.
 */
using System;
using System.Linq;
using DirectShowLib;
using NLog;

namespace Cashier.Infrastructure.Helper
{
    public class DsDeviceHelper
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        public static bool HasVideos()
        {
            DsDevice[] ds = null;
            try
            {
                ds = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice);
            }
            catch (Exception e)
            {
                _logger.Error(e, "查询相机数量失败");
            }
            // If enumeration fails, ds stays null, so a count of 0 is logged and false is
            // returned.
            _logger.Info($"查询到相机数量:{ds?.Count() ?? 0},data={ds.ToJsonNullIgnore()}");
            return ds != null && ds.Any();
        }
    }
}
