/*
 * Records, for each data code, the time and content hash of its last sync, using an EntityBaseDAL
 * over DataSyncPointPo. CreateOrUpdate looks up the existing point through GetByDataCode and then
 * inserts or updates it. When the same hash comes back twice in a row, it pushes the sync time
 * forward by one second so the next sync moves past it. ResetAll deletes every point.
 */
using Cashier.Data.DAL;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Model.DbEntity;
using NLog;
using System;
using System.Collections.Generic;
using Cashier.Common.Extens;
using Cashier.Common.Util;

namespace Cashier.Service.DataSync
{
    /// <summary>
    /// 数据同步点管理：每个同步任务有自己的同步点
    /// </summary>
    public class DataSyncPointService
    {
        static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        readonly EntityBaseDAL<DataSyncPointPo> _syncPointDal = new EntityBaseDAL<DataSyncPointPo>();

        /// <summary>
        /// 重置全部同步点
        /// </summary>
        public void ResetAll()
        {
            _syncPointDal.DeleteAll();
        }

        /// <summary>
        /// 创建或更新同步点数据
        /// </summary>
        public void CreateOrUpdate(string dataCode, DateTime lastSync, string lastHash)
        {
            var po = GetByDataCode(dataCode);

            // isNew must be captured before po is replaced by a new object, because it decides
            // both the hash check and insert versus update.
            var isNew = po == null;
            if (po == null)
                po = new DataSyncPointPo
                {
                    DataCode = dataCode,
                    CreateTime = DateTime.Now
                };

            // 如果连续两次同步得到的数据内容的hash值一样，说明可能是顶部或底部的记录没变化，但还是有新记录
            // 可能由于lastSync的日期精度没那么高导致的，这里把同步点往后1秒
            if (!isNew && po.LastHash == lastHash)
            {
                // Example: stored hash equals lastHash and lastSync is 10:00:00, so 10:00:01 is
                // saved. A new point never takes this branch.
                lastSync = lastSync.AddSeconds(1);
                if (_logger.IsDebugEnabled)
                    _logger.Debug("由于连续两次同步的内容相同，为避免无限同步问题，同步点增加1秒为:" + lastSync.ToDateTimeString());
            }

            po.LastSync = lastSync;
            po.LastHash = lastHash;
            // ModifyTime is set on both insert and update; CreateTime is only set when the point
            // is new.
            po.ModifyTime = DateTime.Now;
            if (isNew)
                _syncPointDal.Insert(po);
            else
                _syncPointDal.UpdateById(po);
        }

        /// <summary>
        /// 获取同步点
        /// </summary>
        public DataSyncPointPo? GetByDataCode(string dataCode)
        {
            // Matches on DataCode alone; a null result means no point exists yet, which
            // CreateOrUpdate treats as an insert.
            return _syncPointDal.GetByCondition(new { DataCode = dataCode });
        }

        /// <summary>
        /// 获取全部同步点
        /// </summary>
        public List<DataSyncPointPo> GetAllSyncPoints()
        {
            return _syncPointDal.GetAll();
        }
    }
}
