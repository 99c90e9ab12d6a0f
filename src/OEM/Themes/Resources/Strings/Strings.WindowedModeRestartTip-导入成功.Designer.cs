namespace OEM.Themes.Resources.Strings {
    
    
    public partial class Strings {

        public static string WindowedModeRestartTip {
            get {
                return ResourceManager.GetString("WindowedModeRestartTip", resourceCulture);
            }
        }
        
        public static string YesCancelDialog1 {
            get {
                return ResourceManager.GetString("YesCancelDialog1", resourceCulture);
            }
        }
        
        public static string Yesterday {
            get {
                return ResourceManager.GetString("Yesterday", resourceCulture);
            }
        }
        
        public static string Yesterday1 {
            get {
                return ResourceManager.GetString("Yesterday1", resourceCulture);
            }
        }
        
        public static string Zero {
            get {
                return ResourceManager.GetString("Zero", resourceCulture);
            }
        }
        
        public static string 一键填入 {
            get {
                return ResourceManager.GetString("一键填入", resourceCulture);
            }
        }
        
        public static string 上传图片不能超过3M请处理后再上传 {
            get {
                return ResourceManager.GetString("上传图片不能超过3M请处理后再上传", resourceCulture);
            }
        }
        
        public static string 上传服务器成功存本地失败请手动同步数据 {
            get {
                return ResourceManager.GetString("上传服务器成功存本地失败请手动同步数据", resourceCulture);
            }
        }
        
        public static string 上传本地图片失败 {
            get {
                return ResourceManager.GetString("上传本地图片失败", resourceCulture);
            }
        }
        
        public static string 上午好 {
            get {
                return ResourceManager.GetString("上午好", resourceCulture);
            }
        }
        
        public static string 上市日期 {
            get {
                return ResourceManager.GetString("上市日期", resourceCulture);
            }
        }
        
        public static string 上架 {
            get {
                return ResourceManager.GetString("上架", resourceCulture);
            }
        }
        
        public static string 上移 {
            get {
                return ResourceManager.GetString("上移", resourceCulture);
            }
        }
        
        public static string 下午好 {
            get {
                return ResourceManager.GetString("下午好", resourceCulture);
            }
        }
        
        public static string 下架 {
            get {
                return ResourceManager.GetString("下架", resourceCulture);
            }
        }
        
        public static string 下移 {
            get {
                return ResourceManager.GetString("下移", resourceCulture);
            }
        }
        
        public static string 下载失败 {
            get {
                return ResourceManager.GetString("下载失败", resourceCulture);
            }
        }
        
        public static string 下载完成 {
            get {
                return ResourceManager.GetString("下载完成", resourceCulture);
            }
        }
        
        public static string 不切 {
            get {
                return ResourceManager.GetString("不切", resourceCulture);
            }
        }
        
        public static string 不可超过最多可付金额元 {
            get {
                return ResourceManager.GetString("不可超过最多可付金额元", resourceCulture);
            }
        }
        
        public static string 不存在商品 {
            get {
                return ResourceManager.GetString("不存在商品", resourceCulture);
            }
        }
        
        public static string 与收银机的绑定关系吗 {
            get {
                return ResourceManager.GetString("与收银机的绑定关系吗", resourceCulture);
            }
        }
        
        public static string 两次密码输入不一致 {
            get {
                return ResourceManager.GetString("两次密码输入不一致", resourceCulture);
            }
        }
        
        public static string 个 {
            get {
                return ResourceManager.GetString("个", resourceCulture);
            }
        }
        
        public static string 个商品 {
            get {
                return ResourceManager.GetString("个商品", resourceCulture);
            }
        }
        
        public static string 个月 {
            get {
                return ResourceManager.GetString("个月", resourceCulture);
            }
        }
        
        public static string 中 {
            get {
                return ResourceManager.GetString("中", resourceCulture);
            }
        }
        
        public static string 中1 {
            get {
                return ResourceManager.GetString("中1", resourceCulture);
            }
        }
        
        public static string 中午好 {
            get {
                return ResourceManager.GetString("中午好", resourceCulture);
            }
        }
        
        public static string 中科英泰 {
            get {
                return ResourceManager.GetString("中科英泰", resourceCulture);
            }
        }
        
        public static string 串口参数 {
            get {
                return ResourceManager.GetString("串口参数", resourceCulture);
            }
        }
        
        public static string 临时商品 {
            get {
                return ResourceManager.GetString("临时商品", resourceCulture);
            }
        }
        
        public static string 临时称重 {
            get {
                return ResourceManager.GetString("临时称重", resourceCulture);
            }
        }
        
        public static string 二维码获取失败 {
            get {
                return ResourceManager.GetString("二维码获取失败", resourceCulture);
            }
        }
        
        public static string 交易明细 {
            get {
                return ResourceManager.GetString("交易明细", resourceCulture);
            }
        }
        
        public static string 交易汇总 {
            get {
                return ResourceManager.GetString("交易汇总", resourceCulture);
            }
        }
        
        public static string 交易笔数 {
            get {
                return ResourceManager.GetString("交易笔数", resourceCulture);
            }
        }
        
        public static string 交班 {
            get {
                return ResourceManager.GetString("交班", resourceCulture);
            }
        }
        
        public static string 交班对账 {
            get {
                return ResourceManager.GetString("交班对账", resourceCulture);
            }
        }
        
        public static string 交班应缴现金汇总 {
            get {
                return ResourceManager.GetString("交班应缴现金汇总", resourceCulture);
            }
        }
        
        public static string 交班成功感叹号 {
            get {
                return ResourceManager.GetString("交班成功感叹号", resourceCulture);
            }
        }
        
        public static string 交班日期 {
            get {
                return ResourceManager.GetString("交班日期", resourceCulture);
            }
        }
        
        public static string 产地 {
            get {
                return ResourceManager.GetString("产地", resourceCulture);
            }
        }
        
        public static string 什么是离线订单 {
            get {
                return ResourceManager.GetString("什么是离线订单", resourceCulture);
            }
        }
        
        public static string 仅退款 {
            get {
                return ResourceManager.GetString("仅退款", resourceCulture);
            }
        }
        
        public static string 今天 {
            get {
                return ResourceManager.GetString("今天", resourceCulture);
            }
        }
        
        public static string 付款码不能为空 {
            get {
                return ResourceManager.GetString("付款码不能为空", resourceCulture);
            }
        }
        
        public static string 付款码输入错误请重新输入 {
            get {
                return ResourceManager.GetString("付款码输入错误请重新输入", resourceCulture);
            }
        }
        
        public static string 以避免发生漏单风险 {
            get {
                return ResourceManager.GetString("以避免发生漏单风险", resourceCulture);
            }
        }
        
        public static string 件 {
            get {
                return ResourceManager.GetString("件", resourceCulture);
            }
        }
        
        public static string 件1 {
            get {
                return ResourceManager.GetString("件1", resourceCulture);
            }
        }
        
        public static string 件商品 {
            get {
                return ResourceManager.GetString("件商品", resourceCulture);
            }
        }
        
        public static string 件商品1 {
            get {
                return ResourceManager.GetString("件商品1", resourceCulture);
            }
        }
        
        public static string 价格升序 {
            get {
                return ResourceManager.GetString("价格升序", resourceCulture);
            }
        }
        
        public static string 价格降序 {
            get {
                return ResourceManager.GetString("价格降序", resourceCulture);
            }
        }
        
        public static string 份 {
            get {
                return ResourceManager.GetString("份", resourceCulture);
            }
        }
        
        public static string 优惠券 {
            get {
                return ResourceManager.GetString("优惠券", resourceCulture);
            }
        }
        
        public static string 优惠合计 {
            get {
                return ResourceManager.GetString("优惠合计", resourceCulture);
            }
        }
        
        public static string 优惠明细 {
            get {
                return ResourceManager.GetString("优惠明细", resourceCulture);
            }
        }
        
        public static string 优惠金额 {
            get {
                return ResourceManager.GetString("优惠金额", resourceCulture);
            }
        }
        
        public static string 优惠金额1 {
            get {
                return ResourceManager.GetString("优惠金额1", resourceCulture);
            }
        }
        
        public static string 会员 {
            get {
                return ResourceManager.GetString("会员", resourceCulture);
            }
        }
        
        public static string 会员价 {
            get {
                return ResourceManager.GetString("会员价", resourceCulture);
            }
        }
        
        public static string 会员价不能大于要售价 {
            get {
                return ResourceManager.GetString("会员价不能大于要售价", resourceCulture);
            }
        }
        
        public static string 会员价不能大于零售价 {
            get {
                return ResourceManager.GetString("会员价不能大于零售价", resourceCulture);
            }
        }
        
        public static string 会员价优惠 {
            get {
                return ResourceManager.GetString("会员价优惠", resourceCulture);
            }
        }
        
        public static string 会员信息为空 {
            get {
                return ResourceManager.GetString("会员信息为空", resourceCulture);
            }
        }
        
        public static string 会员充值金额 {
            get {
                return ResourceManager.GetString("会员充值金额", resourceCulture);
            }
        }
        
        public static string 会员卡号不能为空 {
            get {
                return ResourceManager.GetString("会员卡号不能为空", resourceCulture);
            }
        }
        
        public static string 会员姓名 {
            get {
                return ResourceManager.GetString("会员姓名", resourceCulture);
            }
        }
        
        public static string 会员手机号 {
            get {
                return ResourceManager.GetString("会员手机号", resourceCulture);
            }
        }
        
        public static string 会员支付 {
            get {
                return ResourceManager.GetString("会员支付", resourceCulture);
            }
        }
        
        public static string 会员支付1 {
            get {
                return ResourceManager.GetString("会员支付1", resourceCulture);
            }
        }
        
        public static string 会员注册 {
            get {
                return ResourceManager.GetString("会员注册", resourceCulture);
            }
        }
        
        public static string 会员注册失败 {
            get {
                return ResourceManager.GetString("会员注册失败", resourceCulture);
            }
        }
        
        public static string 会员注册成功 {
            get {
                return ResourceManager.GetString("会员注册成功", resourceCulture);
            }
        }
        
        public static string 会员现金充值 {
            get {
                return ResourceManager.GetString("会员现金充值", resourceCulture);
            }
        }
        
        public static string 会员登录 {
            get {
                return ResourceManager.GetString("会员登录", resourceCulture);
            }
        }
        
        public static string 会员赠送金额小于当前订单赠送金额请确认 {
            get {
                return ResourceManager.GetString("会员赠送金额小于当前订单赠送金额请确认", resourceCulture);
            }
        }
        
        public static string 余额不足支付该卡余额为 {
            get {
                return ResourceManager.GetString("余额不足支付该卡余额为", resourceCulture);
            }
        }
        
        public static string 佳博 {
            get {
                return ResourceManager.GetString("佳博", resourceCulture);
            }
        }
        
        public static string 供应商名称 {
            get {
                return ResourceManager.GetString("供应商名称", resourceCulture);
            }
        }
        
        public static string 供应商编码 {
            get {
                return ResourceManager.GetString("供应商编码", resourceCulture);
            }
        }
        
        public static string 依次从最早入库的批次中出库 {
            get {
                return ResourceManager.GetString("依次从最早入库的批次中出库", resourceCulture);
            }
        }
        
        public static string 保存失败 {
            get {
                return ResourceManager.GetString("保存失败", resourceCulture);
            }
        }
        
        public static string 保存成功 {
            get {
                return ResourceManager.GetString("保存成功", resourceCulture);
            }
        }
        
        public static string 保存成功但测试失败错误信息 {
            get {
                return ResourceManager.GetString("保存成功但测试失败错误信息", resourceCulture);
            }
        }
        
        public static string 保存成功感叹号 {
            get {
                return ResourceManager.GetString("保存成功感叹号", resourceCulture);
            }
        }
        
        public static string 保存配置出错 {
            get {
                return ResourceManager.GetString("保存配置出错", resourceCulture);
            }
        }
        
        public static string 保质期 {
            get {
                return ResourceManager.GetString("保质期", resourceCulture);
            }
        }
        
        public static string 保质期不能为空 {
            get {
                return ResourceManager.GetString("保质期不能为空", resourceCulture);
            }
        }
        
        public static string 保质期管理 {
            get {
                return ResourceManager.GetString("保质期管理", resourceCulture);
            }
        }
        
        public static string 修改中 {
            get {
                return ResourceManager.GetString("修改中", resourceCulture);
            }
        }
        
        public static string 修改单条打印数量 {
            get {
                return ResourceManager.GetString("修改单条打印数量", resourceCulture);
            }
        }
        
        public static string 修改商品信息成功 {
            get {
                return ResourceManager.GetString("修改商品信息成功", resourceCulture);
            }
        }
        
        public static string 修改成功 {
            get {
                return ResourceManager.GetString("修改成功", resourceCulture);
            }
        }
        
        public static string 元 {
            get {
                return ResourceManager.GetString("元", resourceCulture);
            }
        }
        
        public static string 充值交易 {
            get {
                return ResourceManager.GetString("充值交易", resourceCulture);
            }
        }
        
        public static string 充值成功 {
            get {
                return ResourceManager.GetString("充值成功", resourceCulture);
            }
        }
        
        public static string 充值明细 {
            get {
                return ResourceManager.GetString("充值明细", resourceCulture);
            }
        }
        
        public static string 先进先出 {
            get {
                return ResourceManager.GetString("先进先出", resourceCulture);
            }
        }
        
        public static string 入库 {
            get {
                return ResourceManager.GetString("入库", resourceCulture);
            }
        }
        
        public static string 入库单 {
            get {
                return ResourceManager.GetString("入库单", resourceCulture);
            }
        }
        
        public static string 入库失败 {
            get {
                return ResourceManager.GetString("入库失败", resourceCulture);
            }
        }
        
        public static string 入库异常 {
            get {
                return ResourceManager.GetString("入库异常", resourceCulture);
            }
        }
        
        public static string 全切 {
            get {
                return ResourceManager.GetString("全切", resourceCulture);
            }
        }
        
        public static string 全部 {
            get {
                return ResourceManager.GetString("全部", resourceCulture);
            }
        }
        
        public static string 全部分类 {
            get {
                return ResourceManager.GetString("全部分类", resourceCulture);
            }
        }
        
        public static string 全部原因 {
            get {
                return ResourceManager.GetString("全部原因", resourceCulture);
            }
        }
        
        public static string 全部标签 {
            get {
                return ResourceManager.GetString("全部标签", resourceCulture);
            }
        }
        
        public static string 全部状态 {
            get {
                return ResourceManager.GetString("全部状态", resourceCulture);
            }
        }
        
        public static string 全部类型 {
            get {
                return ResourceManager.GetString("全部类型", resourceCulture);
            }
        }
        
        public static string 全部设备 {
            get {
                return ResourceManager.GetString("全部设备", resourceCulture);
            }
        }
        
        public static string 全部退款 {
            get {
                return ResourceManager.GetString("全部退款", resourceCulture);
            }
        }
        
        public static string 公斤 {
            get {
                return ResourceManager.GetString("公斤", resourceCulture);
            }
        }
        
        public static string 共计 {
            get {
                return ResourceManager.GetString("共计", resourceCulture);
            }
        }
        
        public static string 关 {
            get {
                return ResourceManager.GetString("关", resourceCulture);
            }
        }
        
        public static string 关闭软件 {
            get {
                return ResourceManager.GetString("关闭软件", resourceCulture);
            }
        }
        
        public static string 其他入库 {
            get {
                return ResourceManager.GetString("其他入库", resourceCulture);
            }
        }
        
        public static string 其他出库 {
            get {
                return ResourceManager.GetString("其他出库", resourceCulture);
            }
        }
        
        public static string 其他原因 {
            get {
                return ResourceManager.GetString("其他原因", resourceCulture);
            }
        }
        
        public static string 其他原因1 {
            get {
                return ResourceManager.GetString("其他原因1", resourceCulture);
            }
        }
        
        public static string 其他应用 {
            get {
                return ResourceManager.GetString("其他应用", resourceCulture);
            }
        }
        
        public static string 其他支付 {
            get {
                return ResourceManager.GetString("其他支付", resourceCulture);
            }
        }
        
        public static string 其他方式 {
            get {
                return ResourceManager.GetString("其他方式", resourceCulture);
            }
        }
        
        public static string 内容已复制 {
            get {
                return ResourceManager.GetString("内容已复制", resourceCulture);
            }
        }
        
        public static string 写卡失败 {
            get {
                return ResourceManager.GetString("写卡失败", resourceCulture);
            }
        }
        
        public static string 写卡成功 {
            get {
                return ResourceManager.GetString("写卡成功", resourceCulture);
            }
        }
        
        public static string 净销售额 {
            get {
                return ResourceManager.GetString("净销售额", resourceCulture);
            }
        }
        
        public static string 凑整 {
            get {
                return ResourceManager.GetString("凑整", resourceCulture);
            }
        }
        
        public static string 出库 {
            get {
                return ResourceManager.GetString("出库", resourceCulture);
            }
        }
        
        public static string 出库单 {
            get {
                return ResourceManager.GetString("出库单", resourceCulture);
            }
        }
        
        public static string 出库失败 {
            get {
                return ResourceManager.GetString("出库失败", resourceCulture);
            }
        }
        
        public static string 出库时间 {
            get {
                return ResourceManager.GetString("出库时间", resourceCulture);
            }
        }
        
        public static string 分 {
            get {
                return ResourceManager.GetString("分", resourceCulture);
            }
        }
        
        public static string 分类名称 {
            get {
                return ResourceManager.GetString("分类名称", resourceCulture);
            }
        }
        
        public static string 分类排序展示保存成功 {
            get {
                return ResourceManager.GetString("分类排序展示保存成功", resourceCulture);
            }
        }
        
        public static string 列表已存在该商品 {
            get {
                return ResourceManager.GetString("列表已存在该商品", resourceCulture);
            }
        }
        
        public static string 创建时间升序 {
            get {
                return ResourceManager.GetString("创建时间升序", resourceCulture);
            }
        }
        
        public static string 创建时间降序 {
            get {
                return ResourceManager.GetString("创建时间降序", resourceCulture);
            }
        }
        
        public static string 初始分类 {
            get {
                return ResourceManager.GetString("初始分类", resourceCulture);
            }
        }
        
        public static string 删除中 {
            get {
                return ResourceManager.GetString("删除中", resourceCulture);
            }
        }
        
        public static string 删除商品 {
            get {
                return ResourceManager.GetString("删除商品", resourceCulture);
            }
        }
        
        public static string 删除成功 {
            get {
                return ResourceManager.GetString("删除成功", resourceCulture);
            }
        }
        
        public static string 前台功能快捷键设置 {
            get {
                return ResourceManager.GetString("前台功能快捷键设置", resourceCulture);
            }
        }
        
        public static string 前往授权 {
            get {
                return ResourceManager.GetString("前往授权", resourceCulture);
            }
        }
        
        public static string 剩余 {
            get {
                return ResourceManager.GetString("剩余", resourceCulture);
            }
        }
        
        public static string 剩余15天 {
            get {
                return ResourceManager.GetString("剩余15天", resourceCulture);
            }
        }
        
        public static string 加商品 {
            get {
                return ResourceManager.GetString("加商品", resourceCulture);
            }
        }
        
        public static string 加粗 {
            get {
                return ResourceManager.GetString("加粗", resourceCulture);
            }
        }
        
        public static string 加载中___ {
            get {
                return ResourceManager.GetString("加载中...", resourceCulture);
            }
        }
        
        public static string 包 {
            get {
                return ResourceManager.GetString("包", resourceCulture);
            }
        }
        
        public static string 包装日期 {
            get {
                return ResourceManager.GetString("包装日期", resourceCulture);
            }
        }
        
        public static string 升_L_ {
            get {
                return ResourceManager.GetString("升(L)", resourceCulture);
            }
        }
        
        public static string 半切 {
            get {
                return ResourceManager.GetString("半切", resourceCulture);
            }
        }
        
        public static string 单价最大支持 {
            get {
                return ResourceManager.GetString("单价最大支持", resourceCulture);
            }
        }
        
        public static string 单位 {
            get {
                return ResourceManager.GetString("单位", resourceCulture);
            }
        }
        
        public static string 单品是标品数量不能是小数 {
            get {
                return ResourceManager.GetString("单品是标品数量不能是小数", resourceCulture);
            }
        }
        
        public static string 即将过期 {
            get {
                return ResourceManager.GetString("即将过期", resourceCulture);
            }
        }
        
        public static string 原订单号 {
            get {
                return ResourceManager.GetString("原订单号", resourceCulture);
            }
        }
        
        public static string 去激活 {
            get {
                return ResourceManager.GetString("去激活", resourceCulture);
            }
        }
        
        public static string 去皮 {
            get {
                return ResourceManager.GetString("去皮", resourceCulture);
            }
        }
        
        public static string 发现新版本 {
            get {
                return ResourceManager.GetString("发现新版本", resourceCulture);
            }
        }
        
        public static string 发起补货预警 {
            get {
                return ResourceManager.GetString("发起补货预警", resourceCulture);
            }
        }
        
        public static string 发起预警 {
            get {
                return ResourceManager.GetString("发起预警", resourceCulture);
            }
        }
        
        public static string 取单 {
            get {
                return ResourceManager.GetString("取单", resourceCulture);
            }
        }
        
        public static string 取消 {
            get {
                return ResourceManager.GetString("取消", resourceCulture);
            }
        }
        
        public static string 取消抹分 {
            get {
                return ResourceManager.GetString("取消抹分", resourceCulture);
            }
        }
        
        public static string 取消抹角 {
            get {
                return ResourceManager.GetString("取消抹角", resourceCulture);
            }
        }
        
        public static string 取消改价 {
            get {
                return ResourceManager.GetString("取消改价", resourceCulture);
            }
        }
        
        public static string 只允许一次添加200条商品 {
            get {
                return ResourceManager.GetString("只允许一次添加200条商品", resourceCulture);
            }
        }
        
        public static string 只能选一个订单请确认 {
            get {
                return ResourceManager.GetString("只能选一个订单请确认", resourceCulture);
            }
        }
        
        public static string 可填写补充描述 {
            get {
                return ResourceManager.GetString("可填写补充描述", resourceCulture);
            }
        }
        
        public static string 可点击调整退款顺序 {
            get {
                return ResourceManager.GetString("可点击调整退款顺序", resourceCulture);
            }
        }
        
        public static string 可调整分类排序 {
            get {
                return ResourceManager.GetString("可调整分类排序", resourceCulture);
            }
        }
        
        public static string 右视图 {
            get {
                return ResourceManager.GetString("右视图", resourceCulture);
            }
        }
        
        public static string 合箱入库 {
            get {
                return ResourceManager.GetString("合箱入库", resourceCulture);
            }
        }
        
        public static string 合箱出库 {
            get {
                return ResourceManager.GetString("合箱出库", resourceCulture);
            }
        }
        
        public static string 同步收银数据至 {
            get {
                return ResourceManager.GetString("同步收银数据至", resourceCulture);
            }
        }
        
        public static string 名称首字母升序 {
            get {
                return ResourceManager.GetString("名称首字母升序", resourceCulture);
            }
        }
        
        public static string 名称首字母降序 {
            get {
                return ResourceManager.GetString("名称首字母降序", resourceCulture);
            }
        }
        
        public static string 后视图 {
            get {
                return ResourceManager.GetString("后视图", resourceCulture);
            }
        }
        
        public static string 向海马设备发送支付请求失败 {
            get {
                return ResourceManager.GetString("向海马设备发送支付请求失败", resourceCulture);
            }
        }
        
        public static string 吗 {
            get {
                return ResourceManager.GetString("吗", resourceCulture);
            }
        }
        
        public static string 启动服务失败 {
            get {
                return ResourceManager.GetString("启动服务失败", resourceCulture);
            }
        }
        
        public static string 周一 {
            get {
                return ResourceManager.GetString("周一", resourceCulture);
            }
        }
        
        public static string 周三 {
            get {
                return ResourceManager.GetString("周三", resourceCulture);
            }
        }
        
        public static string 周二 {
            get {
                return ResourceManager.GetString("周二", resourceCulture);
            }
        }
        
        public static string 周五 {
            get {
                return ResourceManager.GetString("周五", resourceCulture);
            }
        }
        
        public static string 周六 {
            get {
                return ResourceManager.GetString("周六", resourceCulture);
            }
        }
        
        public static string 周四 {
            get {
                return ResourceManager.GetString("周四", resourceCulture);
            }
        }
        
        public static string 周日 {
            get {
                return ResourceManager.GetString("周日", resourceCulture);
            }
        }
        
        public static string 品名 {
            get {
                return ResourceManager.GetString("品名", resourceCulture);
            }
        }
        
        public static string 品牌 {
            get {
                return ResourceManager.GetString("品牌", resourceCulture);
            }
        }
        
        public static string 唤起_AI_商品识别 {
            get {
                return ResourceManager.GetString("唤起 AI 商品识别", resourceCulture);
            }
        }
        
        public static string 商品 {
            get {
                return ResourceManager.GetString("商品", resourceCulture);
            }
        }
        
        public static string 商品下发 {
            get {
                return ResourceManager.GetString("商品下发", resourceCulture);
            }
        }
        
        public static string 商品不存在 {
            get {
                return ResourceManager.GetString("商品不存在", resourceCulture);
            }
        }
        
        public static string 商品丢失 {
            get {
                return ResourceManager.GetString("商品丢失", resourceCulture);
            }
        }
        
        public static string 商品入库成功 {
            get {
                return ResourceManager.GetString("商品入库成功", resourceCulture);
            }
        }
        
        public static string 商品入库成功1 {
            get {
                return ResourceManager.GetString("商品入库成功1", resourceCulture);
            }
        }
        
        public static string 商品出库成功 {
            get {
                return ResourceManager.GetString("商品出库成功", resourceCulture);
            }
        }
        
        public static string 商品单价 {
            get {
                return ResourceManager.GetString("商品单价", resourceCulture);
            }
        }
        
        public static string 商品原价 {
            get {
                return ResourceManager.GetString("商品原价", resourceCulture);
            }
        }
        
        public static string 商品名称不能为空 {
            get {
                return ResourceManager.GetString("商品名称不能为空", resourceCulture);
            }
        }
        
        public static string 商品对账 {
            get {
                return ResourceManager.GetString("商品对账", resourceCulture);
            }
        }
        
        public static string 商品已创建请勿重复添加 {
            get {
                return ResourceManager.GetString("商品已创建请勿重复添加", resourceCulture);
            }
        }
        
        public static string 商品库存 {
            get {
                return ResourceManager.GetString("商品库存", resourceCulture);
            }
        }
        
        public static string 商品废弃成功 {
            get {
                return ResourceManager.GetString("商品废弃成功", resourceCulture);
            }
        }
        
        public static string 商品批量废弃成功 {
            get {
                return ResourceManager.GetString("商品批量废弃成功", resourceCulture);
            }
        }
        
        public static string 商品折扣 {
            get {
                return ResourceManager.GetString("商品折扣", resourceCulture);
            }
        }
        
        public static string 商品损坏 {
            get {
                return ResourceManager.GetString("商品损坏", resourceCulture);
            }
        }
        
        public static string 商品改价 {
            get {
                return ResourceManager.GetString("商品改价", resourceCulture);
            }
        }
        
        public static string 商品改数 {
            get {
                return ResourceManager.GetString("商品改数", resourceCulture);
            }
        }
        
        public static string 商品条码最少要有5位 {
            get {
                return ResourceManager.GetString("商品条码最少要有5位", resourceCulture);
            }
        }
        
        public static string 商品条码最少要有7位 {
            get {
                return ResourceManager.GetString("商品条码最少要有7位", resourceCulture);
            }
        }
        
        public static string 商品条码重复 {
            get {
                return ResourceManager.GetString("商品条码重复", resourceCulture);
            }
        }
        
        public static string 商品标价牌 {
            get {
                return ResourceManager.GetString("商品标价牌", resourceCulture);
            }
        }
        
        public static string 商品标价牌模板 {
            get {
                return ResourceManager.GetString("商品标价牌模板", resourceCulture);
            }
        }
        
        public static string 商品标签 {
            get {
                return ResourceManager.GetString("商品标签", resourceCulture);
            }
        }
        
        public static string 商品盘点 {
            get {
                return ResourceManager.GetString("商品盘点", resourceCulture);
            }
        }
        
        public static string 商品盘点成功 {
            get {
                return ResourceManager.GetString("商品盘点成功", resourceCulture);
            }
        }
        
        public static string 商品质量问题 {
            get {
                return ResourceManager.GetString("商品质量问题", resourceCulture);
            }
        }
        
        public static string 商品过期 {
            get {
                return ResourceManager.GetString("商品过期", resourceCulture);
            }
        }
        
        public static string 商品重量不能为0 {
            get {
                return ResourceManager.GetString("商品重量不能为0", resourceCulture);
            }
        }
        
        public static string 商品预警设置成功 {
            get {
                return ResourceManager.GetString("商品预警设置成功", resourceCulture);
            }
        }
        
        public static string 商家确认收款 {
            get {
                return ResourceManager.GetString("商家确认收款", resourceCulture);
            }
        }
        
        public static string 商户手机号为空请检查是否填写 {
            get {
                return ResourceManager.GetString("商户手机号为空请检查是否填写", resourceCulture);
            }
        }
        
        public static string 商盛 {
            get {
                return ResourceManager.GetString("商盛", resourceCulture);
            }
        }
        
        public static string 图像捕获失败 {
            get {
                return ResourceManager.GetString("图像捕获失败", resourceCulture);
            }
        }
        
        public static string 图片上传中 {
            get {
                return ResourceManager.GetString("图片上传中", resourceCulture);
            }
        }
        
        public static string 图片上传失败 {
            get {
                return ResourceManager.GetString("图片上传失败", resourceCulture);
            }
        }
        
        public static string 基础设置 {
            get {
                return ResourceManager.GetString("基础设置", resourceCulture);
            }
        }
        
        public static string 壹佳一 {
            get {
                return ResourceManager.GetString("壹佳一", resourceCulture);
            }
        }
        
        public static string 复制内容失败 {
            get {
                return ResourceManager.GetString("复制内容失败", resourceCulture);
            }
        }
        
        public static string 复制成功 {
            get {
                return ResourceManager.GetString("复制成功", resourceCulture);
            }
        }
        
        public static string 多个商品 {
            get {
                return ResourceManager.GetString("多个商品", resourceCulture);
            }
        }
        
        public static string 多规格 {
            get {
                return ResourceManager.GetString("多规格", resourceCulture);
            }
        }
        
        public static string 多规格关系已删除 {
            get {
                return ResourceManager.GetString("多规格关系已删除", resourceCulture);
            }
        }
        
        public static string 天 {
            get {
                return ResourceManager.GetString("天", resourceCulture);
            }
        }
        
        public static string 天发起预警 {
            get {
                return ResourceManager.GetString("天发起预警", resourceCulture);
            }
        }
        
        public static string 失败 {
            get {
                return ResourceManager.GetString("失败", resourceCulture);
            }
        }
        
        public static string 如何使用识别学习 {
            get {
                return ResourceManager.GetString("如何使用识别学习", resourceCulture);
            }
        }
        
        public static string 如何使用识别学习1 {
            get {
                return ResourceManager.GetString("如何使用识别学习1", resourceCulture);
            }
        }
        
        public static string 子分类名称 {
            get {
                return ResourceManager.GetString("子分类名称", resourceCulture);
            }
        }
        
        public static string 存在商品关系 {
            get {
                return ResourceManager.GetString("存在商品关系", resourceCulture);
            }
        }
        
        public static string 存在商品库存不足已移除 {
            get {
                return ResourceManager.GetString("存在商品库存不足已移除", resourceCulture);
            }
        }
        
        public static string 季度盘点 {
            get {
                return ResourceManager.GetString("季度盘点", resourceCulture);
            }
        }
        
        public static string 学习失败 {
            get {
                return ResourceManager.GetString("学习失败", resourceCulture);
            }
        }
        
        public static string 学习成功 {
            get {
                return ResourceManager.GetString("学习成功", resourceCulture);
            }
        }
        
        public static string 学习次数 {
            get {
                return ResourceManager.GetString("学习次数", resourceCulture);
            }
        }
        
        public static string 安全库存 {
            get {
                return ResourceManager.GetString("安全库存", resourceCulture);
            }
        }
        
        public static string 实收金额不能小于应收金额 {
            get {
                return ResourceManager.GetString("实收金额不能小于应收金额", resourceCulture);
            }
        }
        
        public static string 实时库存 {
            get {
                return ResourceManager.GetString("实时库存", resourceCulture);
            }
        }
        
        public static string 审核中 {
            get {
                return ResourceManager.GetString("审核中", resourceCulture);
            }
        }
        
        public static string 审核中1 {
            get {
                return ResourceManager.GetString("审核中1", resourceCulture);
            }
        }
        
        public static string 审核人 {
            get {
                return ResourceManager.GetString("审核人", resourceCulture);
            }
        }
        
        public static string 审核失败 {
            get {
                return ResourceManager.GetString("审核失败", resourceCulture);
            }
        }
        
        public static string 容大 {
            get {
                return ResourceManager.GetString("容大", resourceCulture);
            }
        }
        
        public static string 导入内容有误请确认 {
            get {
                return ResourceManager.GetString("导入内容有误请确认", resourceCulture);
            }
        }
        
        public static string 导入成功 {
            get {
                return ResourceManager.GetString("导入成功", resourceCulture);
            }
        }
    }
}
