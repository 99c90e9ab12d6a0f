namespace Shared.Language.Strings {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    public partial class Strings {
        
        /// <summary>
        ///   查找类似 时 的本地化字符串。
        /// </summary>
        public static string 时 {
            get {
                return ResourceManager.GetString("时", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 时价 的本地化字符串。
        /// </summary>
        public static string 时价 {
            get {
                return ResourceManager.GetString("时价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 时间输入错误请改正 的本地化字符串。
        /// </summary>
        public static string 时间输入错误请改正 {
            get {
                return ResourceManager.GetString("时间输入错误请改正", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 昨天 的本地化字符串。
        /// </summary>
        public static string 昨天 {
            get {
                return ResourceManager.GetString("昨天", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 是否已连接店内WiFi 的本地化字符串。
        /// </summary>
        public static string 是否已连接店内WiFi {
            get {
                return ResourceManager.GetString("是否已连接店内WiFi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 是否继续 的本地化字符串。
        /// </summary>
        public static string 是否继续 {
            get {
                return ResourceManager.GetString("是否继续", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 是的 的本地化字符串。
        /// </summary>
        public static string 是的 {
            get {
                return ResourceManager.GetString("是的", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 显示 的本地化字符串。
        /// </summary>
        public static string 显示 {
            get {
                return ResourceManager.GetString("显示", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 晚上好 的本地化字符串。
        /// </summary>
        public static string 晚上好 {
            get {
                return ResourceManager.GetString("晚上好", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂不 的本地化字符串。
        /// </summary>
        public static string 暂不 {
            get {
                return ResourceManager.GetString("暂不", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂不启用 的本地化字符串。
        /// </summary>
        public static string 暂不启用 {
            get {
                return ResourceManager.GetString("暂不启用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂不支持扫码注册 的本地化字符串。
        /// </summary>
        public static string 暂不支持扫码注册 {
            get {
                return ResourceManager.GetString("暂不支持扫码注册", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂不退出 的本地化字符串。
        /// </summary>
        public static string 暂不退出 {
            get {
                return ResourceManager.GetString("暂不退出", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂无可取单 的本地化字符串。
        /// </summary>
        public static string 暂无可取单 {
            get {
                return ResourceManager.GetString("暂无可取单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂无可用的促销活动 的本地化字符串。
        /// </summary>
        public static string 暂无可用的促销活动 {
            get {
                return ResourceManager.GetString("暂无可用的促销活动", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂无更新 的本地化字符串。
        /// </summary>
        public static string 暂无更新 {
            get {
                return ResourceManager.GetString("暂无更新", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂无订单 的本地化字符串。
        /// </summary>
        public static string 暂无订单 {
            get {
                return ResourceManager.GetString("暂无订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂无订单信息 的本地化字符串。
        /// </summary>
        public static string 暂无订单信息 {
            get {
                return ResourceManager.GetString("暂无订单信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂无选购商品 的本地化字符串。
        /// </summary>
        public static string 暂无选购商品 {
            get {
                return ResourceManager.GetString("暂无选购商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂未开启积分抵扣 的本地化字符串。
        /// </summary>
        public static string 暂未开启积分抵扣 {
            get {
                return ResourceManager.GetString("暂未开启积分抵扣", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 暂未放置商品噢 的本地化字符串。
        /// </summary>
        public static string 暂未放置商品噢 {
            get {
                return ResourceManager.GetString("暂未放置商品噢", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 更多角度 的本地化字符串。
        /// </summary>
        public static string 更多角度 {
            get {
                return ResourceManager.GetString("更多角度", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 更改语言需重启才能生效 的本地化字符串。
        /// </summary>
        public static string 更改语言需重启才能生效 {
            get {
                return ResourceManager.GetString("更改语言需重启才能生效", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 更新条码秤异常 的本地化字符串。
        /// </summary>
        public static string 更新条码秤异常 {
            get {
                return ResourceManager.GetString("更新条码秤异常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最多支持500条商品得批量操作 的本地化字符串。
        /// </summary>
        public static string 最多支持500条商品得批量操作 {
            get {
                return ResourceManager.GetString("最多支持500条商品得批量操作", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最多支持5个条码 的本地化字符串。
        /// </summary>
        public static string 最多支持5个条码 {
            get {
                return ResourceManager.GetString("最多支持5个条码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最多添加20个子商品 的本地化字符串。
        /// </summary>
        public static string 最多添加20个子商品 {
            get {
                return ResourceManager.GetString("最多添加20个子商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最多选择5个标签 的本地化字符串。
        /// </summary>
        public static string 最多选择5个标签 {
            get {
                return ResourceManager.GetString("最多选择5个标签", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最大支持 的本地化字符串。
        /// </summary>
        public static string 最大支持 {
            get {
                return ResourceManager.GetString("最大支持", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最小化 的本地化字符串。
        /// </summary>
        public static string 最小化 {
            get {
                return ResourceManager.GetString("最小化", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最小称重重量 的本地化字符串。
        /// </summary>
        public static string 最小称重重量 {
            get {
                return ResourceManager.GetString("最小称重重量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最小金额不能大于最大金额 的本地化字符串。
        /// </summary>
        public static string 最小金额不能大于最大金额 {
            get {
                return ResourceManager.GetString("最小金额不能大于最大金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最新数据 的本地化字符串。
        /// </summary>
        public static string 最新数据 {
            get {
                return ResourceManager.GetString("最新数据", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 最终权益以实际商家会员活动为准 的本地化字符串。
        /// </summary>
        public static string 最终权益以实际商家会员活动为准 {
            get {
                return ResourceManager.GetString("最终权益以实际商家会员活动为准", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月 的本地化字符串。
        /// </summary>
        public static string 月 {
            get {
                return ResourceManager.GetString("月", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月度盘点 的本地化字符串。
        /// </summary>
        public static string 月度盘点 {
            get {
                return ResourceManager.GetString("月度盘点", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 服务器地址为必填项 的本地化字符串。
        /// </summary>
        public static string 服务器地址为必填项 {
            get {
                return ResourceManager.GetString("服务器地址为必填项", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 服务器地址格式错误请填写正确的http地址 的本地化字符串。
        /// </summary>
        public static string 服务器地址格式错误请填写正确的http地址 {
            get {
                return ResourceManager.GetString("服务器地址格式错误请填写正确的http地址", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 期初库存 的本地化字符串。
        /// </summary>
        public static string 期初库存 {
            get {
                return ResourceManager.GetString("期初库存", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未找到商品可添加提示 的本地化字符串。
        /// </summary>
        public static string 未找到商品可添加提示 {
            get {
                return ResourceManager.GetString("未找到商品可添加提示", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未检测 的本地化字符串。
        /// </summary>
        public static string 未检测 {
            get {
                return ResourceManager.GetString("未检测", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未检测到重量，请重新放置商品 的本地化字符串。
        /// </summary>
        public static string 未检测到重量请重新放置商品 {
            get {
                return ResourceManager.GetString("未检测到重量请重新放置商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未激活(试用到期) 的本地化字符串。
        /// </summary>
        public static string 未激活_试用到期 {
            get {
                return ResourceManager.GetString("未激活_试用到期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未能找到打印机，请确保设备已正确连接并打开了电源 的本地化字符串。
        /// </summary>
        public static string 未能找到打印机请确保设备已正确连接并打开了电源 {
            get {
                return ResourceManager.GetString("未能找到打印机请确保设备已正确连接并打开了电源", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未能查询到订单 的本地化字符串。
        /// </summary>
        public static string 未能查询到订单 {
            get {
                return ResourceManager.GetString("未能查询到订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未设置电子秤 的本地化字符串。
        /// </summary>
        public static string 未设置电子秤 {
            get {
                return ResourceManager.GetString("未设置电子秤", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未识别到商品,去搜索正确商品 的本地化字符串。
        /// </summary>
        public static string 未识别到商品去搜索正确商品 {
            get {
                return ResourceManager.GetString("未识别到商品去搜索正确商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未过期 的本地化字符串。
        /// </summary>
        public static string 未过期 {
            get {
                return ResourceManager.GetString("未过期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未连接 的本地化字符串。
        /// </summary>
        public static string 未连接 {
            get {
                return ResourceManager.GetString("未连接", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 未连接() 的本地化字符串。
        /// </summary>
        public static string 未连接括号 {
            get {
                return ResourceManager.GetString("未连接括号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 末笔 的本地化字符串。
        /// </summary>
        public static string 末笔 {
            get {
                return ResourceManager.GetString("末笔", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本单备注 的本地化字符串。
        /// </summary>
        public static string 本单备注 {
            get {
                return ResourceManager.GetString("本单备注", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本单还需金额应大于等于0 的本地化字符串。
        /// </summary>
        public static string 本单还需金额应大于等于0 {
            get {
                return ResourceManager.GetString("本单还需金额应大于等于0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本单退款金额大于可用余额，无法退充值，请确认 的本地化字符串。
        /// </summary>
        public static string 本单退款金额大于可用余额无法退充值请确认 {
            get {
                return ResourceManager.GetString("本单退款金额大于可用余额无法退充值请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本周 的本地化字符串。
        /// </summary>
        public static string 本周 {
            get {
                return ResourceManager.GetString("本周", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本地添加 的本地化字符串。
        /// </summary>
        public static string 本地添加 {
            get {
                return ResourceManager.GetString("本地添加", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本月 的本地化字符串。
        /// </summary>
        public static string 本月 {
            get {
                return ResourceManager.GetString("本月", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 本次兑换储值必须大于0 的本地化字符串。
        /// </summary>
        public static string 本次兑换储值必须大于0 {
            get {
                return ResourceManager.GetString("本次兑换储值必须大于0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 权益 的本地化字符串。
        /// </summary>
        public static string 权益 {
            get {
                return ResourceManager.GetString("权益", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 条形码长度只能为7-15位 的本地化字符串。
        /// </summary>
        public static string 条形码长度只能为7_15位 {
            get {
                return ResourceManager.GetString("条形码长度只能为7-15位", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 条码 的本地化字符串。
        /// </summary>
        public static string 条码 {
            get {
                return ResourceManager.GetString("条码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 条码(数字) 的本地化字符串。
        /// </summary>
        public static string 条码_数字_ {
            get {
                return ResourceManager.GetString("条码(数字)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 条码秤和收银POS机需连接到同一路由器网络才能正常使用 的本地化字符串。
        /// </summary>
        public static string 条码秤和收银POS机需连接到同一路由器网络才能正常使用 {
            get {
                return ResourceManager.GetString("条码秤和收银POS机需连接到同一路由器网络才能正常使用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 条码秤和收银POS机需连接到相同的网络。 的本地化字符串。
        /// </summary>
        public static string 条码秤和收银POS机需连接到相同的网络 {
            get {
                return ResourceManager.GetString("条码秤和收银POS机需连接到相同的网络", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 杯 的本地化字符串。
        /// </summary>
        public static string 杯 {
            get {
                return ResourceManager.GetString("杯", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看引导 的本地化字符串。
        /// </summary>
        public static string 查看引导 {
            get {
                return ResourceManager.GetString("查看引导", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看明细 的本地化字符串。
        /// </summary>
        public static string 查看明细 {
            get {
                return ResourceManager.GetString("查看明细", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看退款单 的本地化字符串。
        /// </summary>
        public static string 查看退款单 {
            get {
                return ResourceManager.GetString("查看退款单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查看销售单 的本地化字符串。
        /// </summary>
        public static string 查看销售单 {
            get {
                return ResourceManager.GetString("查看销售单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查询中... 的本地化字符串。
        /// </summary>
        public static string 查询中___ {
            get {
                return ResourceManager.GetString("查询中...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 查询入网参数出错 的本地化字符串。
        /// </summary>
        public static string 查询入网参数出错 {
            get {
                return ResourceManager.GetString("查询入网参数出错", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标准商品 的本地化字符串。
        /// </summary>
        public static string 标准商品 {
            get {
                return ResourceManager.GetString("标准商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标品 的本地化字符串。
        /// </summary>
        public static string 标品 {
            get {
                return ResourceManager.GetString("标品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标签展示 的本地化字符串。
        /// </summary>
        public static string 标签展示 {
            get {
                return ResourceManager.GetString("标签展示", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标签打印机 的本地化字符串。
        /// </summary>
        public static string 标签打印机 {
            get {
                return ResourceManager.GetString("标签打印机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 标签模板 的本地化字符串。
        /// </summary>
        public static string 标签模板 {
            get {
                return ResourceManager.GetString("标签模板", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 核销实充金额不能大于会员实充余额 的本地化字符串。
        /// </summary>
        public static string 核销实充金额不能大于会员实充余额 {
            get {
                return ResourceManager.GetString("核销实充金额不能大于会员实充余额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 核销成功 的本地化字符串。
        /// </summary>
        public static string 核销成功 {
            get {
                return ResourceManager.GetString("核销成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 核销赠送金额不能大于会员赠送余额 的本地化字符串。
        /// </summary>
        public static string 核销赠送金额不能大于会员赠送余额 {
            get {
                return ResourceManager.GetString("核销赠送金额不能大于会员赠送余额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 根 的本地化字符串。
        /// </summary>
        public static string 根 {
            get {
                return ResourceManager.GetString("根", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检查收银POS网络 的本地化字符串。
        /// </summary>
        public static string 检查收银POS网络 {
            get {
                return ResourceManager.GetString("检查收银POS网络", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检测到误扫二维码，请扫商品条形码 的本地化字符串。
        /// </summary>
        public static string 检测到误扫二维码请扫商品条形码 {
            get {
                return ResourceManager.GetString("检测到误扫二维码请扫商品条形码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检测到误扫微信收款码，请扫付款码 的本地化字符串。
        /// </summary>
        public static string 检测到误扫微信收款码请扫付款码 {
            get {
                return ResourceManager.GetString("检测到误扫微信收款码请扫付款码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检测完成 的本地化字符串。
        /// </summary>
        public static string 检测完成 {
            get {
                return ResourceManager.GetString("检测完成", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 横向 的本地化字符串。
        /// </summary>
        public static string 横向 {
            get {
                return ResourceManager.GetString("横向", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在下载中，请稍候 的本地化字符串。
        /// </summary>
        public static string 正在下载中请稍候 {
            get {
                return ResourceManager.GetString("正在下载中请稍候", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在保存 的本地化字符串。
        /// </summary>
        public static string 正在保存 {
            get {
                return ResourceManager.GetString("正在保存", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在保存中，请稍候 的本地化字符串。
        /// </summary>
        public static string 正在保存中请稍候 {
            get {
                return ResourceManager.GetString("正在保存中请稍候", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在修改分类名称 的本地化字符串。
        /// </summary>
        public static string 正在修改分类名称 {
            get {
                return ResourceManager.GetString("正在修改分类名称", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在删除分类 的本地化字符串。
        /// </summary>
        public static string 正在删除分类 {
            get {
                return ResourceManager.GetString("正在删除分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在升级中... 的本地化字符串。
        /// </summary>
        public static string 正在升级中___ {
            get {
                return ResourceManager.GetString("正在升级中...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在同步商品中，请稍候 的本地化字符串。
        /// </summary>
        public static string 正在同步商品中请稍候 {
            get {
                return ResourceManager.GetString("正在同步商品中请稍候", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在安装 的本地化字符串。
        /// </summary>
        public static string 正在安装 {
            get {
                return ResourceManager.GetString("正在安装", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在打印中，请稍候 的本地化字符串。
        /// </summary>
        public static string 正在打印中请稍候 {
            get {
                return ResourceManager.GetString("正在打印中请稍候", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在操作中，请稍候 的本地化字符串。
        /// </summary>
        public static string 正在操作中请稍候 {
            get {
                return ResourceManager.GetString("正在操作中请稍候", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在添加分类 的本地化字符串。
        /// </summary>
        public static string 正在添加分类 {
            get {
                return ResourceManager.GetString("正在添加分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正常 的本地化字符串。
        /// </summary>
        public static string 正常 {
            get {
                return ResourceManager.GetString("正常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正视图 的本地化字符串。
        /// </summary>
        public static string 正视图 {
            get {
                return ResourceManager.GetString("正视图", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 毫升(ml) 的本地化字符串。
        /// </summary>
        public static string 毫升_ml_ {
            get {
                return ResourceManager.GetString("毫升(ml)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 永久有效 的本地化字符串。
        /// </summary>
        public static string 永久有效 {
            get {
                return ResourceManager.GetString("永久有效", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 汉印 的本地化字符串。
        /// </summary>
        public static string 汉印 {
            get {
                return ResourceManager.GetString("汉印", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 没有符合条件的记录 的本地化字符串。
        /// </summary>
        public static string 没有符合条件的记录 {
            get {
                return ResourceManager.GetString("没有符合条件的记录", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册会员会员名称不能为空 的本地化字符串。
        /// </summary>
        public static string 注册会员会员名称不能为空 {
            get {
                return ResourceManager.GetString("注册会员会员名称不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册会员会员密码不能为空 的本地化字符串。
        /// </summary>
        public static string 注册会员会员密码不能为空 {
            get {
                return ResourceManager.GetString("注册会员会员密码不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册会员卡号 的本地化字符串。
        /// </summary>
        public static string 注册会员卡号 {
            get {
                return ResourceManager.GetString("注册会员卡号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册会员异常 的本地化字符串。
        /// </summary>
        public static string 注册会员异常 {
            get {
                return ResourceManager.GetString("注册会员异常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 注册会员手机号不能为空 的本地化字符串。
        /// </summary>
        public static string 注册会员手机号不能为空 {
            get {
                return ResourceManager.GetString("注册会员手机号不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 活动 的本地化字符串。
        /// </summary>
        public static string 活动 {
            get {
                return ResourceManager.GetString("活动", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 活动优惠 的本地化字符串。
        /// </summary>
        public static string 活动优惠 {
            get {
                return ResourceManager.GetString("活动优惠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 活动名称 的本地化字符串。
        /// </summary>
        public static string 活动名称 {
            get {
                return ResourceManager.GetString("活动名称", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 活动周期 的本地化字符串。
        /// </summary>
        public static string 活动周期 {
            get {
                return ResourceManager.GetString("活动周期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 活动时间 的本地化字符串。
        /// </summary>
        public static string 活动时间 {
            get {
                return ResourceManager.GetString("活动时间", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 活动类型 的本地化字符串。
        /// </summary>
        public static string 活动类型 {
            get {
                return ResourceManager.GetString("活动类型", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 活动规则 的本地化字符串。
        /// </summary>
        public static string 活动规则 {
            get {
                return ResourceManager.GetString("活动规则", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 活动详情 的本地化字符串。
        /// </summary>
        public static string 活动详情 {
            get {
                return ResourceManager.GetString("活动详情", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 流水信息 的本地化字符串。
        /// </summary>
        public static string 流水信息 {
            get {
                return ResourceManager.GetString("流水信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 流水信息 的本地化字符串。
        /// </summary>
        public static string 流水信息1 {
            get {
                return ResourceManager.GetString("流水信息1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 测试失败错误信息 的本地化字符串。
        /// </summary>
        public static string 测试失败错误信息 {
            get {
                return ResourceManager.GetString("测试失败错误信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 淘宝 的本地化字符串。
        /// </summary>
        public static string 淘宝 {
            get {
                return ResourceManager.GetString("淘宝", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 淘宝闪购团购 的本地化字符串。
        /// </summary>
        public static string 淘宝闪购团购 {
            get {
                return ResourceManager.GetString("淘宝闪购团购", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 清空商品 的本地化字符串。
        /// </summary>
        public static string 清空商品 {
            get {
                return ResourceManager.GetString("清空商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 清零 的本地化字符串。
        /// </summary>
        public static string 清零 {
            get {
                return ResourceManager.GetString("清零", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 满减 的本地化字符串。
        /// </summary>
        public static string 满减 {
            get {
                return ResourceManager.GetString("满减", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 激活中 的本地化字符串。
        /// </summary>
        public static string 激活中 {
            get {
                return ResourceManager.GetString("激活中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 激活失败 的本地化字符串。
        /// </summary>
        public static string 激活失败 {
            get {
                return ResourceManager.GetString("激活失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 激活成功 的本地化字符串。
        /// </summary>
        public static string 激活成功 {
            get {
                return ResourceManager.GetString("激活成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 激活码不能为空 的本地化字符串。
        /// </summary>
        public static string 激活码不能为空 {
            get {
                return ResourceManager.GetString("激活码不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 激活码错误或已失效 的本地化字符串。
        /// </summary>
        public static string 激活码错误或已失效 {
            get {
                return ResourceManager.GetString("激活码错误或已失效", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点击下方按钮关闭弹窗 的本地化字符串。
        /// </summary>
        public static string 点击下方按钮关闭弹窗 {
            get {
                return ResourceManager.GetString("点击下方按钮关闭弹窗", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点击支付方式弹出 的本地化字符串。
        /// </summary>
        public static string 点击支付方式弹出 {
            get {
                return ResourceManager.GetString("点击支付方式弹出", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点选商品加购为主 的本地化字符串。
        /// </summary>
        public static string 点选商品加购为主 {
            get {
                return ResourceManager.GetString("点选商品加购为主", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 点错 的本地化字符串。
        /// </summary>
        public static string 点错 {
            get {
                return ResourceManager.GetString("点错", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 熄屏 的本地化字符串。
        /// </summary>
        public static string 熄屏 {
            get {
                return ResourceManager.GetString("熄屏", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 爱普生 的本地化字符串。
        /// </summary>
        public static string 爱普生 {
            get {
                return ResourceManager.GetString("爱普生", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 特价 的本地化字符串。
        /// </summary>
        public static string 特价 {
            get {
                return ResourceManager.GetString("特价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 特价时间 的本地化字符串。
        /// </summary>
        public static string 特价时间 {
            get {
                return ResourceManager.GetString("特价时间", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 现金 的本地化字符串。
        /// </summary>
        public static string 现金 {
            get {
                return ResourceManager.GetString("现金", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 现金您自行添加的支付方式 的本地化字符串。
        /// </summary>
        public static string 现金您自行添加的支付方式 {
            get {
                return ResourceManager.GetString("现金您自行添加的支付方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 现金支付 的本地化字符串。
        /// </summary>
        public static string 现金支付 {
            get {
                return ResourceManager.GetString("现金支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 现金收支明细 的本地化字符串。
        /// </summary>
        public static string 现金收支明细 {
            get {
                return ResourceManager.GetString("现金收支明细", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 现金箱原始金额 的本地化字符串。
        /// </summary>
        public static string 现金箱原始金额 {
            get {
                return ResourceManager.GetString("现金箱原始金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 瓶 的本地化字符串。
        /// </summary>
        public static string 瓶 {
            get {
                return ResourceManager.GetString("瓶", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 生产日期 的本地化字符串。
        /// </summary>
        public static string 生产日期 {
            get {
                return ResourceManager.GetString("生产日期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 生产日期不能为空 的本地化字符串。
        /// </summary>
        public static string 生产日期不能为空 {
            get {
                return ResourceManager.GetString("生产日期不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 生产日期不能大于当前时间 的本地化字符串。
        /// </summary>
        public static string 生产日期不能大于当前时间 {
            get {
                return ResourceManager.GetString("生产日期不能大于当前时间", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 用户名不存在或者密码错误! 的本地化字符串。
        /// </summary>
        public static string 用户名不存在或者密码错误_ {
            get {
                return ResourceManager.GetString("用户名不存在或者密码错误!", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 用户已停用无法充值 的本地化字符串。
        /// </summary>
        public static string 用户已停用无法充值 {
            get {
                return ResourceManager.GetString("用户已停用无法充值", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 由于以下商品在本地不存在本次不打印 的本地化字符串。
        /// </summary>
        public static string 由于以下商品在本地不存在本次不打印 {
            get {
                return ResourceManager.GetString("由于以下商品在本地不存在本次不打印", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 电子秤设置 的本地化字符串。
        /// </summary>
        public static string 电子秤设置 {
            get {
                return ResourceManager.GetString("电子秤设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 登录扫呗APP- 创建/管理促销活动 的本地化字符串。
        /// </summary>
        public static string 登录扫呗APP__创建_管理促销活动 {
            get {
                return ResourceManager.GetString("登录扫呗APP- 创建/管理促销活动", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 盒 的本地化字符串。
        /// </summary>
        public static string 盒 {
            get {
                return ResourceManager.GetString("盒", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 盘点入库 的本地化字符串。
        /// </summary>
        public static string 盘点入库 {
            get {
                return ResourceManager.GetString("盘点入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 盘点出库 的本地化字符串。
        /// </summary>
        public static string 盘点出库 {
            get {
                return ResourceManager.GetString("盘点出库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 盘点列表查询超时 的本地化字符串。
        /// </summary>
        public static string 盘点列表查询超时 {
            get {
                return ResourceManager.GetString("盘点列表查询超时", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 盘点后的进货价不能小于或等于0 的本地化字符串。
        /// </summary>
        public static string 盘点后的进货价不能小于或等于0 {
            get {
                return ResourceManager.GetString("盘点后的进货价不能小于或等于0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 盘点商品数量不能超过500个 的本地化字符串。
        /// </summary>
        public static string 盘点商品数量不能超过500个 {
            get {
                return ResourceManager.GetString("盘点商品数量不能超过500个", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 盘点失败 的本地化字符串。
        /// </summary>
        public static string 盘点失败 {
            get {
                return ResourceManager.GetString("盘点失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 盘点失败，操作超时 的本地化字符串。
        /// </summary>
        public static string 盘点失败操作超时 {
            get {
                return ResourceManager.GetString("盘点失败操作超时", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 短信发送失败 的本地化字符串。
        /// </summary>
        public static string 短信发送失败 {
            get {
                return ResourceManager.GetString("短信发送失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 短信发送成功 的本地化字符串。
        /// </summary>
        public static string 短信发送成功 {
            get {
                return ResourceManager.GetString("短信发送成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 硬件设置 的本地化字符串。
        /// </summary>
        public static string 硬件设置 {
            get {
                return ResourceManager.GetString("硬件设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确定 的本地化字符串。
        /// </summary>
        public static string 确定 {
            get {
                return ResourceManager.GetString("确定", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确定删除 的本地化字符串。
        /// </summary>
        public static string 确定删除 {
            get {
                return ResourceManager.GetString("确定删除", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确定收为离线订单 的本地化字符串。
        /// </summary>
        public static string 确定收为离线订单 {
            get {
                return ResourceManager.GetString("确定收为离线订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认关闭 的本地化字符串。
        /// </summary>
        public static string 确认关闭 {
            get {
                return ResourceManager.GetString("确认关闭", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认关闭会员权益 的本地化字符串。
        /// </summary>
        public static string 确认关闭会员权益 {
            get {
                return ResourceManager.GetString("确认关闭会员权益", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认删除商品 的本地化字符串。
        /// </summary>
        public static string 确认删除商品 {
            get {
                return ResourceManager.GetString("确认删除商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认删除标签 的本地化字符串。
        /// </summary>
        public static string 确认删除标签 {
            get {
                return ResourceManager.GetString("确认删除标签", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认并返回 的本地化字符串。
        /// </summary>
        public static string 确认并返回 {
            get {
                return ResourceManager.GetString("确认并返回", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认开启会员权益 的本地化字符串。
        /// </summary>
        public static string 确认开启会员权益 {
            get {
                return ResourceManager.GetString("确认开启会员权益", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认收款弹出 的本地化字符串。
        /// </summary>
        public static string 确认收款弹出 {
            get {
                return ResourceManager.GetString("确认收款弹出", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认结账 的本地化字符串。
        /// </summary>
        public static string 确认结账 {
            get {
                return ResourceManager.GetString("确认结账", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认要解除 的本地化字符串。
        /// </summary>
        public static string 确认要解除 {
            get {
                return ResourceManager.GetString("确认要解除", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认退出 的本地化字符串。
        /// </summary>
        public static string 确认退出 {
            get {
                return ResourceManager.GetString("确认退出", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 确认退货 的本地化字符串。
        /// </summary>
        public static string 确认退货 {
            get {
                return ResourceManager.GetString("确认退货", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 碰一碰 的本地化字符串。
        /// </summary>
        public static string 碰一碰 {
            get {
                return ResourceManager.GetString("碰一碰", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 碰一碰支付 的本地化字符串。
        /// </summary>
        public static string 碰一碰支付 {
            get {
                return ResourceManager.GetString("碰一碰支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 碰一碰跟扫码支付不能同时使用 的本地化字符串。
        /// </summary>
        public static string 碰一碰跟扫码支付不能同时使用 {
            get {
                return ResourceManager.GetString("碰一碰跟扫码支付不能同时使用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 票据打印 的本地化字符串。
        /// </summary>
        public static string 票据打印 {
            get {
                return ResourceManager.GetString("票据打印", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 票据模版 的本地化字符串。
        /// </summary>
        public static string 票据模版 {
            get {
                return ResourceManager.GetString("票据模版", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 离线收银模式 的本地化字符串。
        /// </summary>
        public static string 离线收银模式 {
            get {
                return ResourceManager.GetString("离线收银模式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 离线模式不允许退款 的本地化字符串。
        /// </summary>
        public static string 离线模式不允许退款 {
            get {
                return ResourceManager.GetString("离线模式不允许退款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 离线码支付 的本地化字符串。
        /// </summary>
        public static string 离线码支付 {
            get {
                return ResourceManager.GetString("离线码支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 离线订单 的本地化字符串。
        /// </summary>
        public static string 离线订单 {
            get {
                return ResourceManager.GetString("离线订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 离线订单确认 的本地化字符串。
        /// </summary>
        public static string 离线订单确认 {
            get {
                return ResourceManager.GetString("离线订单确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 离线订单结算提示 的本地化字符串。
        /// </summary>
        public static string 离线订单结算提示 {
            get {
                return ResourceManager.GetString("离线订单结算提示", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 种待补货商品移除全部提醒记录后7天后再次判断库存并触发提醒 的本地化字符串。
        /// </summary>
        public static string 种待补货商品移除全部提醒记录后7天后再次判断库存并触发提醒 {
            get {
                return ResourceManager.GetString("种待补货商品移除全部提醒记录后7天后再次判断库存并触发提醒", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 种类 的本地化字符串。
        /// </summary>
        public static string 种类 {
            get {
                return ResourceManager.GetString("种类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 秤上重量大于0才可操作，请确认 的本地化字符串。
        /// </summary>
        public static string 秤上重量大于0才可操作请确认 {
            get {
                return ResourceManager.GetString("秤上重量大于0才可操作请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 积分 的本地化字符串。
        /// </summary>
        public static string 积分 {
            get {
                return ResourceManager.GetString("积分", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 积分可用 的本地化字符串。
        /// </summary>
        public static string 积分可用 {
            get {
                return ResourceManager.GetString("积分可用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 积分小于最低抵扣积分 的本地化字符串。
        /// </summary>
        public static string 积分小于最低抵扣积分 {
            get {
                return ResourceManager.GetString("积分小于最低抵扣积分", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 积分抵扣 的本地化字符串。
        /// </summary>
        public static string 积分抵扣 {
            get {
                return ResourceManager.GetString("积分抵扣", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 称重 的本地化字符串。
        /// </summary>
        public static string 称重 {
            get {
                return ResourceManager.GetString("称重", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 称重单位转换异常 的本地化字符串。
        /// </summary>
        public static string 称重单位转换异常 {
            get {
                return ResourceManager.GetString("称重单位转换异常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 称重商品 的本地化字符串。
        /// </summary>
        public static string 称重商品 {
            get {
                return ResourceManager.GetString("称重商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 称重商品重量不能为0，请检查 的本地化字符串。
        /// </summary>
        public static string 称重商品重量不能为0请检查 {
            get {
                return ResourceManager.GetString("称重商品重量不能为0请检查", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 称重重量达 的本地化字符串。
        /// </summary>
        public static string 称重重量达 {
            get {
                return ResourceManager.GetString("称重重量达", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 税收类目 的本地化字符串。
        /// </summary>
        public static string 税收类目 {
            get {
                return ResourceManager.GetString("税收类目", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 税率 的本地化字符串。
        /// </summary>
        public static string 税率 {
            get {
                return ResourceManager.GetString("税率", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 竖向 的本地化字符串。
        /// </summary>
        public static string 竖向 {
            get {
                return ResourceManager.GetString("竖向", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 笔 的本地化字符串。
        /// </summary>
        public static string 笔 {
            get {
                return ResourceManager.GetString("笔", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 笔数 的本地化字符串。
        /// </summary>
        public static string 笔数 {
            get {
                return ResourceManager.GetString("笔数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 第共步 的本地化字符串。
        /// </summary>
        public static string 第共步 {
            get {
                return ResourceManager.GetString("第共步", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 筛选日期 的本地化字符串。
        /// </summary>
        public static string 筛选日期 {
            get {
                return ResourceManager.GetString("筛选日期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 管理员手机号不能为空 的本地化字符串。
        /// </summary>
        public static string 管理员手机号不能为空 {
            get {
                return ResourceManager.GetString("管理员手机号不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 箱 的本地化字符串。
        /// </summary>
        public static string 箱 {
            get {
                return ResourceManager.GetString("箱", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 箱单关系已删除 的本地化字符串。
        /// </summary>
        public static string 箱单关系已删除 {
            get {
                return ResourceManager.GetString("箱单关系已删除", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 箱单关系新增成功 的本地化字符串。
        /// </summary>
        public static string 箱单关系新增成功 {
            get {
                return ResourceManager.GetString("箱单关系新增成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 箱单关系编辑成功 的本地化字符串。
        /// </summary>
        public static string 箱单关系编辑成功 {
            get {
                return ResourceManager.GetString("箱单关系编辑成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 箱品必须是标品 的本地化字符串。
        /// </summary>
        public static string 箱品必须是标品 {
            get {
                return ResourceManager.GetString("箱品必须是标品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 类别 的本地化字符串。
        /// </summary>
        public static string 类别 {
            get {
                return ResourceManager.GetString("类别", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 组合 的本地化字符串。
        /// </summary>
        public static string 组合 {
            get {
                return ResourceManager.GetString("组合", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 组合商品 的本地化字符串。
        /// </summary>
        public static string 组合商品 {
            get {
                return ResourceManager.GetString("组合商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 组合支付 的本地化字符串。
        /// </summary>
        public static string 组合支付 {
            get {
                return ResourceManager.GetString("组合支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 组合支付不支持扫呗校园通支付方式 的本地化字符串。
        /// </summary>
        public static string 组合支付不支持扫呗校园通支付方式 {
            get {
                return ResourceManager.GetString("组合支付不支持扫呗校园通支付方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 组合支付不支持离线码支付方式 的本地化字符串。
        /// </summary>
        public static string 组合支付不支持离线码支付方式 {
            get {
                return ResourceManager.GetString("组合支付不支持离线码支付方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 终止日期不能小于起始日期 的本地化字符串。
        /// </summary>
        public static string 终止日期不能小于起始日期 {
            get {
                return ResourceManager.GetString("终止日期不能小于起始日期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 经营设置 的本地化字符串。
        /// </summary>
        public static string 经营设置 {
            get {
                return ResourceManager.GetString("经营设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 绑定成功 的本地化字符串。
        /// </summary>
        public static string 绑定成功 {
            get {
                return ResourceManager.GetString("绑定成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 结账 的本地化字符串。
        /// </summary>
        public static string 结账 {
            get {
                return ResourceManager.GetString("结账", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 统计 的本地化字符串。
        /// </summary>
        public static string 统计 {
            get {
                return ResourceManager.GetString("统计", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 继续操作 的本地化字符串。
        /// </summary>
        public static string 继续操作 {
            get {
                return ResourceManager.GetString("继续操作", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编辑会员异常 的本地化字符串。
        /// </summary>
        public static string 编辑会员异常 {
            get {
                return ResourceManager.GetString("编辑会员异常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编辑会员成功 的本地化字符串。
        /// </summary>
        public static string 编辑会员成功 {
            get {
                return ResourceManager.GetString("编辑会员成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编辑分类 的本地化字符串。
        /// </summary>
        public static string 编辑分类 {
            get {
                return ResourceManager.GetString("编辑分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 编辑子分类 的本地化字符串。
        /// </summary>
        public static string 编辑子分类 {
            get {
                return ResourceManager.GetString("编辑子分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 缴款金额 的本地化字符串。
        /// </summary>
        public static string 缴款金额 {
            get {
                return ResourceManager.GetString("缴款金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络 的本地化字符串。
        /// </summary>
        public static string 网络 {
            get {
                return ResourceManager.GetString("网络", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络不稳定 的本地化字符串。
        /// </summary>
        public static string 网络不稳定 {
            get {
                return ResourceManager.GetString("网络不稳定", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络不稳定… 的本地化字符串。
        /// </summary>
        public static string 网络不稳定1 {
            get {
                return ResourceManager.GetString("网络不稳定1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络已断开 的本地化字符串。
        /// </summary>
        public static string 网络已断开 {
            get {
                return ResourceManager.GetString("网络已断开", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络已断开… 的本地化字符串。
        /// </summary>
        public static string 网络已断开1 {
            get {
                return ResourceManager.GetString("网络已断开1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络打印机 的本地化字符串。
        /// </summary>
        public static string 网络打印机 {
            get {
                return ResourceManager.GetString("网络打印机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 网络检测中... 的本地化字符串。
        /// </summary>
        public static string 网络检测中___ {
            get {
                return ResourceManager.GetString("网络检测中...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 美团 的本地化字符串。
        /// </summary>
        public static string 美团 {
            get {
                return ResourceManager.GetString("美团", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 美团团购 的本地化字符串。
        /// </summary>
        public static string 美团团购 {
            get {
                return ResourceManager.GetString("美团团购", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 耐克斯 的本地化字符串。
        /// </summary>
        public static string 耐克斯 {
            get {
                return ResourceManager.GetString("耐克斯", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动传秤仍在执行中，请等待其完成后再操作 的本地化字符串。
        /// </summary>
        public static string 自动传秤仍在执行中请等待其完成后再操作 {
            get {
                return ResourceManager.GetString("自动传秤仍在执行中请等待其完成后再操作", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动完成时间 的本地化字符串。
        /// </summary>
        public static string 自动完成时间 {
            get {
                return ResourceManager.GetString("自动完成时间", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动打印小票 的本地化字符串。
        /// </summary>
        public static string 自动打印小票 {
            get {
                return ResourceManager.GetString("自动打印小票", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自动添加暂只支持大华设备，其他品牌请手动添加 的本地化字符串。
        /// </summary>
        public static string 自动添加暂只支持大华设备其他品牌请手动添加 {
            get {
                return ResourceManager.GetString("自动添加暂只支持大华设备其他品牌请手动添加", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义 的本地化字符串。
        /// </summary>
        public static string 自定义 {
            get {
                return ResourceManager.GetString("自定义", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义1 的本地化字符串。
        /// </summary>
        public static string 自定义1 {
            get {
                return ResourceManager.GetString("自定义1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 自定义2 的本地化字符串。
        /// </summary>
        public static string 自定义2 {
            get {
                return ResourceManager.GetString("自定义2", resourceCulture);
            }
        }
    }
}
