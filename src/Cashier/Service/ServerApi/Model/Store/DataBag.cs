using Cashier.Infrastructure.Model;
using Cashier.Model.Sys.Ai;
using Cashier.Model.Sys.Setting;
using Infrastructure.DTO.Category;
using System.Collections.Generic;

namespace Cashier.Service.ServerApi.Model.Store
{
    /// <summary>
    /// Settings and lists loaded for the logged-in store and shared by the screens.
    /// </summary>
    public class DataBag
    {
        public ProductConfig ProductConfig { get; set; }

        public ProductShowInfo ProductShowInfo { get; set; }

        public ReceptionHideMemberInfoConfig HideMemberInfoConfig { get; set; }

        public AiSetting AiRecognizeSetting { get; set; }

        /// <summary>
        /// 全部商品分类（已排序）
        /// </summary>
        public List<PosProductCategoryDto> AllCategorys { get; set; }

        /// <summary>
        /// A new list holding the same items as AllCategorys, so callers may filter it freely.
        /// </summary>
        public List<PosProductCategoryDto> AllCategoriesCopy => new List<PosProductCategoryDto>(AllCategorys ?? new List<PosProductCategoryDto>());
    }
}
