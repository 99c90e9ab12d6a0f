namespace Shared.Language.Strings
{
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    public partial class Strings
    {
        
        /// <summary>
        ///   查找类似 自定义3 的本地化字符串。
        /// </summary>
        public static string 自定义3 {
            get {
                return ResourceManager.GetString("自定义3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义排序 的本地化字符串。
        /// </summary>
        public static string 自定义排序 {
            get {
                return ResourceManager.GetString("自定义排序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义预警库存数 的本地化字符串。
        /// </summary>
        public static string 自定义预警库存数 {
            get {
                return ResourceManager.GetString("自定义预警库存数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自编码 的本地化字符串。
        /// </summary>
        public static string 自编码 {
            get {
                return ResourceManager.GetString("自编码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自营商城订单自动完成 的本地化字符串。
        /// </summary>
        public static string 自营商城订单自动完成 {
            get {
                return ResourceManager.GetString("自营商城订单自动完成", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自营商城订单自动接单 的本地化字符串。
        /// </summary>
        public static string 自营商城订单自动接单 {
            get {
                return ResourceManager.GetString("自营商城订单自动接单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 至少保留1件规格商品 的本地化字符串。
        /// </summary>
        public static string 至少保留1件规格商品 {
            get {
                return ResourceManager.GetString("至少保留1件规格商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 至少选择一个商品 的本地化字符串。
        /// </summary>
        public static string 至少选择一个商品 {
            get {
                return ResourceManager.GetString("至少选择一个商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 芯烨 的本地化字符串。
        /// </summary>
        public static string 芯烨 {
            get {
                return ResourceManager.GetString("芯烨", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 营业额 的本地化字符串。
        /// </summary>
        public static string 营业额 {
            get {
                return ResourceManager.GetString("营业额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 蓝牙打印机 的本地化字符串。
        /// </summary>
        public static string 蓝牙打印机 {
            get {
                return ResourceManager.GetString("蓝牙打印机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 行距 的本地化字符串。
        /// </summary>
        public static string 行距 {
            get {
                return ResourceManager.GetString("行距", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 补录成功 的本地化字符串。
        /// </summary>
        public static string 补录成功 {
            get {
                return ResourceManager.GetString("补录成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 补打订单 的本地化字符串。
        /// </summary>
        public static string 补打订单 {
            get {
                return ResourceManager.GetString("补打订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 袋 的本地化字符串。
        /// </summary>
        public static string 袋 {
            get {
                return ResourceManager.GetString("袋", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 规格 的本地化字符串。
        /// </summary>
        public static string 规格 {
            get {
                return ResourceManager.GetString("规格", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 视频展示模式 的本地化字符串。
        /// </summary>
        public static string 视频展示模式 {
            get {
                return ResourceManager.GetString("视频展示模式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 视频展示模式 的本地化字符串。
        /// </summary>
        public static string 视频展示模式1 {
            get {
                return ResourceManager.GetString("视频展示模式1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 解绑 的本地化字符串。
        /// </summary>
        public static string 解绑 {
            get {
                return ResourceManager.GetString("解绑", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 解绑提示 的本地化字符串。
        /// </summary>
        public static string 解绑提示 {
            get {
                return ResourceManager.GetString("解绑提示", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 计数 的本地化字符串。
        /// </summary>
        public static string 计数 {
            get {
                return ResourceManager.GetString("计数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 计数商品 的本地化字符串。
        /// </summary>
        public static string 计数商品 {
            get {
                return ResourceManager.GetString("计数商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单 的本地化字符串。
        /// </summary>
        public static string 订单 {
            get {
                return ResourceManager.GetString("订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单保存失败! 的本地化字符串。
        /// </summary>
        public static string 订单保存失败感叹号 {
            get {
                return ResourceManager.GetString("订单保存失败感叹号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单信息 的本地化字符串。
        /// </summary>
        public static string 订单信息 {
            get {
                return ResourceManager.GetString("订单信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单参与各类优惠享受的优惠金额之和 的本地化字符串。
        /// </summary>
        public static string 订单参与各类优惠享受的优惠金额之和 {
            get {
                return ResourceManager.GetString("订单参与各类优惠享受的优惠金额之和", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单数 的本地化字符串。
        /// </summary>
        public static string 订单数 {
            get {
                return ResourceManager.GetString("订单数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单数 的本地化字符串。
        /// </summary>
        public static string 订单数1 {
            get {
                return ResourceManager.GetString("订单数1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单来源 的本地化字符串。
        /// </summary>
        public static string 订单来源 {
            get {
                return ResourceManager.GetString("订单来源", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 订单退货 的本地化字符串。
        /// </summary>
        public static string 订单退货 {
            get {
                return ResourceManager.GetString("订单退货", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 记账 的本地化字符串。
        /// </summary>
        public static string 记账 {
            get {
                return ResourceManager.GetString("记账", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 记账方式 的本地化字符串。
        /// </summary>
        public static string 记账方式 {
            get {
                return ResourceManager.GetString("记账方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备品牌 的本地化字符串。
        /// </summary>
        public static string 设备品牌 {
            get {
                return ResourceManager.GetString("设备品牌", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备管理 的本地化字符串。
        /// </summary>
        public static string 设备管理 {
            get {
                return ResourceManager.GetString("设备管理", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备编号 的本地化字符串。
        /// </summary>
        public static string 设备编号 {
            get {
                return ResourceManager.GetString("设备编号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备网络异常 的本地化字符串。
        /// </summary>
        public static string 设备网络异常 {
            get {
                return ResourceManager.GetString("设备网络异常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设备网络正常 的本地化字符串。
        /// </summary>
        public static string 设备网络正常 {
            get {
                return ResourceManager.GetString("设备网络正常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置 的本地化字符串。
        /// </summary>
        public static string 设置 {
            get {
                return ResourceManager.GetString("设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置中 的本地化字符串。
        /// </summary>
        public static string 设置中 {
            get {
                return ResourceManager.GetString("设置中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置成功 的本地化字符串。
        /// </summary>
        public static string 设置成功 {
            get {
                return ResourceManager.GetString("设置成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 设置成功!库存预警未开启请先去库存设置开启 的本地化字符串。
        /// </summary>
        public static string 设置成功库存预警未开启请先去库存设置开启 {
            get {
                return ResourceManager.GetString("设置成功库存预警未开启请先去库存设置开启", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 识别区域 的本地化字符串。
        /// </summary>
        public static string 识别区域 {
            get {
                return ResourceManager.GetString("识别区域", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 识别学习建议 的本地化字符串。
        /// </summary>
        public static string 识别学习建议 {
            get {
                return ResourceManager.GetString("识别学习建议", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 识别展示模式 的本地化字符串。
        /// </summary>
        public static string 识别展示模式 {
            get {
                return ResourceManager.GetString("识别展示模式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 识别设置 的本地化字符串。
        /// </summary>
        public static string 识别设置 {
            get {
                return ResourceManager.GetString("识别设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 试用中 的本地化字符串。
        /// </summary>
        public static string 试用中 {
            get {
                return ResourceManager.GetString("试用中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 试用中 的本地化字符串。
        /// </summary>
        public static string 试用中1 {
            get {
                return ResourceManager.GetString("试用中1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 试用已过期 的本地化字符串。
        /// </summary>
        public static string 试用已过期 {
            get {
                return ResourceManager.GetString("试用已过期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 试用过期 的本地化字符串。
        /// </summary>
        public static string 试用过期 {
            get {
                return ResourceManager.GetString("试用过期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 试用过期 的本地化字符串。
        /// </summary>
        public static string 试用过期1 {
            get {
                return ResourceManager.GetString("试用过期1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 该分类已经被删除! 请选择其他分类 的本地化字符串。
        /// </summary>
        public static string 该分类已经被删除请选择其他分类 {
            get {
                return ResourceManager.GetString("该分类已经被删除请选择其他分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 该操作将 的本地化字符串。
        /// </summary>
        public static string 该操作将 {
            get {
                return ResourceManager.GetString("该操作将", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请从 的本地化字符串。
        /// </summary>
        public static string 请从 {
            get {
                return ResourceManager.GetString("请从", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请先从列表中选择一项 的本地化字符串。
        /// </summary>
        public static string 请先从列表中选择一项 {
            get {
                return ResourceManager.GetString("请先从列表中选择一项", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请先将会员余额支付撤销 的本地化字符串。
        /// </summary>
        public static string 请先将会员余额支付撤销 {
            get {
                return ResourceManager.GetString("请先将会员余额支付撤销", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请先开启库存或保质期预警 的本地化字符串。
        /// </summary>
        public static string 请先开启库存或保质期预警 {
            get {
                return ResourceManager.GetString("请先开启库存或保质期预警", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请先解除关系后再进行操作 的本地化字符串。
        /// </summary>
        public static string 请先解除关系后再进行操作 {
            get {
                return ResourceManager.GetString("请先解除关系后再进行操作", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请先选择条码秤 的本地化字符串。
        /// </summary>
        public static string 请先选择条码秤 {
            get {
                return ResourceManager.GetString("请先选择条码秤", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请再次输入密码 的本地化字符串。
        /// </summary>
        public static string 请再次输入密码 {
            get {
                return ResourceManager.GetString("请再次输入密码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请勿重复登录会员 的本地化字符串。
        /// </summary>
        public static string 请勿重复登录会员 {
            get {
                return ResourceManager.GetString("请勿重复登录会员", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请在小票打印类型中勾选该小票 的本地化字符串。
        /// </summary>
        public static string 请在小票打印类型中勾选该小票 {
            get {
                return ResourceManager.GetString("请在小票打印类型中勾选该小票", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请在左侧选择商品 的本地化字符串。
        /// </summary>
        public static string 请在左侧选择商品 {
            get {
                return ResourceManager.GetString("请在左侧选择商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请将商品放入框内拍摄 的本地化字符串。
        /// </summary>
        public static string 请将商品放入框内拍摄 {
            get {
                return ResourceManager.GetString("请将商品放入框内拍摄", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请检查收银 的本地化字符串。
        /// </summary>
        public static string 请检查收银 {
            get {
                return ResourceManager.GetString("请检查收银", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请检查收银POS机 的本地化字符串。
        /// </summary>
        public static string 请检查收银POS机 {
            get {
                return ResourceManager.GetString("请检查收银POS机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请正确设置取重频率 的本地化字符串。
        /// </summary>
        public static string 请正确设置取重频率 {
            get {
                return ResourceManager.GetString("请正确设置取重频率", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请添加主商品和规格商品再进行操作 的本地化字符串。
        /// </summary>
        public static string 请添加主商品和规格商品再进行操作 {
            get {
                return ResourceManager.GetString("请添加主商品和规格商品再进行操作", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请添加规格商品再进行操作 的本地化字符串。
        /// </summary>
        public static string 请添加规格商品再进行操作 {
            get {
                return ResourceManager.GetString("请添加规格商品再进行操作", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请等待电子秤稳定 的本地化字符串。
        /// </summary>
        public static string 请等待电子秤稳定 {
            get {
                return ResourceManager.GetString("请等待电子秤稳定", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请补充商品信息 的本地化字符串。
        /// </summary>
        public static string 请补充商品信息 {
            get {
                return ResourceManager.GetString("请补充商品信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入 10 字以内分类名称 的本地化字符串。
        /// </summary>
        public static string 请输入_10_字以内分类名称 {
            get {
                return ResourceManager.GetString("请输入 10 字以内分类名称", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入10字 的本地化字符串。
        /// </summary>
        public static string 请输入10字 {
            get {
                return ResourceManager.GetString("请输入10字", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入11位手机号 的本地化字符串。
        /// </summary>
        public static string 请输入11位手机号 {
            get {
                return ResourceManager.GetString("请输入11位手机号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入5字以内标签内容 的本地化字符串。
        /// </summary>
        public static string 请输入5字以内标签内容 {
            get {
                return ResourceManager.GetString("请输入5字以内标签内容", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入充值金额 的本地化字符串。
        /// </summary>
        public static string 请输入充值金额 {
            get {
                return ResourceManager.GetString("请输入充值金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入入库数量 的本地化字符串。
        /// </summary>
        public static string 请输入入库数量 {
            get {
                return ResourceManager.GetString("请输入入库数量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入入库数量 的本地化字符串。
        /// </summary>
        public static string 请输入入库数量1 {
            get {
                return ResourceManager.GetString("请输入入库数量1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入出库数量 的本地化字符串。
        /// </summary>
        public static string 请输入出库数量 {
            get {
                return ResourceManager.GetString("请输入出库数量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入单价 的本地化字符串。
        /// </summary>
        public static string 请输入单价 {
            get {
                return ResourceManager.GetString("请输入单价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入商品价格 的本地化字符串。
        /// </summary>
        public static string 请输入商品价格 {
            get {
                return ResourceManager.GetString("请输入商品价格", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入商品名称/名称首字母/条码 的本地化字符串。
        /// </summary>
        public static string 请输入商品名称名称首字母条码 {
            get {
                return ResourceManager.GetString("请输入商品名称名称首字母条码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入商品重量 的本地化字符串。
        /// </summary>
        public static string 请输入商品重量 {
            get {
                return ResourceManager.GetString("请输入商品重量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入实收金额 的本地化字符串。
        /// </summary>
        public static string 请输入实收金额 {
            get {
                return ResourceManager.GetString("请输入实收金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入废弃数量 的本地化字符串。
        /// </summary>
        public static string 请输入废弃数量 {
            get {
                return ResourceManager.GetString("请输入废弃数量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入总价 的本地化字符串。
        /// </summary>
        public static string 请输入总价 {
            get {
                return ResourceManager.GetString("请输入总价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入折扣 的本地化字符串。
        /// </summary>
        public static string 请输入折扣 {
            get {
                return ResourceManager.GetString("请输入折扣", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入搜索关键字 的本地化字符串。
        /// </summary>
        public static string 请输入搜索关键字 {
            get {
                return ResourceManager.GetString("请输入搜索关键字", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入改价金额 的本地化字符串。
        /// </summary>
        public static string 请输入改价金额 {
            get {
                return ResourceManager.GetString("请输入改价金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入数量 的本地化字符串。
        /// </summary>
        public static string 请输入数量 {
            get {
                return ResourceManager.GetString("请输入数量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入有效的进货单价 的本地化字符串。
        /// </summary>
        public static string 请输入有效的进货单价 {
            get {
                return ResourceManager.GetString("请输入有效的进货单价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入条码 的本地化字符串。
        /// </summary>
        public static string 请输入条码 {
            get {
                return ResourceManager.GetString("请输入条码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入正确的充值金额或赠送金额 的本地化字符串。
        /// </summary>
        public static string 请输入正确的充值金额或赠送金额 {
            get {
                return ResourceManager.GetString("请输入正确的充值金额或赠送金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入正确的手机号 的本地化字符串。
        /// </summary>
        public static string 请输入正确的手机号 {
            get {
                return ResourceManager.GetString("请输入正确的手机号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入正确的金额 的本地化字符串。
        /// </summary>
        public static string 请输入正确的金额 {
            get {
                return ResourceManager.GetString("请输入正确的金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入盘点后的库存 的本地化字符串。
        /// </summary>
        public static string 请输入盘点后的库存 {
            get {
                return ResourceManager.GetString("请输入盘点后的库存", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入盘点后的进货价 的本地化字符串。
        /// </summary>
        public static string 请输入盘点后的进货价 {
            get {
                return ResourceManager.GetString("请输入盘点后的进货价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入管理员密码 的本地化字符串。
        /// </summary>
        public static string 请输入管理员密码 {
            get {
                return ResourceManager.GetString("请输入管理员密码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入结账收银小票单号 的本地化字符串。
        /// </summary>
        public static string 请输入结账收银小票单号 {
            get {
                return ResourceManager.GetString("请输入结账收银小票单号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入联系人 的本地化字符串。
        /// </summary>
        public static string 请输入联系人 {
            get {
                return ResourceManager.GetString("请输入联系人", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入联系方式 的本地化字符串。
        /// </summary>
        public static string 请输入联系方式 {
            get {
                return ResourceManager.GetString("请输入联系方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入销售价 的本地化字符串。
        /// </summary>
        public static string 请输入销售价 {
            get {
                return ResourceManager.GetString("请输入销售价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请输入验证码 的本地化字符串。
        /// </summary>
        public static string 请输入验证码 {
            get {
                return ResourceManager.GetString("请输入验证码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选中您要退充值的订单 的本地化字符串。
        /// </summary>
        public static string 请选中您要退充值的订单 {
            get {
                return ResourceManager.GetString("请选中您要退充值的订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择一个销售订单 的本地化字符串。
        /// </summary>
        public static string 请选择一个销售订单 {
            get {
                return ResourceManager.GetString("请选择一个销售订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择价签品牌 的本地化字符串。
        /// </summary>
        public static string 请选择价签品牌 {
            get {
                return ResourceManager.GetString("请选择价签品牌", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择供应商 的本地化字符串。
        /// </summary>
        public static string 请选择供应商 {
            get {
                return ResourceManager.GetString("请选择供应商", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择停止位 的本地化字符串。
        /// </summary>
        public static string 请选择停止位 {
            get {
                return ResourceManager.GetString("请选择停止位", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择入库类型 的本地化字符串。
        /// </summary>
        public static string 请选择入库类型 {
            get {
                return ResourceManager.GetString("请选择入库类型", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择出库类型 的本地化字符串。
        /// </summary>
        public static string 请选择出库类型 {
            get {
                return ResourceManager.GetString("请选择出库类型", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择单位 的本地化字符串。
        /// </summary>
        public static string 请选择单位 {
            get {
                return ResourceManager.GetString("请选择单位", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择单品 的本地化字符串。
        /// </summary>
        public static string 请选择单品 {
            get {
                return ResourceManager.GetString("请选择单品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择商品 的本地化字符串。
        /// </summary>
        public static string 请选择商品 {
            get {
                return ResourceManager.GetString("请选择商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 请选择奇偶校验 的本地化字符串。
        /// </summary>
        public static string 请选择奇偶校验 {
            get {
                return ResourceManager.GetString("请选择奇偶校验", resourceCulture);
            }
        }
        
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
        ///   查找类似 资江 的本地化字符串。
        /// </summary>
        public static string 资江 {
            get {
                return ResourceManager.GetString("资江", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 赠 的本地化字符串。
        /// </summary>
        public static string 赠 {
            get {
                return ResourceManager.GetString("赠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 赠品 的本地化字符串。
        /// </summary>
        public static string 赠品 {
            get {
                return ResourceManager.GetString("赠品", resourceCulture);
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
        ///   查找类似 赠送 的本地化字符串。
        /// </summary>
        public static string 赠送 {
            get {
                return ResourceManager.GetString("赠送", resourceCulture);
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
        
        /// <summary>
        ///   查找类似 退款合计 的本地化字符串。
        /// </summary>
        public static string 退款合计 {
            get {
                return ResourceManager.GetString("退款合计", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款失败 的本地化字符串。
        /// </summary>
        public static string 退款失败 {
            get {
                return ResourceManager.GetString("退款失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款成功 的本地化字符串。
        /// </summary>
        public static string 退款成功 {
            get {
                return ResourceManager.GetString("退款成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款成功 的本地化字符串。
        /// </summary>
        public static string 退款成功1 {
            get {
                return ResourceManager.GetString("退款成功1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款方式 的本地化字符串。
        /// </summary>
        public static string 退款方式 {
            get {
                return ResourceManager.GetString("退款方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款时间 的本地化字符串。
        /// </summary>
        public static string 退款时间 {
            get {
                return ResourceManager.GetString("退款时间", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款笔数 的本地化字符串。
        /// </summary>
        public static string 退款笔数 {
            get {
                return ResourceManager.GetString("退款笔数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款规则说明 的本地化字符串。
        /// </summary>
        public static string 退款规则说明 {
            get {
                return ResourceManager.GetString("退款规则说明", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退款金额按原路退回至付款账户 的本地化字符串。
        /// </summary>
        public static string 退款金额按原路退回至付款账户 {
            get {
                return ResourceManager.GetString("退款金额按原路退回至付款账户", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货 的本地化字符串。
        /// </summary>
        public static string 退货 {
            get {
                return ResourceManager.GetString("退货", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货原因 的本地化字符串。
        /// </summary>
        public static string 退货原因 {
            get {
                return ResourceManager.GetString("退货原因", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货商品 的本地化字符串。
        /// </summary>
        public static string 退货商品 {
            get {
                return ResourceManager.GetString("退货商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货方式 的本地化字符串。
        /// </summary>
        public static string 退货方式 {
            get {
                return ResourceManager.GetString("退货方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货笔数 的本地化字符串。
        /// </summary>
        public static string 退货笔数 {
            get {
                return ResourceManager.GetString("退货笔数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货订单 的本地化字符串。
        /// </summary>
        public static string 退货订单 {
            get {
                return ResourceManager.GetString("退货订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货退款 的本地化字符串。
        /// </summary>
        public static string 退货退款 {
            get {
                return ResourceManager.GetString("退货退款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货退款 (商品退回入库) 的本地化字符串。
        /// </summary>
        public static string 退货退款__商品退回入库_ {
            get {
                return ResourceManager.GetString("退货退款 (商品退回入库)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 退货金额 的本地化字符串。
        /// </summary>
        public static string 退货金额 {
            get {
                return ResourceManager.GetString("退货金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 适用商品 的本地化字符串。
        /// </summary>
        public static string 适用商品 {
            get {
                return ResourceManager.GetString("适用商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 适用商品详情 的本地化字符串。
        /// </summary>
        public static string 适用商品详情 {
            get {
                return ResourceManager.GetString("适用商品详情", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 适用用户 的本地化字符串。
        /// </summary>
        public static string 适用用户 {
            get {
                return ResourceManager.GetString("适用用户", resourceCulture);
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
        ///   查找类似 选好了 的本地化字符串。
        /// </summary>
        public static string 选好了 {
            get {
                return ResourceManager.GetString("选好了", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择 的本地化字符串。
        /// </summary>
        public static string 选择 {
            get {
                return ResourceManager.GetString("选择", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 选择促销活动 的本地化字符串。
        /// </summary>
        public static string 选择促销活动 {
            get {
                return ResourceManager.GetString("选择促销活动", resourceCulture);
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
        ///   查找类似 选择商品税收类目 的本地化字符串。
        /// </summary>
        public static string 选择商品税收类目 {
            get {
                return ResourceManager.GetString("选择商品税收类目", resourceCulture);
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
        
        /// <summary>
        ///   查找类似 部分退款 的本地化字符串。
        /// </summary>
        public static string 部分退款 {
            get {
                return ResourceManager.GetString("部分退款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 采购退货 的本地化字符串。
        /// </summary>
        public static string 采购退货 {
            get {
                return ResourceManager.GetString("采购退货", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重打印 的本地化字符串。
        /// </summary>
        public static string 重打印 {
            get {
                return ResourceManager.GetString("重打印", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重新发起支付 的本地化字符串。
        /// </summary>
        public static string 重新发起支付 {
            get {
                return ResourceManager.GetString("重新发起支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重新检测 的本地化字符串。
        /// </summary>
        public static string 重新检测 {
            get {
                return ResourceManager.GetString("重新检测", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重置成功 的本地化字符串。
        /// </summary>
        public static string 重置成功 {
            get {
                return ResourceManager.GetString("重置成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重置记忆 的本地化字符串。
        /// </summary>
        public static string 重置记忆 {
            get {
                return ResourceManager.GetString("重置记忆", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重置记忆成功 的本地化字符串。
        /// </summary>
        public static string 重置记忆成功 {
            get {
                return ResourceManager.GetString("重置记忆成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重量(单位) 的本地化字符串。
        /// </summary>
        public static string 重量_单位_ {
            get {
                return ResourceManager.GetString("重量(单位)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 重量不稳定 的本地化字符串。
        /// </summary>
        public static string 重量不稳定 {
            get {
                return ResourceManager.GetString("重量不稳定", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 金额 的本地化字符串。
        /// </summary>
        public static string 金额 {
            get {
                return ResourceManager.GetString("金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 钱正好 的本地化字符串。
        /// </summary>
        public static string 钱正好 {
            get {
                return ResourceManager.GetString("钱正好", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 钱箱初始金额 的本地化字符串。
        /// </summary>
        public static string 钱箱初始金额 {
            get {
                return ResourceManager.GetString("钱箱初始金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售 的本地化字符串。
        /// </summary>
        public static string 销售 {
            get {
                return ResourceManager.GetString("销售", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售数量 的本地化字符串。
        /// </summary>
        public static string 销售数量 {
            get {
                return ResourceManager.GetString("销售数量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售现金收入 的本地化字符串。
        /// </summary>
        public static string 销售现金收入 {
            get {
                return ResourceManager.GetString("销售现金收入", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售现金退款 的本地化字符串。
        /// </summary>
        public static string 销售现金退款 {
            get {
                return ResourceManager.GetString("销售现金退款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售笔数 的本地化字符串。
        /// </summary>
        public static string 销售笔数 {
            get {
                return ResourceManager.GetString("销售笔数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售笔数 的本地化字符串。
        /// </summary>
        public static string 销售笔数1 {
            get {
                return ResourceManager.GetString("销售笔数1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售订单 的本地化字符串。
        /// </summary>
        public static string 销售订单 {
            get {
                return ResourceManager.GetString("销售订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售退货 的本地化字符串。
        /// </summary>
        public static string 销售退货 {
            get {
                return ResourceManager.GetString("销售退货", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 销售金额 的本地化字符串。
        /// </summary>
        public static string 销售金额 {
            get {
                return ResourceManager.GetString("销售金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 错误请检查配置 的本地化字符串。
        /// </summary>
        public static string 错误请检查配置 {
            get {
                return ResourceManager.GetString("错误请检查配置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 长按可查看全名 的本地化字符串。
        /// </summary>
        public static string 长按可查看全名 {
            get {
                return ResourceManager.GetString("长按可查看全名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 门店 的本地化字符串。
        /// </summary>
        public static string 门店 {
            get {
                return ResourceManager.GetString("门店", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 门店 的本地化字符串。
        /// </summary>
        public static string 门店1 {
            get {
                return ResourceManager.GetString("门店1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 间隙纸 的本地化字符串。
        /// </summary>
        public static string 间隙纸 {
            get {
                return ResourceManager.GetString("间隙纸", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 限购规则 的本地化字符串。
        /// </summary>
        public static string 限购规则 {
            get {
                return ResourceManager.GetString("限购规则", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 零售价 的本地化字符串。
        /// </summary>
        public static string 零售价 {
            get {
                return ResourceManager.GetString("零售价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 非标品 的本地化字符串。
        /// </summary>
        public static string 非标品 {
            get {
                return ResourceManager.GetString("非标品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 顾客不想要了 的本地化字符串。
        /// </summary>
        public static string 顾客不想要了 {
            get {
                return ResourceManager.GetString("顾客不想要了", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 预包装标签 的本地化字符串。
        /// </summary>
        public static string 预包装标签 {
            get {
                return ResourceManager.GetString("预包装标签", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 预包装模板 的本地化字符串。
        /// </summary>
        public static string 预包装模板 {
            get {
                return ResourceManager.GetString("预包装模板", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 预警设置中 的本地化字符串。
        /// </summary>
        public static string 预警设置中 {
            get {
                return ResourceManager.GetString("预警设置中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 预计再省 的本地化字符串。
        /// </summary>
        public static string 预计再省 {
            get {
                return ResourceManager.GetString("预计再省", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 预计本单 的本地化字符串。
        /// </summary>
        public static string 预计本单 {
            get {
                return ResourceManager.GetString("预计本单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 首笔 的本地化字符串。
        /// </summary>
        public static string 首笔 {
            get {
                return ResourceManager.GetString("首笔", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 验证码不能为空 的本地化字符串。
        /// </summary>
        public static string 验证码不能为空 {
            get {
                return ResourceManager.GetString("验证码不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 高效展示模式 的本地化字符串。
        /// </summary>
        public static string 高效展示模式 {
            get {
                return ResourceManager.GetString("高效展示模式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 黑标纸 的本地化字符串。
        /// </summary>
        public static string 黑标纸 {
            get {
                return ResourceManager.GetString("黑标纸", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 黑标高度 的本地化字符串。
        /// </summary>
        public static string 黑标高度 {
            get {
                return ResourceManager.GetString("黑标高度", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 默认 的本地化字符串。
        /// </summary>
        public static string 默认 {
            get {
                return ResourceManager.GetString("默认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 默认分类 的本地化字符串。
        /// </summary>
        public static string 默认分类 {
            get {
                return ResourceManager.GetString("默认分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 默认分类不存在请联系管理员 的本地化字符串。
        /// </summary>
        public static string 默认分类不存在请联系管理员 {
            get {
                return ResourceManager.GetString("默认分类不存在请联系管理员", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 默认标价签模板不能删除 的本地化字符串。
        /// </summary>
        public static string 默认标价签模板不能删除 {
            get {
                return ResourceManager.GetString("默认标价签模板不能删除", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 龙飞 的本地化字符串。
        /// </summary>
        public static string 龙飞 {
            get {
                return ResourceManager.GetString("龙飞", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 InventoryRelevancyQueryTimeOut1 的本地化字符串。
        /// </summary>
        public static string InventoryRelevancyQueryTimeOut1 {
            get {
                return ResourceManager.GetString("InventoryRelevancyQueryTimeOut1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 CS_NewDataError 的本地化字符串。
        /// </summary>
        public static string CS_NewDataError {
            get {
                return ResourceManager.GetString("CS_NewDataError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 团购的订单不允许使用分享付 的本地化字符串。
        /// </summary>
        public static string 团购的订单不允许使用分享付 {
            get {
                return ResourceManager.GetString("团购的订单不允许使用分享付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 现金支付后台未开启 的本地化字符串。
        /// </summary>
        public static string 现金支付后台未开启 {
            get {
                return ResourceManager.GetString("现金支付后台未开启", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 付款方式 的本地化字符串。
        /// </summary>
        public static string 付款方式 {
            get {
                return ResourceManager.GetString("付款方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未在前台启用请登录商户后台开启再使用 的本地化字符串。
        /// </summary>
        public static string 未在前台启用请登录商户后台开启再使用 {
            get {
                return ResourceManager.GetString("未在前台启用请登录商户后台开启再使用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未找到支付方式信息无法发起支付 的本地化字符串。
        /// </summary>
        public static string 未找到支付方式信息无法发起支付 {
            get {
                return ResourceManager.GetString("未找到支付方式信息无法发起支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 离线码支付不支持会员积分抵扣请选择其他支付方式 的本地化字符串。
        /// </summary>
        public static string 离线码支付不支持会员积分抵扣请选择其他支付方式 {
            get {
                return ResourceManager.GetString("离线码支付不支持会员积分抵扣请选择其他支付方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 quarovoGroupMealAccess 的本地化字符串。
        /// </summary>
        public static string quarovoGroupMealAccess {
            get {
                return ResourceManager.GetString("quarovoGroupMealAccess", resourceCulture);
            }
        }
    }
}
