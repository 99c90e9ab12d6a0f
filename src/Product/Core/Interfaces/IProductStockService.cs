using Infrastructure.DTO.Product;
using Product.Infrastructure.Enums;
using Product.Model;
using Product.Model.Request;
using Product.Model.Response;
using Product.Model.Stock;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Product.Core.Interfaces
{
    /// <summary>
    /// 商品库存
    /// </summary>
    public interface IProductStockService
    {
        /// <summary>
        /// Single-spec methods take int quantities, while the batch methods take decimal amounts
        /// keyed by spec id. Only the batch path can carry a fractional amount. UnPack takes the
        /// master ids first, but ComposePack takes the slave ids first. Swapped arguments still
        /// compile, because all ids are long and all quantities int.
        /// </summary>
        void AddStock(ProductStockDto productStock);
        /// <summary>
        /// Returns every stock row in one list, with no paging.
        /// </summary>
        List<ProductStockDto> GetAllStocks();
        //增减库存
        int AddOrReduceStock(long specId, int quantity);
        //覆盖库存
        int UpdateStock(long specId, int quantity);
        /// <summary>
        /// The batch methods below key amounts by spec id in a dictionary, so each spec appears at
        /// most once per call. batchSize defaults to 100.
        /// </summary>
        bool SingleSync(long specId);
        //增加库存
        int UpdateAddBatchSync(Dictionary<long, decimal> dics, int batchSize = 100);
        //扣除库存
        int UpdateReduceBatchSync(Dictionary<long, decimal> dics, int batchSize = 100);
        //覆盖库存
        int UpdateCoverBatchSync(List<InventoryInfoReq> datas);

        //设置库存
        int UpdateInvQuatity(PackProductInfoDto infoDto);

        /// <summary>
        /// 验证是否多规格商品
        /// </summary>
        /// <param name="specId"></param>
        /// <returns></returns>
        bool IsMultiSpec(long specId);

        /// <summary>
        /// 验证组装商品中是否存在箱规
        /// </summary>
        /// <param name="specId"></param>
        /// <returns></returns>
        bool IsExistBox(long specId);


        /// <summary>
        /// 商品本地拆零
        /// </summary>
        /// <param name="masterSpecId"></param>
        /// <param name="slaveSpecId"></param>
        /// <param name="masterQuantity"></param>
        /// <param name="slaveQuantity"></param>
        void UnPack(long masterSpecId, long slaveSpecId, int masterQuantity, int slaveQuantity);

        /// <summary>
        /// 商品本地装箱
        /// </summary>
        /// <param name="slaveSpecId"></param>
        /// <param name="masterSpecId"></param>
        /// <param name="slaveQuantity"></param>
        /// <param name="masterQuantity"></param>
        void ComposePack(long slaveSpecId, long masterSpecId, int slaveQuantity, int masterQuantity);

        #region 接口
        /// <summary>
        /// ###3.1.10 库存列表查询接口
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<InventoryInfoResultModel> GetBatchInventory(InvBatchInfoReq model);

        /// <summary>
        ///  ###3.1.14 库存列表下拉操作项
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ProductStockResBase<InvOperateDictResultModel>> GetOperateDict(InvOperateDictReq model);


        /// <summary>
        /// 数据字典查询获取进出库类型
        /// </summary>
        /// <param name="bType"></param>
        /// <returns></returns>
        Task<List< InvOperateDictResultModel>> GetStockType(WarehouseBussnissType bType);


        /// <summary>
        /// ###3.1.19 获取单商品库存权限信息
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ProductStockResBase<InvAuthorityInfoResultModel>> GetSingleProductStock(InvAuthorityInfoReq model);

        /// <summary>
        /// ###3.1.20 设置单商品库存权限
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ProductResBase<string>> SetSingleProductStock(InvAuthoritySettingReq model);

        /// <summary>
        /// 商品库存上传服务器
        /// </summary>
        /// <param name="productSpecIds"></param>
        Task NotifyStockUpdateAsync(List<long> productSpecIds, long storeId, long tenantId);

        /// <summary>
        /// ###3.2.4 【进销存】供应商数据查询
        /// </summary>
        /// <returns></returns>
        Task<List<InvSupplierVo>> GetSupplier();


        /// <summary>
        /// ###3.2.5 【进销存】获取临期商品列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ExpireListResultModel> GetExpireList(ExpireListReq model);


        /// <summary>
        /// ###3.2.6 【进销存】批次信息查询
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ProductResBase<string>> SelectProductProductionTime(SelectProductProductionTimeReq model);

        /// <summary>
        /// ###3.2.7 【进销存】更新批次信息-保质期、生产日期
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ProductResBase<string>> UpdateProductProductionTime(UpdateProductProductionTimeReq model);

        /// <summary>
        /// ###3.2.8 【进销存】获取商品补货列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<InvReplenishWarningResesultModel> GetReplenishList(InvReplenishListReq model);

        /// <summary>
        /// ###3.2.11 【进销存】补货提醒开关
        /// </summary>
        /// <returns></returns>
        Task<ProductResBase<string>> GetWarning();

        /// <summary>
        /// ###3.2.12 【进销存】批量设置商品“忽略”属性
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ProductResBase<string>> Setignore(InvReplenishIgnoreReq model);

        /// <summary>
        /// ###3.2.20.【进销存】进销存盘点算单列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<InvCheckListResultModel> GetInventoryCheckList(InvCheckListReq model);


        /// <summary>
        /// ###3.2.21.【进销存】进销存盘点算单列表明细
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<InvCheckDetailListResultModel> GetInventoryCheckDetail(InvDetailReq model);

        /// <summary>
        /// 入库列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ReceiptListResultModel> GetInventoryReceiptList(ReceiptListReq model);

        /// <summary>
        /// 入库明细
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<ReceiptListDetailResultModel> GetInventoryReceiptDetail(InvDetailReq model);

        /// <summary>
        /// 报损列表
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<InvWasteListResultModel> GetInventoryWasteList(InvWasteListReq model);

        /// <summary>
        /// 报损明细
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        Task<InvWasteListDetailResultModel> GeInventoryWasteDetail(InvDetailReq model);

        /// <summary>
        /// 商品库存统计
        /// </summary>
        /// <returns></returns>
        Task<ProductInventoryStatisticsResponse> GetInventorystatistics();
        /// <summary>
        /// pageSize defaults to 60 here, while pageIndex must always be given.
        /// </summary>
        Task<ProductInventoryListResp> QueryInventoryList(ConditionType type, int pageIndex, int pageSize = 60);

        /// <summary>
        /// 单商品入库
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        Task<BatchWarehouseInResult> BatchWarehouseIn(BatchWarehouseInRequest request);

        
        #endregion
        /// <summary>
        /// 符重自动拆包装卖货
        /// </summary>
        /// <param name="needNum"></param>
        /// <param name="slaveProductId"></param>
        /// <param name="slaveProductSpecId"></param>
        /// <returns></returns>
        Task<PackProductInfoDto?> AutoUnpackToSale(string needNum, string slaveProductId , string slaveProductSpecId );
       
    }

}
