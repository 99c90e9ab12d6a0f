namespace OEM.Themes.Resources.Strings {
    public partial class Strings { 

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
        ///   查找类似 标签模板 的本地化字符串。
        /// </summary>
        public static string 标签模板 {
            get {
                return ResourceManager.GetString("标签模板", resourceCulture);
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
        ///   查找类似 检测到误扫二维码请扫商品条形码 的本地化字符串。
        /// </summary>
        public static string 检测到误扫二维码请扫商品条形码 {
            get {
                return ResourceManager.GetString("检测到误扫二维码请扫商品条形码", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 检测到误扫微信收款码请扫付款码 的本地化字符串。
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
        ///   查找类似 正在下载中请稍候 的本地化字符串。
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
        ///   查找类似 正在保存中请稍候 的本地化字符串。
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
        ///   查找类似 正在同步商品中请稍候 的本地化字符串。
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
        ///   查找类似 正在打印中请稍候 的本地化字符串。
        /// </summary>
        public static string 正在打印中请稍候 {
            get {
                return ResourceManager.GetString("正在打印中请稍候", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 正在操作中请稍候 的本地化字符串。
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
        ///   查找类似 盘点失败操作超时 的本地化字符串。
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
        ///   查找类似 秤上重量大于0才可操作请确认 的本地化字符串。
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
        ///   查找类似 称重商品 的本地化字符串。
        /// </summary>
        public static string 称重商品 {
            get {
                return ResourceManager.GetString("称重商品", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 称重商品重量不能为0请检查 的本地化字符串。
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
        ///   查找类似 统计 的本地化字符串。
        /// </summary>
        public static string 统计 {
            get {
                return ResourceManager.GetString("统计", resourceCulture);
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
        ///   查找类似 网络不稳定 的本地化字符串。
        /// </summary>
        public static string 网络不稳定 {
            get {
                return ResourceManager.GetString("网络不稳定", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 网络不稳定 的本地化字符串。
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
        ///   查找类似 网络已断开 的本地化字符串。
        /// </summary>
        public static string 网络已断开1 {
            get {
                return ResourceManager.GetString("网络已断开1", resourceCulture);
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
        ///   查找类似 耐克斯 的本地化字符串。
        /// </summary>
        public static string 耐克斯 {
            get {
                return ResourceManager.GetString("耐克斯", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 自动传秤仍在执行中请等待其完成后再操作 的本地化字符串。
        /// </summary>
        public static string 自动传秤仍在执行中请等待其完成后再操作 {
            get {
                return ResourceManager.GetString("自动传秤仍在执行中请等待其完成后再操作", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 自动添加暂只支持大华设备其他品牌请手动添加 的本地化字符串。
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
        ///   查找类似 自定义 的本地化字符串。
        /// </summary>
        public static string 自定义1 {
            get {
                return ResourceManager.GetString("自定义1", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 自定义 的本地化字符串。
        /// </summary>
        public static string 自定义2 {
            get {
                return ResourceManager.GetString("自定义2", resourceCulture);
            }
        }

        /// <summary>
        ///   查找类似 自定义 的本地化字符串。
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
        ///   查找类似 订单保存失败感叹号 的本地化字符串。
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
        ///   查找类似 设置成功库存预警未开启请先去库存设置开启 的本地化字符串。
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
        ///   查找类似 该分类已经被删除请选择其他分类 的本地化字符串。
        /// </summary>
        public static string 该分类已经被删除请选择其他分类 {
            get {
                return ResourceManager.GetString("该分类已经被删除请选择其他分类", resourceCulture);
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
        ///   查找类似 请输入商品名称名称首字母条码 的本地化字符串。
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
    }
}
