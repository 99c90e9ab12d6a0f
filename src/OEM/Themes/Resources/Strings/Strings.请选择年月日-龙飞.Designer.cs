namespace OEM.Themes.Resources.Strings {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    public partial class Strings {

        /// <summary>
        ///   查找类似 请选择年月日 的本地化字符串。
        /// </summary>
        public static string 请选择年月日 {
            get {
                return ResourceManager.GetString("请选择年月日", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择废弃类型 的本地化字符串。
        /// </summary>
        public static string 请选择废弃类型 {
            get {
                return ResourceManager.GetString("请选择废弃类型", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择您要连接条码秤的品牌 的本地化字符串。
        /// </summary>
        public static string 请选择您要连接条码秤的品牌 {
            get {
                return ResourceManager.GetString("请选择您要连接条码秤的品牌", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择批次 的本地化字符串。
        /// </summary>
        public static string 请选择批次 {
            get {
                return ResourceManager.GetString("请选择批次", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择支付方式 的本地化字符串。
        /// </summary>
        public static string 请选择支付方式 {
            get {
                return ResourceManager.GetString("请选择支付方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择数据位 的本地化字符串。
        /// </summary>
        public static string 请选择数据位 {
            get {
                return ResourceManager.GetString("请选择数据位", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择有效的商户 的本地化字符串。
        /// </summary>
        public static string 请选择有效的商户 {
            get {
                return ResourceManager.GetString("请选择有效的商户", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择条码秤品牌 的本地化字符串。
        /// </summary>
        public static string 请选择条码秤品牌 {
            get {
                return ResourceManager.GetString("请选择条码秤品牌", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择标签元素 的本地化字符串。
        /// </summary>
        public static string 请选择标签元素 {
            get {
                return ResourceManager.GetString("请选择标签元素", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择正确的手机号 的本地化字符串。
        /// </summary>
        public static string 请选择正确的手机号 {
            get {
                return ResourceManager.GetString("请选择正确的手机号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择波特率 的本地化字符串。
        /// </summary>
        public static string 请选择波特率 {
            get {
                return ResourceManager.GetString("请选择波特率", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择盘点原因 的本地化字符串。
        /// </summary>
        public static string 请选择盘点原因 {
            get {
                return ResourceManager.GetString("请选择盘点原因", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择盘点商品 的本地化字符串。
        /// </summary>
        public static string 请选择盘点商品 {
            get {
                return ResourceManager.GetString("请选择盘点商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择称重商品 的本地化字符串。
        /// </summary>
        public static string 请选择称重商品 {
            get {
                return ResourceManager.GetString("请选择称重商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择端口号 的本地化字符串。
        /// </summary>
        public static string 请选择端口号 {
            get {
                return ResourceManager.GetString("请选择端口号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择箱品 的本地化字符串。
        /// </summary>
        public static string 请选择箱品 {
            get {
                return ResourceManager.GetString("请选择箱品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择类别 的本地化字符串。
        /// </summary>
        public static string 请选择类别 {
            get {
                return ResourceManager.GetString("请选择类别", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择要删除的多规格关系 的本地化字符串。
        /// </summary>
        public static string 请选择要删除的多规格关系 {
            get {
                return ResourceManager.GetString("请选择要删除的多规格关系", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择要添加的商品 的本地化字符串。
        /// </summary>
        public static string 请选择要添加的商品 {
            get {
                return ResourceManager.GetString("请选择要添加的商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择规格 的本地化字符串。
        /// </summary>
        public static string 请选择规格 {
            get {
                return ResourceManager.GetString("请选择规格", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择设备 的本地化字符串。
        /// </summary>
        public static string 请选择设备 {
            get {
                return ResourceManager.GetString("请选择设备", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择适当的秤型号 的本地化字符串。
        /// </summary>
        public static string 请选择适当的秤型号 {
            get {
                return ResourceManager.GetString("请选择适当的秤型号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选购商品 的本地化字符串。
        /// </summary>
        public static string 请选购商品 {
            get {
                return ResourceManager.GetString("请选购商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请配置完善COM端口信息 的本地化字符串。
        /// </summary>
        public static string 请配置完善COM端口信息 {
            get {
                return ResourceManager.GetString("请配置完善COM端口信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 调拨入库 的本地化字符串。
        /// </summary>
        public static string 调拨入库 {
            get {
                return ResourceManager.GetString("调拨入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 调拨退货 的本地化字符串。
        /// </summary>
        public static string 调拨退货 {
            get {
                return ResourceManager.GetString("调拨退货", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 负库存盘点 的本地化字符串。
        /// </summary>
        public static string 负库存盘点 {
            get {
                return ResourceManager.GetString("负库存盘点", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 购物袋 的本地化字符串。
        /// </summary>
        public static string 购物袋 {
            get {
                return ResourceManager.GetString("购物袋", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 赠品入库 的本地化字符串。
        /// </summary>
        public static string 赠品入库 {
            get {
                return ResourceManager.GetString("赠品入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 输入金额 的本地化字符串。
        /// </summary>
        public static string 输入金额 {
            get {
                return ResourceManager.GetString("输入金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 还差 的本地化字符串。
        /// </summary>
        public static string 还差 {
            get {
                return ResourceManager.GetString("还差", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 进货入库 的本地化字符串。
        /// </summary>
        public static string 进货入库 {
            get {
                return ResourceManager.GetString("进货入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 进货规格 的本地化字符串。
        /// </summary>
        public static string 进货规格 {
            get {
                return ResourceManager.GetString("进货规格", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 连接失败 的本地化字符串。
        /// </summary>
        public static string 连接失败 {
            get {
                return ResourceManager.GetString("连接失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 连接成功 的本地化字符串。
        /// </summary>
        public static string 连接成功 {
            get {
                return ResourceManager.GetString("连接成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 连接成功读取到重量 的本地化字符串。
        /// </summary>
        public static string 连接成功读取到重量 {
            get {
                return ResourceManager.GetString("连接成功读取到重量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 连接条码秤 的本地化字符串。
        /// </summary>
        public static string 连接条码秤 {
            get {
                return ResourceManager.GetString("连接条码秤", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退充值单不可再退 的本地化字符串。
        /// </summary>
        public static string 退充值单不可再退 {
            get {
                return ResourceManager.GetString("退充值单不可再退", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退充值失败 的本地化字符串。
        /// </summary>
        public static string 退充值失败 {
            get {
                return ResourceManager.GetString("退充值失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退出登录 的本地化字符串。
        /// </summary>
        public static string 退出登录 {
            get {
                return ResourceManager.GetString("退出登录", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退出离线收银 的本地化字符串。
        /// </summary>
        public static string 退出离线收银 {
            get {
                return ResourceManager.GetString("退出离线收银", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款信息 的本地化字符串。
        /// </summary>
        public static string 退款信息 {
            get {
                return ResourceManager.GetString("退款信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款单本地入库失败 的本地化字符串。
        /// </summary>
        public static string 退款单本地入库失败 {
            get {
                return ResourceManager.GetString("退款单本地入库失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款原因 的本地化字符串。
        /// </summary>
        public static string 退款原因 {
            get {
                return ResourceManager.GetString("退款原因", resourceCulture);
            }
        }

        public static string 退款合计 {
            get {
                return ResourceManager.GetString("退款合计", resourceCulture);
            }
        }

        public static string 退款成功 {
            get {
                return ResourceManager.GetString("退款成功", resourceCulture);
            }
        }

        public static string 退款成功1 {
            get {
                return ResourceManager.GetString("退款成功1", resourceCulture);
            }
        }

        public static string 退款方式 {
            get {
                return ResourceManager.GetString("退款方式", resourceCulture);
            }
        }

        public static string 退款时间 {
            get {
                return ResourceManager.GetString("退款时间", resourceCulture);
            }
        }

        public static string 退款笔数 {
            get {
                return ResourceManager.GetString("退款笔数", resourceCulture);
            }
        }

        public static string 退款规则说明 {
            get {
                return ResourceManager.GetString("退款规则说明", resourceCulture);
            }
        }

        public static string 退款金额按原路退回至付款账户 {
            get {
                return ResourceManager.GetString("退款金额按原路退回至付款账户", resourceCulture);
            }
        }

        public static string 退货 {
            get {
                return ResourceManager.GetString("退货", resourceCulture);
            }
        }

        public static string 退货原因 {
            get {
                return ResourceManager.GetString("退货原因", resourceCulture);
            }
        }

        public static string 退货商品 {
            get {
                return ResourceManager.GetString("退货商品", resourceCulture);
            }
        }

        public static string 退货方式 {
            get {
                return ResourceManager.GetString("退货方式", resourceCulture);
            }
        }

        public static string 退货笔数 {
            get {
                return ResourceManager.GetString("退货笔数", resourceCulture);
            }
        }

        public static string 退货订单 {
            get {
                return ResourceManager.GetString("退货订单", resourceCulture);
            }
        }

        public static string 退货退款 {
            get {
                return ResourceManager.GetString("退货退款", resourceCulture);
            }
        }

        public static string 退货退款__商品退回入库_ {
            get {
                return ResourceManager.GetString("退货退款 (商品退回入库)", resourceCulture);
            }
        }

        public static string 退货金额 {
            get {
                return ResourceManager.GetString("退货金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选商品 的本地化字符串。
        /// </summary>
        public static string 选商品 {
            get {
                return ResourceManager.GetString("选商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择单品 的本地化字符串。
        /// </summary>
        public static string 选择单品 {
            get {
                return ResourceManager.GetString("选择单品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择打印机 的本地化字符串。
        /// </summary>
        public static string 选择打印机 {
            get {
                return ResourceManager.GetString("选择打印机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择日期 的本地化字符串。
        /// </summary>
        public static string 选择日期 {
            get {
                return ResourceManager.GetString("选择日期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择生产日期 的本地化字符串。
        /// </summary>
        public static string 选择生产日期 {
            get {
                return ResourceManager.GetString("选择生产日期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择的商品不能超过500个 的本地化字符串。
        /// </summary>
        public static string 选择的商品不能超过500个 {
            get {
                return ResourceManager.GetString("选择的商品不能超过500个", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择箱品 的本地化字符串。
        /// </summary>
        public static string 选择箱品 {
            get {
                return ResourceManager.GetString("选择箱品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择设备品牌 的本地化字符串。
        /// </summary>
        public static string 选择设备品牌 {
            get {
                return ResourceManager.GetString("选择设备品牌", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 通用打印机 的本地化字符串。
        /// </summary>
        public static string 通用打印机 {
            get {
                return ResourceManager.GetString("通用打印机", resourceCulture);
            }
        }

        public static string 部分退款 {
            get {
                return ResourceManager.GetString("部分退款", resourceCulture);
            }
        }

        public static string 采购退货 {
            get {
                return ResourceManager.GetString("采购退货", resourceCulture);
            }
        }

        public static string 重新发起支付 {
            get {
                return ResourceManager.GetString("重新发起支付", resourceCulture);
            }
        }

        public static string 重新检测 {
            get {
                return ResourceManager.GetString("重新检测", resourceCulture);
            }
        }

        public static string 重置成功 {
            get {
                return ResourceManager.GetString("重置成功", resourceCulture);
            }
        }

        public static string 重置记忆 {
            get {
                return ResourceManager.GetString("重置记忆", resourceCulture);
            }
        }

        public static string 重置记忆成功 {
            get {
                return ResourceManager.GetString("重置记忆成功", resourceCulture);
            }
        }

        public static string 重量_单位_ {
            get {
                return ResourceManager.GetString("重量(单位)", resourceCulture);
            }
        }

        public static string 重量不稳定 {
            get {
                return ResourceManager.GetString("重量不稳定", resourceCulture);
            }
        }

        public static string 金额 {
            get {
                return ResourceManager.GetString("金额", resourceCulture);
            }
        }

        public static string 钱箱初始金额 {
            get {
                return ResourceManager.GetString("钱箱初始金额", resourceCulture);
            }
        }

        public static string 销售 {
            get {
                return ResourceManager.GetString("销售", resourceCulture);
            }
        }

        public static string 销售数量 {
            get {
                return ResourceManager.GetString("销售数量", resourceCulture);
            }
        }

        public static string 销售现金收入 {
            get {
                return ResourceManager.GetString("销售现金收入", resourceCulture);
            }
        }

        public static string 销售现金退款 {
            get {
                return ResourceManager.GetString("销售现金退款", resourceCulture);
            }
        }

        public static string 销售笔数 {
            get {
                return ResourceManager.GetString("销售笔数", resourceCulture);
            }
        }

        public static string 销售笔数1 {
            get {
                return ResourceManager.GetString("销售笔数1", resourceCulture);
            }
        }

        public static string 销售订单 {
            get {
                return ResourceManager.GetString("销售订单", resourceCulture);
            }
        }

        public static string 销售退货 {
            get {
                return ResourceManager.GetString("销售退货", resourceCulture);
            }
        }

        public static string 销售金额 {
            get {
                return ResourceManager.GetString("销售金额", resourceCulture);
            }
        }

        public static string 错误请检查配置 {
            get {
                return ResourceManager.GetString("错误请检查配置", resourceCulture);
            }
        }

        public static string 门店 {
            get {
                return ResourceManager.GetString("门店", resourceCulture);
            }
        }

        public static string 门店1 {
            get {
                return ResourceManager.GetString("门店1", resourceCulture);
            }
        }

        public static string 间隙纸 {
            get {
                return ResourceManager.GetString("间隙纸", resourceCulture);
            }
        }

        public static string 零售价 {
            get {
                return ResourceManager.GetString("零售价", resourceCulture);
            }
        }

        public static string 非标品 {
            get {
                return ResourceManager.GetString("非标品", resourceCulture);
            }
        }

        public static string 顾客不想要了 {
            get {
                return ResourceManager.GetString("顾客不想要了", resourceCulture);
            }
        }

        public static string 预包装标签 {
            get {
                return ResourceManager.GetString("预包装标签", resourceCulture);
            }
        }

        public static string 预包装模板 {
            get {
                return ResourceManager.GetString("预包装模板", resourceCulture);
            }
        }

        public static string 预警设置中 {
            get {
                return ResourceManager.GetString("预警设置中", resourceCulture);
            }
        }

        public static string 首笔 {
            get {
                return ResourceManager.GetString("首笔", resourceCulture);
            }
        }

        public static string 验证码不能为空 {
            get {
                return ResourceManager.GetString("验证码不能为空", resourceCulture);
            }
        }

        public static string 高效展示模式 {
            get {
                return ResourceManager.GetString("高效展示模式", resourceCulture);
            }
        }

        public static string 黑标纸 {
            get {
                return ResourceManager.GetString("黑标纸", resourceCulture);
            }
        }

        public static string 黑标高度 {
            get {
                return ResourceManager.GetString("黑标高度", resourceCulture);
            }
        }

        public static string 默认 {
            get {
                return ResourceManager.GetString("默认", resourceCulture);
            }
        }

        public static string 默认分类 {
            get {
                return ResourceManager.GetString("默认分类", resourceCulture);
            }
        }

        public static string 默认分类不存在请联系管理员 {
            get {
                return ResourceManager.GetString("默认分类不存在请联系管理员", resourceCulture);
            }
        }

        public static string 默认标价签模板不能删除 {
            get {
                return ResourceManager.GetString("默认标价签模板不能删除", resourceCulture);
            }
        }

        public static string 龙飞 {
            get {
                return ResourceManager.GetString("龙飞", resourceCulture);
            }
        }
    }
}
