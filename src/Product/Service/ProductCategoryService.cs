/*
 * Reads and writes product categories in pos_product_category and returns them as DTOs mapped with
 * Mapster's Adapt. Most reads filter by the tenant and store ids held in Global.UserInfo. The
 * default and by-name lookups go through GetAllCategoryItemsByTenanId, which wraps the store-level
 * child query. GetCategoryListByWeightWay collects the ids of categories holding weighed products,
 * adds their parent ids, then loads those rows through GetCaregoryList. Writes build SQL text,
 * escaping strings with EscapeSql and parsing ids with ParseId. The delete requests are sent to
 * the remote goods service, signed with the inherited KeySign.
 */
using Product.Core.Interfaces;
using Product.Infrastructure.Security;
using Product.Infrastructure;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Cashier.Common.Global;
using Product.Data.DAL;
using Infrastructure.Interfaces;
using Infrastructure.Product;
using Mapster;
using Infrastructure.DTO.Product;
using Product.Model.Response;
using Product.Model;
using Newtonsoft.Json;
using System.Net.Http;
using Cashier.Common.Share;
using Cashier.Common.Config;
using Cashier.Common.Http;
using Shared.Language.Strings;
using Product.Model.Product;
using Product.Service.Http;
using Infrastructure.DTO.Category;

namespace Product.Service
{
    /// <summary>
    /// 商品服务实现
    /// </summary>
    public class ProductCategoryService : SignUtil, IProductCategoryService
    {
        /// <summary> 查询分类排序方式 </summary>
        private const string CategoryOrder = "ORDER BY showNumber";
        private readonly HttpRequest _httpRequest;
        private readonly ILsLogger _logger;
        /// <summary>
        /// Data-access object for pos_product_category, used for every read and write in this
        /// class.
        /// </summary>
        private readonly EntityBaseDAL<PosProductCategory> _catetoryDal;
        public ProductCategoryService(HttpRequest httpRequest, EntityBaseDAL<PosProductCategory> entityBaseDAL, ILsLogger logger)
        {
            _catetoryDal = entityBaseDAL;
            _httpRequest = httpRequest;
            _logger = logger;
        }
        /// <summary>
        /// 查询分类列表
        /// </summary>
        /// <param name="categoryIds"></param>
        /// <returns></returns>
        public List<PosProductCategoryDto> GetCategoriesByIds(IEnumerable<long> categoryIds)
        {
            // Returns early so no query with an empty id list is built.
            if (categoryIds.IsNullOrEmpty())
            {
                return new List<PosProductCategoryDto>();
            }

            return _catetoryDal.GetListByWhere($"id in ({categoryIds.ToCommaSeparatedString("'")})").Adapt<List<PosProductCategoryDto>>();
        }

        /// <summary>
        /// 获取分类
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public PosProductCategoryDto GetCategoryById(long categoryId)
        {
            return _catetoryDal.GetById(categoryId).Adapt<PosProductCategoryDto>();
        }

        /// <summary>
        /// 获取排序后的顶级分类列表
        /// </summary>
        /// <returns></returns>
        public List<PosProductCategoryDto> GetSortedTopLevelCategories()
        {
            // Top level means pcLevel 0 and not deleted, sorted by showNumber.
            return _catetoryDal.GetListByWhere($"pcLevel=0 AND deleteFlag=0 {CategoryOrder}").Adapt<List<PosProductCategoryDto>>();
        }
        /// <summary>
        /// 获取所有排序后的商品分类列表
        /// </summary>
        /// <returns></returns>
        public List<PosProductCategoryDto> GetAllSortedCategoryItems()
        {
            //获取数据库里面的数据
            List<Product.Model.Product.PosProductCategory> posList = _catetoryDal.GetListByWhere($" dataStatus=1 AND tenantId={Global.UserInfo.user_info.tenantId} AND storeId={Global.UserInfo.user_info.storeId}  {CategoryOrder}");
            //在列表首位插入“全部”分类
            posList.Insert(0, new PosProductCategory()
            {
                PcName = Strings.All,
                PcNo = "全部",
                PcLevel = 1,
                PcType = 0
            });
            return posList.Adapt<List<PosProductCategoryDto>>();
        }


        /// <summary>
        /// 通过门店id和商户id来拿到所有的二级分类  saoma 和  xiaopiao
        /// </summary>
        /// <returns></returns>
        public List<PosProductCategoryDto> GetAllChildCategoryItemsByTenanId(int pcType)
        {
            // Includes dataStatus 0 as well as 1, so disabled categories of the current store are
            // returned too.
            return _catetoryDal.GetListByWhere($"datastatus in (1,0) AND tenantId={Global.UserInfo.user_info.tenantId} AND storeId={Global.UserInfo.user_info.storeId}  AND pcType={pcType}").Adapt<List<PosProductCategoryDto>>();
        }
        /// <summary>
        /// 通过商户id来拿到所有未删除的分类
        /// </summary>
        /// <returns></returns>
        public List<PosProductCategoryDto> GetAllParentCategoryItemsByTenanId(int pcType)
        {
            // Filters by tenant only, so categories of every store of the tenant are returned,
            // except those with dataStatus 99.
            return _catetoryDal.GetListByWhere($"datastatus!=99 AND tenantId={Global.UserInfo.user_info.tenantId} AND pcType={pcType}").Adapt<List<PosProductCategoryDto>>();
        }
        /// <summary>
        /// Returns the first category with BuiltIn 1 among the store's categories of the given
        /// type, or null when there is none.
        /// </summary>
        public PosProductCategoryDto GetDefultCategoryItem(int pcType)
        {
            var result = (from x in GetAllCategoryItemsByTenanId(pcType)
                          where x.BuiltIn == 1
                          select x).FirstOrDefault();
            if (result != null)
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// 通过名称获取一条数据
        /// </summary>
        /// <param name="nameType"></param>
        /// <returns></returns>
        public PosProductCategoryDto GetNameCategoryItem(string nameType)
        {
            // Searches only pcType 0 categories and needs an exact, case-sensitive name match. The
            // first match wins.
            var query = (from x in GetAllCategoryItemsByTenanId(0) where x.PcName == nameType select x).FirstOrDefault();
            if (query != null)
            { return query; }
            return null;
        }
        /// <summary>
        /// 通过门店id和商户id来拿到所有的二级分类
        /// </summary>
        /// <returns></returns>
        public List<PosProductCategoryDto> GetAllCategoryItemsByTenanId(int pcType)
        {
            // Returns a new list holding the results of GetAllChildCategoryItemsByTenanId.
            var result = new List<PosProductCategoryDto>();
            result.AddRange(GetAllChildCategoryItemsByTenanId(pcType));
            return result;
        }

        /// <summary>
        /// 通过称重方式获取商品数据
        /// </summary>
        /// <returns></returns>
        public List<PosProductCategoryDto> GetCategoryListByWeightWay()
        {
            List<PosProductCategoryDto> cgdtolist = new List<PosProductCategoryDto>();
            // Finds the categories of products in the current store whose weightWay is 1 or 2 and
            // whose pStatus is 1 or 4. The ppc.PcType=0 condition in WHERE also drops products
            // that have no category row.
            var sql = $"select ppc.id AS id,ppc.parentId from  pos_product_store_relation psr	" +
                $" join pos_product p on psr.productId = p.id  " +
                $" left join product_category_relation pcr on pcr.specId = psr.specId and pcr.dataStatus!=99" +
                $" left join pos_product_category ppc on ppc.id = pcr.categoryId and ppc.dataStatus!=99" +
                $" where psr.tenantId={Global.UserInfo.user_info.tenantId} AND ppc.PcType=0 AND psr.storeId={Global.UserInfo.user_info.storeId} and p.weightWay in(1,2) and p.pStatus in (1,4)" +
                $" GROUP BY ppc.id,ppc.parentId;" ;
            List<PosProductCategoryDto> result = _catetoryDal.GetList(sql).Adapt<List<PosProductCategoryDto>>();
            if (result != null && result.Any())
            {
                // cids is a comma-terminated id list. Each check prefixes a comma so only whole
                // ids match. With cids "12,5,", checking id 2 searches ",12,5," for ",2," and
                // finds nothing, so 2 is added.
                string cids = string.Empty;
                foreach (var categoryItem in result)
                {
                    if (!("," + cids).Contains("," + categoryItem.Id + ","))
                    {
                        cids += categoryItem.Id + ",";
                    }
                    // Parent ids are added as well, so the parents of weighed-product categories
                    // are returned with them.
                    if (categoryItem.ParentId > 0)
                    {
                        if (!("," + cids).Contains("," + categoryItem.ParentId.ToString() + ","))
                        {
                            cids += categoryItem.ParentId.ToString() + ",";
                        }
                    }
                }
                // Trim drops the trailing comma, for example "12,5," becomes "12,5". The same
                // trimmed text is passed on.
                if (!string.IsNullOrEmpty(cids.Trim(',')))
                {
                    cgdtolist = GetCaregoryList(cids.Trim(','));
                }
            }
            return cgdtolist;
        }

        private List<PosProductCategoryDto> GetCaregoryList(string cgStr)
        {
            List<PosProductCategoryDto> caregoryList = new List<PosProductCategoryDto>();
            // The join on storeId limits rows to the current store. Because it repeats each
            // category once per relation row, GROUP BY pcName, id collapses the copies. Results
            // are sorted by name, descending.
            var sql = $"select pc.* from  pos_product_store_relation psr" +
                     $" join pos_product_category pc on psr.storeId = pc.storeId  " +
                     $" where psr.tenantId={Global.UserInfo.user_info.tenantId} AND psr.storeId={Global.UserInfo.user_info.storeId} and pc.dataStatus!=99 and " +
                $"pc.id in ({cgStr}) and pcType=0 " +
                $"group by pc.pcName ,pc.id " +
                $"order by pcName desc;";
            return _catetoryDal.GetList(sql).Adapt<List<PosProductCategoryDto>>();
        }
        /// <summary>
        /// 新增分类信息
        /// </summary>
        /// <param name="id">类目唯一ID</param>
        /// <param name="name">类目名称</param>
        /// <param name="showNumber">显示序号</param>
        /// <param name="categoryPath">类目层次关系</param>
        /// <param name="parentId">父类目ID</param>
        /// <param name="level">类目级</param>
        public void AddCategory(string id, string name, long? showNumber, string categoryPath, string parentId = "0", int level = 1)
        {

            // ParseId throws when id or parentId is not an integer. Name and path are escaped, and
            // a null showNumber is written as NULL. pcType and builtIn are both written as 0.
            var sql = $"INSERT INTO pos_product_category (id, tenantId, storeId, parentId, categoryPath, pcType, builtIn, pcName, pcLevel, showNumber,  createUser, createDate,   dataStatus, source, version)VALUES " +
                $"({ParseId(id)},{Global.UserInfo.user_info.tenantId},{Global.UserInfo.user_info.storeId},{ParseId(parentId)},'{EscapeSql(categoryPath)}' ,'0','0','{EscapeSql(name)}',{level},{showNumber?.ToString() ?? "NULL"},'123456','2024-09-27 14:30:11',1,2,'1534') ";
            _catetoryDal.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// 修改分类名称
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        public void UpdateCategory(string id, string name, long? showNumber, int status = 1)
        {
            // Overwrites showNumber too, setting it to NULL when none is passed. status defaults
            // to 1.
            var sql = $"UPDATE pos_product_category SET pcName = '{EscapeSql(name)}',dataStatus={status},showNumber ={showNumber?.ToString() ?? "NULL"} WHERE id = {ParseId(id)};";
            _catetoryDal.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 修改分类排序
        /// </summary>
        /// <param name="sortDto"></param>
        public void UpdateSort(List<ProductCategorySortDto> sortDto)
        {
            var sql = "";
            foreach (var item in sortDto)
            {
                // All updates are joined into one script and run with a single ExecuteNonQuery. A
                // null Logo interpolates as empty text, so logo is stored as ''.
                sql += $"UPDATE pos_product_category SET showNumber={item.ShowNumber} ,dataStatus={item.DataStatus} ,logo='{EscapeSql(item.Logo)}' WHERE id={item.Id} ; ";
            }
            _catetoryDal.ExecuteNonQuery(sql);
        }

        /// <summary>
        /// 商品类目删除接口
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public async Task<ProductResBase<string>> DelectedCategoryRequest(ProductCategoryDelReq ids)
        {
            // key_sign is computed from the dictionary as it stands, so it must be added after
            // every other parameter.
            var parameter = new Dictionary<string, string>
            {
                { "api_ver" , "130" },
                {  "data" , ids.ToJson() },
                { "trace_no" , Guid.NewGuid().ToString("N") },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo } ,
                { "user_id", Global.UserInfo.userId.ToString() }
            };
            parameter.Add("key_sign", KeySign(parameter, PosInfo.PosToken));
            var headers = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };

            // Posts the parameter dictionary as JSON with the login token in the Authorization
            // header, and parses the reply into ProductResBase.
            return await _httpRequest.RequestAsync<ProductResBase<string>>(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/category/deleteTag"), JsonConvert.SerializeObject(parameter), headers);
        }
        /// <summary>
        /// 商品类目删除接口
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public async Task<string> DelectedCategoryRequest(ProductCategoryDelReqDto ids)
        {
            var parameter = new Dictionary<string, string>
            {
                { "api_ver" , "130" },
                {  "data" , ids.ToJson() },
                { "trace_no" , Guid.NewGuid().ToString("N") },
                { "sign_type", "4" },
                { "pos_no", PosInfo.PosNo } ,
                { "user_id", Global.UserInfo.userId.ToString() }
            };
            parameter.Add("key_sign", KeySign(parameter, PosInfo.PosToken));
            var headers = new Dictionary<string, string> { { "Authorization", Global.UserInfo.loginToken } };

            // Builds the same signed request as the other overload but returns the raw response
            // text from MiveDorHttpClient.
            return await MiveDorHttpClient.SendAsync(HttpMethod.Post, UrlHelper.CreateUrl(ApplicationConfig.GoodsAddress, "/open/product/category/deleteTag"), JsonConvert.SerializeObject(parameter), headers, "");
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so O'Neil becomes O''Neil. A null value stays null.
            return value?.Replace("'", "''");
        }

        private static long ParseId(string value)
        {
            // Parses with the invariant culture, so "42" becomes 42. It throws on null,
            // non-numeric or out-of-range text.
            return long.Parse(value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }
    }
}
