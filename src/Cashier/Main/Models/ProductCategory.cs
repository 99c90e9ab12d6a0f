using Cashier.Model;
using Cashier.Service;
using Cashier.UI;
using Cashier.UI.Models;
using Infrastructure.DTO.Category;
using Prism.Commands;
using Prism.Mvvm;
using PropertyChanged;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Cashier.Main.Models
{
    /// <summary>
    /// Audit fields shared by category records. This base declares no change notification;
    /// ProductCategory gets it from the Fody attribute on its own declaration.
    /// </summary>
    public class ProductBase {
        /// <summary>
        /// A missing value reads as 0, since long cannot be null.
        /// </summary>
        public long TenantId { get; set; }
        public string CreateUser { get; set; }

        public DateTime CreateDate { get; set; }

        public string ModifyUser { get; set; }

        /// <summary>
        /// Non-nullable, so an absent date reads as DateTime.MinValue rather than null. Check for
        /// that before displaying or comparing.
        /// </summary>
        public DateTime ModifyDate { get; set; }

        public string Version { get; set; }

        public int Source { get; set; }
    }

    /// <summary>
    /// 分类实体(分类目录)
    /// </summary>
    [AddINotifyPropertyChangedInterface]
    public class ProductCategory : ProductBase
    {
        /// <summary>
        /// 分类ID
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// 门店ID
        /// </summary>
        public long StoreId { get; set; }
        /// <summary>
        /// 父ID
        /// </summary>
        public long ParentId { get; set; }
        /// <summary>
        /// 分类路径，全路径，用于左右过滤。PcNo组成
        /// </summary>
        [Obsolete]
        public string CategoryPath { get; set; }
        /// <summary>
        /// 分类类型(0项目类别；1商品分类)
        /// </summary>
        /// 0不需要转换，项目类别
        /// 1通过 IsItem  
        public int PcType { get; set; }
        /// <summary>
        /// 类别
        /// </summary>
        public int BuiltIn { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string PcName { get; set; }
        /// <summary>
        /// 分类编号
        /// </summary>
        public string PcNo { get; set; }
        /// <summary>
        /// 层级(从1开始)
        /// </summary>
        public long PcLevel { get; set; }

        /// <summary>
        /// 返还佣金比例(%)
        /// </summary>
        public int ReturnRate { get; set; }

        public string English { get; set; }
        /// <summary>
        /// 分类显示顺序
        /// </summary>
        public int ShowNumber { get; set; }

        /// <summary>
        /// 门店菜单分类备注
        /// </summary>
        public string Memo { get; set; }
        
        /// <summary>
        /// 外部平台的分类的ID(美团、饿了么分类同步)
        /// </summary>
        public string OuterCategoryId { get; set; }

        public int DataStatus { get; set; }

        /// <summary>
        /// With woven change notification, setting this from code updates any bound check box
        /// without raising the event by hand.
        /// </summary>
        public bool IsChecked { get; set; }

        /// <summary>
        /// 分类Logo
        /// </summary>
        public string Logo { get; set; }

        /// <summary>
        /// 是否显示此分类下的子分类
        /// </summary>
        public bool IsDisplayChild { get; set; }

        /// <summary>
        /// 树节点是否展开
        /// </summary>
        public bool IsExpanded { get; set; }
        /// <summary>
        /// 子集合
        /// </summary>
        public List<ProductCategory> ChildNodes { get; set; }

        public bool IsAiButtonVisible { get; set; }

        /// <summary>
        /// If never assigned, this holds the enum's zero value.
        /// </summary>
        public ProductEnumType ProductEnumType { get; set; }

    }
}
