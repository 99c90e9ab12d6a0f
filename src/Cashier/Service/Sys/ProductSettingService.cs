/*
 * Stores and reads product display settings through DictionaryService as JSON or plain string
 * values: the categories shown, product display options, the second-category flag, picture mode
 * and the shopping cart search history. GetProductShowInfo also copies GoodsShowType and
 * IsFastRecord into the shared ProductSetting and registers UpdateIsFastRecord as its callback
 * once. After that, a change to the fast-record flag made through ProductSetting is saved and
 * published to ShareData.
 */
using System;
using System.Collections.Generic;
using Cashier.Data.Sql;
using Cashier.Model.CategoryModel;
using Cashier.Model.Context;
using Cashier.Model.DbEntity;
using Newtonsoft.Json;
using Prism.Events;
using NLog;
using Cashier.Common.Config;
using Cashier.Common.Enums;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Model.Common;
using Mapster;
using Newtonsoft.Json.Linq;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using Cashier.Infrastructure.Global;
using Cashier.Infrastructure.Model;
using Cashier.Infrastructure.Enums;

namespace Cashier.Service.Sys
{
    public class ProductSettingService
    {
        private readonly DictionaryService _dictionaryService = new DictionaryService();
        private static readonly Logger s_logger = LogManager.GetCurrentClassLogger();

        public List<ShowingCategory> GetCategoryShow()
        {
            var key = UserContextHelper.GetStoreKey("categoryChecked");
            //如果一级分类选中栏目的配置值不为空，则转化配置值并获取二级分类的展示列表
            var showsCatogory = _dictionaryService.GetConfigValue(key);
            // Only entries with IsShow are returned, while SaveCategoryShow stores every entry, so
            // hidden choices survive a save and reload.
            return !string.IsNullOrEmpty(showsCatogory) 
                ? JsonConvert.DeserializeObject<List<ShowingCategory>>(showsCatogory).FindAll(o => o.IsShow) 
                : new List<ShowingCategory>();
        }

        public void SaveCategoryShow(List<ShowingCategory> categories)
        {
            // A null or empty list returns without saving, so this method cannot clear the stored
            // selection.
            if (categories.IsNullOrEmpty()) return;
            var key = UserContextHelper.GetStoreKey("categoryChecked");
            _dictionaryService.SaveConfig(key, JsonConvert.SerializeObject(categories));
        }

        public ProductShowInfo GetProductShowInfo()
        {
            var info = _dictionaryService.GetConfigModel<ProductShowInfo>("productShow");
            // When nothing is stored, a default with GoodsShowType "0" and new nested models is
            // used; it is not saved here.
            if (info == null)
            {
                info=new ProductShowInfo()
                {
                    fontWeightMode = new FontWeightModel(),
                    weightUnit = new WeightUnitModel(),
                    showWeightUnit = new WeightUnitModel(),
                    GoodsShowType = "0"
                };
            }

            Cashier.Common.Share.ProductSetting.GoodsShowType = info.GoodsShowType;
            Cashier.Common.Share.ProductSetting.IsFastRecord = info.IsFastRecord;
            // The callback is assigned only while it is empty, so later calls keep the first
            // registered instance's method.
            if (Cashier.Common.Share.ProductSetting.UpdateIsFastRecord == null)
            {
                Cashier.Common.Share.ProductSetting.UpdateIsFastRecord = UpdateIsFastRecord;
            }
            return info;
        }

        private void UpdateIsFastRecord(bool isFastRecord)
        {
            // Re-reads the stored settings so that only IsFastRecord changes. It then saves them
            // and publishes the result to ShareData.ProductShowInfo.
            var info = GetProductShowInfo();
            info.IsFastRecord = isFastRecord;
            SaveProductShowInfo(info);
            ShareData.ProductShowInfo = info;
        }

        public void SaveProductShowInfo(ProductShowInfo productShowInfo)
        {
            _dictionaryService.SaveConfigJson("productShow", productShowInfo);
            Cashier.Common.Share.ProductSetting.GoodsShowType = productShowInfo.GoodsShowType;
            Cashier.Common.Share.ProductSetting.IsFastRecord = productShowInfo.IsFastRecord;
        }

        /// <summary>
        /// 是否一级分类下不存在子分类时隐藏
        /// </summary>
        public bool IsSecondCategoryHide()
        {
            // A missing value counts as false.
            return _dictionaryService.GetConfigBool("secondCategoryShow", false);
        }
        public void SaveSecondCategoryShow(bool show)
        {
            _dictionaryService.SaveConfig("secondCategoryShow", show.ToString());
        }
        
        public bool IsPictureMode()
        {
            // Returns true whatever SavePictureMode has stored.
            return true;
        }
        public void SavePictureMode(bool isPictureMode)
        {
            _dictionaryService.SaveConfig("IsPictureMode", isPictureMode.ToString());
        }
        
        /// <summary>
        /// 保存搜索历史记录
        /// </summary>
        public void SaveGoodsSearchHistory(ObservableCollection<string> keys)
        {
            // The history is saved as a JSON array of strings, which GetGoodsSearchHistory reads
            // back.
            _dictionaryService.SaveConfig(ConfigKeys.ShoppingCartSearchHistory, keys.ToJson());
        }

        /// <summary>
        /// 获取搜索历史记录
        /// </summary>
        public ObservableCollection<string> GetGoodsSearchHistory()
        {
            var str = _dictionaryService.GetConfigValue(ConfigKeys.ShoppingCartSearchHistory);
            if (String.IsNullOrEmpty(str))
                return new ObservableCollection<string>();
            // A missing or empty stored value yields a new empty collection rather than null.
            return str.ToObject<ObservableCollection<string>>();
        }
    }
}
