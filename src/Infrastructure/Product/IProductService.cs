/*
 * Contract for product search and lookup, for assigning products to scales (balances), and for a
 * few asynchronous cloud queries. Many lookups come in pairs: one returns ProductInfoDto, and an
 * overload with an extra IsShowProductSpec flag returns PosProductModelDto instead. Paged searches
 * take pageSize, pageIndex, a ProductSearchParamDto filter, a ProductSortType and an EnumShowMode.
 * Variants that report a total return it through a tuple's Item2 or an out parameter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Infrastructure.DTO.Category;
using Infrastructure.DTO.HardwareDevice;
using Infrastructure.DTO.Paramter;
using Infrastructure.DTO.Product;
using Infrastructure.DTO.Response;
using Infrastructure.DTO.TaxCategories;
using Infrastructure.Enums;

namespace Infrastructure.Product
{
    public interface IProductService
    {
        /// <summary>
        /// Counts matches for the same ProductSearchParamDto filter the paged searches take,
        /// separately from fetching any rows.
        /// </summary>
        int GetSearchCount(ProductSearchParamDto searchParam);

        /// <summary>
        /// pageSize and pageIndex pick the slice and sortType orders it. enumShow names the screen
        /// mode the search serves, such as sale, refund or stocktake.
        /// </summary>
        List<ProductInfoDto> SearchProductsPaging(int pageSize, int pageIndex, ProductSearchParamDto searchParam,
            ProductSortType sortType, EnumShowMode enumShow);

        /// <summary>
        /// Same inputs as SearchProductsPaging, but the page comes back paired with an int total in
        /// Item2.
        /// </summary>
        Tuple<List<ProductInfoDto>, int> SearchProductsTotalPage(
            int pageSize, int pageIndex, ProductSearchParamDto searchParam,
            ProductSortType sortType, EnumShowMode enumShow);
               

        /// <summary>
        /// Differs from the overload above only by the trailing IsShowProductSpec flag, and returns
        /// PosProductModelDto rows.
        /// </summary>
        List<PosProductModelDto> SearchProductsPaging(int pageSize, int pageIndex, ProductSearchParamDto searchParam,
            ProductSortType sortType, EnumShowMode enumShow, bool IsShowProductSpec);

        /// <summary>
        /// Asynchronous tuple form. It adds an isFirst flag that the synchronous searches lack, and
        /// carries the int total in Item2.
        /// </summary>
        Task<Tuple<List<ProductInfoDto>,int>> SearchProductsPagingAsync(bool isFirst,int pageSize, int pageIndex, ProductSearchParamDto searchParam,
            ProductSortType sortType, EnumShowMode enumShow);
        
        /// <summary>
        /// PosProductModelDto counterpart of the asynchronous search, chosen by the trailing
        /// IsShowProductSpec parameter.
        /// </summary>
        Task<Tuple<List<PosProductModelDto>,int>> SearchProductsPagingAsync(bool isFirst,int pageSize, int pageIndex, ProductSearchParamDto searchParam,
            ProductSortType sortType, EnumShowMode enumShow, bool IsShowProductSpec);

        /// <summary>
        /// Narrows a given set of product ids with the same filter object the keyword searches use.
        /// </summary>
        List<ProductInfoDto> GetProductsByProductIdAndFilter(IEnumerable<long> productIds, ProductSearchParamDto searchParam);

        /// <summary>
        /// Returns a list, so one barcode may yield several products.
        /// </summary>
        List<ProductInfoDto> GetProductsByBarcode(string barcode);

        List<PosProductModelDto> GetProductsByBarcode(string barcode, bool IsShowProductSpec);

        /// <summary>
        /// Returns a single model, unlike the list-returning barcode lookups.
        /// </summary>
        PosProductModelDto GetProductsByScaleBarCode(string scaleBarCode, bool IsShowProductSpec);

        PosProductModelDto GetBarCodeBalance(string code);

        /// <summary>
        /// The batch form takes many barcodes; GetProductInfoDto below takes one and returns a
        /// single item.
        /// </summary>
        List<ProductInfoDto> GetTemporaryProduct(IEnumerable<string> barcode);
        ProductInfoDto GetProductInfoDto(string barcode);

        List<PosProductModelDto> GetTemporaryProduct(IEnumerable<string> barcode, bool IsShowProductSpec);

        /// <summary>
        /// The status is passed as a raw int and is keyed by both the product id and the spec id.
        /// </summary>
        bool UpdateProductPStatus(long productId, long specId, int pStatus);

        /// <summary>
        /// Spec-id lookups follow the same pair pattern: a ProductInfoDto form and an
        /// IsShowProductSpec form returning PosProductModelDto.
        /// </summary>
        ProductInfoDto GetProductBySpec(long specId);
        
        PosProductModelDto GetProductBySpec(long specId, bool IsShowProductSpec);

        List<ProductInfoDto> GetProductByIds(IEnumerable<long> ids);

        /// <summary>
        /// Products for the label picker, filtered by modification time and category, one page at
        /// a time; totalPages is the page count of the whole result.
        /// </summary>
        List<ProductInfoDto> SearchProductByList(ProductSearchRequestDto request, out int totalPages);

        /// <summary>
        /// Scale writes are asynchronous, while the reads, removal and existence check below are
        /// synchronous.
        /// </summary>
        Task<bool> BatchAddScaleProducts(List<ScaleBarProductItemDTO> products);

        /// <summary>
        /// Scoped to one balanceId for the whole list.
        /// </summary>
        Task<bool> SaveScaleProducts(long balanceId, List<ScaleBarProductItemDTO> products);

        List<ScaleBarProductItemDTO> GetAllScaleBarProducts(long balanceId);

        bool RemoveAllScaleProducts(long balanceId);

        bool IsExistScaleProduct(long balanceId);

        /// <summary>
        /// Returns either every such product or only those with the given ids, as
        /// SelectProductModelDto.
        /// </summary>
        List<SelectProductModelDto> GetAllNonStandarWeightProducts();
        
        List<SelectProductModelDto> GetAllNonStandarWeightProductsByIds(IEnumerable<long> ids);

        /// <summary>
        /// Ids arrive as one string here, unlike the IEnumerable&lt;long&gt; that GetProductByIds
        /// takes.
        /// </summary>
        List<ProductInfoDto> GetProductsByProductIds(string productIds);

        /// <summary>
        /// 插入商品到称重条码数据
        /// </summary>
        /// <param name="posProductInBalanceDto"></param>
        /// <returns></returns>
        bool InsertScaleProducts(PosProductInBalanceDto posProductInBalanceDto);

        /// <summary>
        /// 删除t_pos_product_in_balance表下所有数据
        /// </summary>
        /// <returns></returns>
        bool DeleteScaleProducts(long balanceId);


        /// <summary>
        /// 根据天平称ID，查询称重条码数据
        /// </summary>
        /// <param name="balanceId"></param>
        /// <returns></returns>
        List<PosProductInBalanceDto> GetBarcodeScaleProdutsByBalanceId(long balanceId);

        /// <summary>
        /// 根据天平，查询不在此天平上的商品Id
        /// </summary>
        /// <param name="balanceId"></param>
        /// <returns></returns>
        List<long> GetOldBarcodeScaleIdsByBalanceId(long balanceId);

        /// <summary>
        /// 根据天平ID，查询种类后，查询产生种类
        /// </summary>
        /// <param name="balanceId"></param>
        /// <returns></returns>
        List<ScaleProductDto> GetScaleProductsWithSpecial(long balanceId);

        /// <summary>
        /// The caller supplies the query text through the sql parameter, and results come back as
        /// StringIdCountItemDto rows.
        /// </summary>
        List<StringIdCountItemDto> GetStringIdCountItemList(string sql);

        /// <summary>
        /// 根据天平获取种类后，查询产生种类
        /// </summary>
        /// <param name="productIds"></param>
        /// <returns></returns>
        List<ScaleProductDto> GetScaleProductsWithSpecialNew(string productIds);

        /// <summary>
        /// 通过条码查询云端商品库
        /// </summary>
        /// <returns></returns>
        Task<CloudGoodsLibraryResponseDto> QueryCloudGoodsInfo(string barcode);

        /// <summary>
        /// 查询税率枚举列表
        /// </summary>
        /// <returns></returns>
        Task<TaxRateEnumResponse> QueryTaxRateList(TaxRateReq req);

        /// <summary>
        /// 获取商品PLU信息
        /// </summary>
        /// <param name="specIds"></param>
        /// <returns></returns>
        Task<ProductPLUUpdateDto> GetProductPLUinfo(List<long> specIds);

        /// <summary>
        /// The request pages by a nullable size and startId rather than by a page index.
        /// </summary>
        Task<BaseSlideListOpenCloudGoodsLibraryRespDto> QueryCloudGoodsInfoByName(OpenCloudGoodsLibraryByNameReqDto request);

        /// <summary>
        /// 查询商品信息列表
        /// </summary>
        /// <param name="totalCount">查询的符合条件的总数据</param>
        /// <param name="pageSize">页大小</param> 
        /// <param name="pageIndex">下标</param>
        /// <param name="searchText">过滤</param>
        /// <returns>商品信息列表</returns>
        List<SelectProductModelDto> GetProductInfosByPaging(out int totalCount, int pageSize, int pageIndex,string pType = null,string weightWay = null, bool isFilterMasterProduct = false, string? masterSpecId = null, string? searchText = null);

        /// <summary>
        /// 按分类查询商品
        /// </summary>
        /// <param name="totalCount">总数</param>
        /// <param name="pageSize">大小</param>
        /// <param name="pageIndex">下标</param>
        /// <param name="level">分类级数</param>
        /// <param name="id">分类ID</param>
        /// <returns></returns>
        List<SelectProductModelDto> QueryProductByCategory(out int totalCount, int pageSize, int pageIndex,int level,long id);

        /// <summary>
        /// 搜索匹配商品标题
        /// </summary>
        /// <param name="productName">商品名称关键字</param>
        /// <returns>匹配的商品条码跟商品标题</returns>
        List<SelectProductModelDto> QueryProductByName(string productName);

        /// <summary>
        /// 根据ID列表查询商品
        /// </summary>
        /// <param name="ids">主商品ID列表</param>
        /// <returns>商品列表</returns>
        List<SelectProductModelDto> QueryProductByIds(IEnumerable<long> ids);

        /// <summary>
        /// 按条码查询单个商品信息 
        /// </summary>
        /// <param name="barcode">条码</param>
        /// <returns></returns>
        SelectProductModelDto QueryProductByBarCode(string barcode);

        /// <summary>
        /// 根据条码/名称查询商品，返回基础信息，数量上限生效，isOrder值为0
        /// </summary>
        /// <param name="productName">条码/名称</param>
        /// <param name="specId">商品规格ID</param>
        /// <param name="pageSize">Top 个数</param>
        /// <returns>完整商品信息</returns>
        List<SelectProductModelDto> QueryProductByThreeName(string productName, long specId,int pageSize = 5);
    
        /// <summary>
        /// Spec ids are passed as a single string, like GetProductsByProductIds.
        /// </summary>
        List<SelectProductModelDto> QueryProductBySpecId(string specIds);

        /// <summary>
        /// 通过副规格ID查询主商品
        /// </summary>
        /// <param name="specId"></param>
        /// <returns></returns>
        ProductInfoDto QueryMasterProductBySlaveSpecId(string specId);
        
        /// <summary>
        /// 通过副规格ID列表查询主商品列表
        /// </summary>
        /// <param name="specIdsList"></param>
        /// <returns></returns>
        List<ProductInfoDto> QueryMProductBySlaveSpecIds(IEnumerable<long> specIdsList);

        /// <summary>
        /// 根据副规格id和类型，查询主料对应的属性
        /// </summary>
        /// <param name="slaveSpecId">副规格id</param>
        /// <param name="type">0==主料，1==辅料，属性需要通过两个表查询得到</param>
        /// <returns></returns>
        ProductInfoDto GetPackInfoBySlaveSpecId(long slaveSpecId, int type);
        
        /// <summary>
        /// 通过条码判断品存在的
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        bool IsExistProductByBarCode(string barcode);
        
        /// <summary>
        /// 判断商品称重条码是否有数据，必须商品有数据
        /// </summary>
        /// <returns></returns>
        bool IsExistProductScaleBarCode();

        /// <summary>
        /// Takes ids and returns brand details as ProductInfoDto rows.
        /// </summary>
        List<ProductInfoDto> GetBrandInfo(IEnumerable<long> ids);

        bool IsOptionsProduct(string groupRule);

        /// <summary>
        /// Takes no arguments, so no id narrows what it acts on.
        /// </summary>
        Task<bool> DeleteProduct();

        /// <summary>
        /// Returns per-category product counts as ProductCategorySumDto (id, parent id, name, level
        /// and Count), given a bool isWeight input.
        /// </summary>
        List<ProductCategorySumDto> GetProductCategorySumModel(bool isWeight);
    }
}
