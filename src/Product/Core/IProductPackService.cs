using Product.Model;
using Product.Model.Pack;
using Product.Model.Request.PackReq;
using Product.Model.Response;
using Product.Model.Response.PackReq;
using Product.Model.Response.PackRes;
using System.Collections.Generic;
using System.Threading.Tasks;

/// <summary>
/// Declared at global scope with no namespace. It mixes synchronous local calls that return int
/// with async server calls that return ProductResBase.
/// </summary>
public interface IProductPackService
{

    /// <summary>
    /// Returns the overall total together with one page of pack records.
    /// </summary>
    Task<(int totalCount, List<PackProductInfo> packProducts)> GetProductPack(int pageSize, int pageIndex);
    /// <summary>
    /// 添加拆包商品
    /// </summary>
    /// <param name="packProductInfo"></param>
    /// <returns></returns>
    int AddPackInfo(PackProductInfo packProductInfo);
    /// <summary>
    /// 更新拆包商品
    /// </summary>
    /// <param name="packProductInfo"></param>
    /// <param name="oldMasterSpecId">大商品ID</param>
    /// <param name="oldSlaveSpecId">小商品ID</param>
    int EditPackInfo(PackProductInfo packProductInfo, long oldMasterSpecId, long oldSlaveSpecId, bool IsUpdateSlaveNum = false);


    /// <summary>
    /// 删除拆包商品
    /// </summary>
    /// <param name="packProductInfo"></param>
    /// <returns></returns>
    int DeletePackInfo(PackProductInfo packProductInfo);


    /// <summary>
    /// Batch form of DeletePackInfo. The caller supplies the master and slave spec ids instead of
    /// passing PackProductInfo objects.
    /// </summary>
    int BatchDeletePack(List<string> packIds, List<long> masterSpecIds, List<long> slaveSpecIds);

    /// <summary>
    /// 批量插入
    /// </summary>
    void BatchInsert<T>(IList<T> datas) where T : class;

   /// <summary>
   /// Here the overall total comes back through an out parameter; GetProductPack returns it in a
   /// tuple instead.
   /// </summary>
   List<MultiSpecProductInfo> GetAllMultiSpecInfos(out int totalCount, int pageSize, int pageIndex);

    /// <summary>
    /// Returns a count only, with no paging.
    /// </summary>
    int GetProductMultiSpecCount();

    /// <summary>
    /// 创建组装品商品
    /// </summary>
    /// <param name="info"></param>
    /// <returns></returns>
    int AddMultiSpecInfo(MultiSpecProductInfo info, List<SpecCreateOrUpdateResp> concatIds);
    /// <summary>
    /// 修改组装商品
    /// </summary>
    /// <param name="multiSpecProductInfo"></param>
    /// <param name="oldMasterSpecId">大商品ID</param>
    /// <param name="oldSlaveSpecId">小商品Ids，逗号分割</param>
    int EditMultiSpecInfo(MultiSpecProductInfo multiSpecProductInfo, List<SpecCreateOrUpdateResp> concatIds, long oldMasterSpecId, string oldSlaveSpecId);


    /// <summary>
    /// 删除组装商品
    /// </summary>
    /// <param name="multiSpecProductInfo"></param>
    /// <returns></returns>
    int DeleteMultiSpec(MultiSpecProductInfo multiSpecProductInfo);

    /// <summary>
    /// Slave spec ids are strings because one multi-spec item can have several slaves, joined with
    /// commas as EditMultiSpecInfo documents (for example "101,102"). Master ids stay long.
    /// </summary>
    int BatchDeleteMultiSpec(List<string> multiSpecProductIds, List<long> masterSpecIds, List<string> slaveSpecIds);



    /// <summary>
    /// ####2.1.1.1. 设置商品拆零功能开关
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<string>> AutoUnpackSwitch(OpenProductAutoPackSwitchReq model);
    /// <summary>
    /// ##4.1.3. 商品关系列表
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<List<PackageRecordListResp>>> ListOfPackingList(ProductRelationListReq model);

    /// <summary>
    /// ##4.1.9. 多规格列表
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<List<SpecRecordListResp>>> MultiSpecificationList(ProductRelationListReq model);


    /// <summary>
    /// ##4.2.2. 商品装箱
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<string>> AddProductPack(AddProductPackReq model);

    /// <summary>
    /// ##4.3.3. 手动拆包
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<string>> ManualUnpacking(OpenProductPackReq model);

    /// <summary>
    /// ##5.1.14. 删除装箱记录
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<string>> DeletePacking(DeleteContractReq model);

    /// <summary>
    /// ##5.1.18. 拆零卖货
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<OpenProductUnPackResp>> UnboxingAndSellingGoods(OpenProductUnPackToSaleReq model);

    /// <summary>
    /// ##5.1.2. 删除组装商品规格
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<string>> DeleteMultiSpec(DeleteSpecReq model);

    /// <summary>
    /// ##5.1.21.并柜校验接口
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductResBase<string>> ContainerConsolidation(OpenProductPackReq model);
    /// <summary>
    /// ##4.2.5-创建（修改）组装商品
    /// </summary>
    /// <param name="model"></param>
    /// <returns></returns>
    Task<ProductStockResBase<SpecCreateOrUpdateResp>> MultiSpecCreateOrUpdate(SpecCreateOrUpdateReq model);
}
