/*
 * Stores and reads cashier shift records and their detail rows, using one data-access object per
 * entity type. GetOrAddShift reuses the store and worker's open shift (status 0) or inserts a new
 * one. SaveShift writes the given shift together with its item, product and category rows.
 * GetShiftLogsForUpload picks shifts with status 1 and upload status 0, and SetShiftUploaded or
 * IncreaseTryCount then records each upload attempt on that same row.
 */
using Cashier.Data.DAL;
using Cashier.Infrastructure.Model;
using Cashier.Model.DbEntity;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using Cashier.Common.Extens;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Data.Provider;
using Cashier.Infrastructure.Global;
using Cashier.Model.Enums;
using Cashier.Service.Common;

namespace Cashier.Service.Shift
{
    public class ShiftService
    {
        private static readonly Logger s_logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly EntityBaseDAL<PosShiftLog> _shiftLogDAL = new EntityBaseDAL<PosShiftLog>();
        private readonly EntityBaseDAL<ShiftItem> _shiftItemDal = new EntityBaseDAL<ShiftItem>();
        private readonly EntityBaseDAL<ShiftProductItem> _shiftProductItemDal = new EntityBaseDAL<ShiftProductItem>();
        private readonly EntityBaseDAL<ShiftProductCategoryItem> _shiftProductCategoryItemDal = new EntityBaseDAL<ShiftProductCategoryItem>();

		/// <summary>
		/// 保存日结数据
		/// </summary>
		/// <param name="shiftLog"></param>
		/// <param name="shiftItems"></param>
		/// <param name="shiftProductItemList"></param>
		/// <param name="shiftProductCategoryItems"></param>
		public void SaveShift(PosShiftLog shiftLog, List<ShiftItem> shiftItems, List<ShiftProductItem> shiftProductItemList, List<ShiftProductCategoryItem> shiftProductCategoryItems)
		{
			// The shift update and every detail insert run inside one transaction call, so the
			// detail rows are written together with the shift.
			DbHelper.ExecuteTransaction(() =>
			{
				UserContextHelper.SetEntityCommonProperties(shiftLog);

				_shiftLogDAL.UpdateById(shiftLog);

				shiftItems.ForEach(item =>
				{
					UserContextHelper.SetEntityCommonProperties(item);
					// Each detail row is linked to its shift by copying the shift's ID, converted
					// to long, into ShiftId before the insert. The two loops below do the same.
					item.ShiftId = shiftLog.ID.ToLong();
					_shiftItemDal.Insert(item);
				});

				shiftProductItemList.ForEach(item =>
				{
					UserContextHelper.SetEntityCommonProperties(item);
					item.ShiftId = shiftLog.ID.ToLong();
					_shiftProductItemDal.Insert(item);
				});

				foreach (var productCategoryItem in shiftProductCategoryItems)
				{
					UserContextHelper.SetEntityCommonProperties(productCategoryItem);
					productCategoryItem.ShiftId = shiftLog.ID.ToLong();
					_shiftProductCategoryItemDal.Insert(productCategoryItem);
				}
			});
		}

        /// <summary>
        /// 通过当前登录的用户信息获取当前班次记录
        /// </summary>
        /// <param name="loginInfo"></param>
        /// <returns></returns>
        public PosShiftLog GetOrAddShift(UserInfo loginInfo, PosWorker worker, DeviceInfo deviceInfo, out bool isNewShift)
        {
            // loginInfo.user_info must not be null. The user id is matched against the workerId
            // column of the open shift.
            var shiftLog = GetCurrentShiftLogByUser(loginInfo.user_info.storeId, loginInfo.userId.ToLong());
            if (shiftLog == null)
            {
                isNewShift = true;
                // One timestamp string fills both createDate and Starttime, so the two agree
                // exactly.
                var dateTimeNowStr = DateTime.Now.ToDateTimeString();
                shiftLog = new PosShiftLog
                {
                    ID = IdWorker.Instance.nextId(),
                    Name = "默认班次",
                    No = OrderNoService.GenerateShiftNo(),
                    createDate = dateTimeNowStr,
                    createuser = loginInfo.accountName,
                    Workerno = worker.Uno,
                    WorkerID = worker.ID,
                    Workername = worker.Uname,
                    StoreID = loginInfo.user_info.storeId,
                    Storeno = loginInfo.storeCode,
                    Starttime = dateTimeNowStr,
                    Posno = loginInfo.user_info.posNo,
                    TenantID = loginInfo.user_info.tenantId,
                    Uploadstatus = 0,
                    Trycount = 0,
                    Status = 0,
                    DeviceId=deviceInfo?.DeviceId??"",
                    DeviceName = deviceInfo?.ComputerName ?? "",
                    Ip= deviceInfo?.Ip ?? ""
                };

                // The new shift is inserted at once, so a later call for the same store and worker
                // finds it through the status=0 lookup and sets isNewShift to false.
                _shiftLogDAL.Insert(shiftLog);
                s_logger.Info($"用户[{loginInfo.accountName}]生成新的班次：班次号={shiftLog.No}");
            }
            else
            {
                isNewShift = false;
                s_logger.Info($"用户[{loginInfo.accountName}]使用已存在的班次：班次号={shiftLog.No}");
            }

            return shiftLog;
        }

        /// <summary>
        /// 更新备用金
        /// </summary>
        /// <param name="shift"></param>
        /// <param name="imprest"></param>
        public void UpdateImprest(PosShiftLog shift, decimal imprest)
        {
            var pShiftLog = shift;
            pShiftLog.Imprest = imprest;
            _shiftLogDAL.UpdateById(pShiftLog);
        }

        public void SetShiftUploaded(PosShiftLog shift)
        {
            var currentShift = shift;
            currentShift.Uploadstatus = 1;
            currentShift.Uploadtime = DateTime.Now.ToDateTimeString();
            // Trycount counts the successful attempt too, so it holds the total number of
            // attempts. For example, two failed uploads and then a success give 3.
            currentShift.Trycount = shift.Trycount + 1;
            _shiftLogDAL.UpdateById(currentShift);
        }

        public void IncreaseTryCount(PosShiftLog shift)
        {
            var currRetryCountShift = shift;
            currRetryCountShift.Trycount = shift.Trycount + 1;
            _shiftLogDAL.UpdateById(currRetryCountShift);
        }

        /// <summary>
        /// 获取当前登录用户当前生成的班次(未日结的)
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public PosShiftLog GetCurrentShiftLogByUser(long storeId, long userId)
        {
            // Only shifts with status 0 count as current. GetOrAddShift treats a null result as
            // having no open shift and creates one.
            var sql = $"select * from pos_shift_Log where storeId='{storeId}' and workerId='{userId}' and status=0";
            return _shiftLogDAL.GetBySql(sql);
        }

        /// <summary>
        /// 获取没有上传的班次
        /// </summary>
        /// <returns></returns>
        public List<PosShiftLog> GetShiftLogsForUpload()
        {
            // Selects shifts that are no longer open and not yet sent. A failed attempt only
            // raises Trycount and leaves upload status at 0, so the shift is picked again next
            // time.
            return _shiftLogDAL.GetListByWhere(" status=1 and uploadStatus=0");
        }

        /// <summary>
        /// 根据ID获取班次
        /// </summary>
        /// <param name="shiftId"></param>
        /// <returns></returns>
        public PosShiftLog GetShiftLogByShiftId(long shiftId)
        {
            return _shiftLogDAL.GetById(shiftId);
        }

        /// <summary>
        /// 通过班次获取班次明细
        /// </summary>
        /// <param name="shiftId"></param>
        /// <returns></returns>
        public List<ShiftItem> GetShiftItemsByShiftId(long shiftId)
        {
            var where = $"shiftId={shiftId}";
            return _shiftItemDal.GetListByWhere(where);
        }

        /// <summary>
        /// 通过班次ID获取当前班次下商品明细
        /// </summary>
        /// <param name="shiftId">班次ID</param>
        /// <returns></returns>
        public List<ShiftProductItem> GetShiftProductItems(long shiftId)
        {
            // Rows are also limited to the store in ShareData. The category query below applies
            // the same filter.
            var sql = $"shiftId={shiftId} and storeId={ShareData.StoreId}";
            return _shiftProductItemDal.GetListByWhere(sql);
        }

        /// <summary>
        /// 通过班次ID获取当前班次下商品类别明细
        /// </summary>
        /// <param name="shiftId">班次ID</param>
        /// <returns></returns>
        public List<ShiftProductCategoryItem> GetShiftProductCategoryItems(long shiftId)
        {
            var sql = $"shiftId={shiftId} and storeId={ShareData.StoreId}";
            return _shiftProductCategoryItemDal.GetListByWhere(sql);
        }

        /// <summary>
        /// 获取班次日志
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="pageNum"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public List<PosShiftLog> GetShiftLogs(string startTime, string endTime, int pageNum, int pageSize)
        {
            // Single quotes are doubled so each time stays inside its quoted literal. A null bound
            // becomes an empty literal.
            var safeStartTime = startTime?.Replace("'", "''");
            var safeEndTime = endTime?.Replace("'", "''");
            // Times are compared as strings, so they must use the stored Shifttime format. The
            // offset is (pageNum - 1) * pageSize clamped at 0. Page 3 with size 20 skips 40 rows,
            // and page 0 or below starts at the first row.
            return _shiftLogDAL.GetListByWhere($" status=1 and storeId='{ShareData.StoreId}' and Shifttime >= '{safeStartTime}' and Shifttime <= '{safeEndTime}' AND quantity is not null order by Shifttime desc LIMIT {pageSize} OFFSET {Math.Max((pageNum - 1) * pageSize, 0)} ");
        }
    }
}
