using Cashier.Common;
using Infrastructure.DTO.Product;
using Product.Core.DapperMapper;
using Product.Model;
using Product.Model.Request;
using Product.Model.Stock;
using Product.Model.Response;
using System.Collections.Generic;
using System.Threading.Tasks;
using Cashier.Common.Model;
using Product.Model.Product;

namespace Product.Core.Interfaces.Stock;

/// <summary>
/// 库存商品列表串口
/// </summary>
public interface IProductStockList
{
    /// <summary>
    /// 获取省市区域列表
    /// </summary>
    /// <returns>省市区域列表</returns>
    Task<List<CityAreaModel>> GetProvincesCityArea();

    /// <summary>
    /// 分页查询商品库存列表
    /// </summary>
    /// <param name="pageSize">每页记录数</param>
    /// <param name="pageIndex">当前页码</param>
    /// <param name="searchParam">查询参数</param>
    /// <returns>商品库存列表及总记录数的元组</returns>
    (List<ProductStockExtendDto> records, int totalCount) SearchProductStocksPaging(int pageSize, int pageIndex, StockMainSearchParam searchParam);

    /// <summary>
    /// 获取商品最近供应商
    /// </summary>
    /// <param name="productId">商品ID</param>
    /// <param name="productSpecId">商品规格ID</param>
    /// <returns>最近供应商信息</returns>
    Task<InvSupplierVo> GetLastSupplier(long productId, long productSpecId);

    /// <summary>
    /// 获取供应商列表
    /// </summary>
    /// <param name="searchValue">搜索关键词</param>
    /// <returns>供应商列表</returns>
    Task<SupplierListResult> GetSupplierList(string searchValue);

    /// <summary>
    /// 创建供应商
    /// </summary>
    /// <param name="info">供应商详情</param>
    /// <returns>创建结果</returns>
    Task<ProductResBase> CreateSupplier(SupplierDetailInfo info);

    /// <summary>
    /// 批量入库操作
    /// </summary>
    /// <param name="para">批量入库请求参数</param>
    /// <returns>批量入库响应结果</returns>
    Task<BatchWarehouseInResponse> BatchWarehouseIn(BatchWarehouseInPara para);

    /// <summary>
    /// 批量出库操作
    /// </summary>
    /// <param name="para">批量出库请求参数</param>
    /// <returns>批量出库响应结果</returns>
    Task<BatchWarehouseOutResponse> BatchWarehouseOut(BatchWarehouseOutPara para);

    /// <summary>
    /// 批量列表查询
    /// </summary>
    /// <param name="para">批量列表查询请求参数</param>
    /// <returns>批量列表查询响应结果</returns>
    Task<QueryBatchListResponse> QueryBatchList(QueryBatchListPara para);

    /// <summary>
    /// 批量盘点
    /// </summary>
    /// <param name="para">批量盘点请求参数</param>
    /// <returns>批量盘点响应结果</returns>
    Task<StockCheckResponse> BatchWarehouseCheck(BatchWarehouseCheckPara para);

    /// <summary>
    /// 批量作废
    /// </summary>
    /// <param name="para">批量作废请求参数</param>
    /// <returns>批量作废响应结果</returns>
    Task<BatchWarehouseCancelResponse> BatchWarehouseCancel(BatchWarehouseCancelPara para);

    /// <summary>
    /// 新增商品库存
    /// </summary>
    /// <param name="spceId">商品规格ID</param>
    /// <param name="productId">商品ID</param>
    /// <param name="num">库存数量</param>
    /// <returns>影响行数</returns>
    int AddInventory(long spceId,long productId,decimal num);

    /// <summary>
    /// 更新商品库存
    /// </summary>
    /// <param name="spceId">商品规格ID</param>
    /// <param name="productId">商品ID</param>
    /// <param name="num">库存数量</param>
    /// <param name="price">商品价格</param>
    /// <param name="lastPrice">上次价格</param>
    /// <returns>影响行数</returns>
    int UpdateInventory(long spceId,long productId,decimal num,string price,string lastPrice);
}
