/*
 * Declares the product creation contract. It offers synchronous lookups for units, bar codes,
 * suppliers and category relations. Async server calls cover batch creation, add or edit, code
 * generation, image search and AI image jobs. SaveDb and BatchInsert write back the results that
 * those calls return.
 */
using Product.Infrastructure.Enums;
using Product.Model;
using Product.Model.Product;
using Product.Model.Response;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Product.Core.Interfaces
{
    /// <summary>
    /// 商品新增
    /// </summary>
    public interface IProductAdd
    {

        /// <summary>
        /// Filters units by an int type code, while GetProductUnitCount takes no filter.
        /// </summary>
        List<PosProductUnit> GetProductUnits(int type);
        int GetProductUnitCount();

        //获取商品编码管理
        List<PosProductCode> GetProductBarCodes(long productId, long specId);

        //判断条码是否被使用
        bool ExistBarCode(string barCode);

        //获取商品供应商
        List<ProductInfo> GetPosProductContacts(long productId, long specId);

        //商品类别
        List<PosProductCateReletionInfo> GetProductCategoryRelations(long productId, long specId);

        //批量新增商品
        Task<ProductResBase<ProductCommonAddBatchResp>> BatchProduct(OpenProductCommonAddReq commonAddReq);
        /// <summary>
        /// Takes the edited models together with the per-item results from the batch creation
        /// response and returns an int.
        /// </summary>
        int BatchInsert(System.Collections.ObjectModel.ObservableCollection<BetchAddProductModel> models,List<productAddBatchDataRespList> productAddBatchDataResps);

        /// <summary>
        /// MivedorProductType decides which kind of product is added or edited.
        /// </summary>
        Task<ProductResBase<string>> AddOrEditProduct(ProductAddAndEditModel product, MivedorProductType productType);

        /// <summary>
        /// Returns the generated codes as string key/value pairs.
        /// </summary>
        Task<Dictionary<string, string>> GenerateCode(ProductBarCodeRequest product);

        Task<ProductResBase<Model.Response.SearchImgResult>> SearchImg(Model.Request.SearchImgRequest request);

        Task<Model.Response.AiHistoryResult> AiHistory();

        Task<ProductResBase<Model.Response.AiCreateImageResult>> AiJobSubmit(Model.Request.AiCreateImageRequest request);

        /// <summary>
        /// Looks up an AI image job by its task id string rather than by the submit request.
        /// </summary>
        Task<ProductResBase<Model.Response.AiQueryResult>> AiJobQuery(string taskId);

        /// <summary>
        /// Takes the server responses alongside the edit model and product type. productInfo is
        /// optional and null by default, and the result is a long.
        /// </summary>
        long SaveDb(ProductAddAndEditModel product, List<ProductResponse> responses, MivedorProductType productType, ProductInfo productInfo = null);
    }
}
