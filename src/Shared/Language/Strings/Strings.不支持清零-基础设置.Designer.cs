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
        ///   查找类似 不支持清零 的本地化字符串。
        /// </summary>
        public static string 不支持清零 {
            get {
                return ResourceManager.GetString("不支持清零", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 不显示 的本地化字符串。
        /// </summary>
        public static string 不显示 {
            get {
                return ResourceManager.GetString("不显示", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 不限 的本地化字符串。
        /// </summary>
        public static string 不限 {
            get {
                return ResourceManager.GetString("不限", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 与收银机的绑定关系吗 的本地化字符串。
        /// </summary>
        public static string 与收银机的绑定关系吗 {
            get {
                return ResourceManager.GetString("与收银机的绑定关系吗", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 两次密码输入不一致 的本地化字符串。
        /// </summary>
        public static string 两次密码输入不一致 {
            get {
                return ResourceManager.GetString("两次密码输入不一致", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 个 的本地化字符串。
        /// </summary>
        public static string 个 {
            get {
                return ResourceManager.GetString("个", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 个商品 的本地化字符串。
        /// </summary>
        public static string 个商品 {
            get {
                return ResourceManager.GetString("个商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 个月 的本地化字符串。
        /// </summary>
        public static string 个月 {
            get {
                return ResourceManager.GetString("个月", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 中 的本地化字符串。
        /// </summary>
        public static string 中 {
            get {
                return ResourceManager.GetString("中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 中 的本地化字符串。
        /// </summary>
        public static string 中1 {
            get {
                return ResourceManager.GetString("中1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 中午好 的本地化字符串。
        /// </summary>
        public static string 中午好 {
            get {
                return ResourceManager.GetString("中午好", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 中崎 的本地化字符串。
        /// </summary>
        public static string 中崎 {
            get {
                return ResourceManager.GetString("中崎", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 中科英泰 的本地化字符串。
        /// </summary>
        public static string 中科英泰 {
            get {
                return ResourceManager.GetString("中科英泰", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 串口参数 的本地化字符串。
        /// </summary>
        public static string 串口参数 {
            get {
                return ResourceManager.GetString("串口参数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 临时商品 的本地化字符串。
        /// </summary>
        public static string 临时商品 {
            get {
                return ResourceManager.GetString("临时商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 临时称重 的本地化字符串。
        /// </summary>
        public static string 临时称重 {
            get {
                return ResourceManager.GetString("临时称重", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 买单码 的本地化字符串。
        /// </summary>
        public static string 买单码 {
            get {
                return ResourceManager.GetString("买单码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 买单码订单设置 的本地化字符串。
        /// </summary>
        public static string 买单码订单设置 {
            get {
                return ResourceManager.GetString("买单码订单设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 二维码获取失败 的本地化字符串。
        /// </summary>
        public static string 二维码获取失败 {
            get {
                return ResourceManager.GetString("二维码获取失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 云打印机 的本地化字符串。
        /// </summary>
        public static string 云打印机 {
            get {
                return ResourceManager.GetString("云打印机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 互斥规则 的本地化字符串。
        /// </summary>
        public static string 互斥规则 {
            get {
                return ResourceManager.GetString("互斥规则", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交易明细 的本地化字符串。
        /// </summary>
        public static string 交易明细 {
            get {
                return ResourceManager.GetString("交易明细", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交易汇总 的本地化字符串。
        /// </summary>
        public static string 交易汇总 {
            get {
                return ResourceManager.GetString("交易汇总", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交易笔数 的本地化字符串。
        /// </summary>
        public static string 交易笔数 {
            get {
                return ResourceManager.GetString("交易笔数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交班 的本地化字符串。
        /// </summary>
        public static string 交班 {
            get {
                return ResourceManager.GetString("交班", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交班对账 的本地化字符串。
        /// </summary>
        public static string 交班对账 {
            get {
                return ResourceManager.GetString("交班对账", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交班应缴现金汇总 的本地化字符串。
        /// </summary>
        public static string 交班应缴现金汇总 {
            get {
                return ResourceManager.GetString("交班应缴现金汇总", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交班成功! 的本地化字符串。
        /// </summary>
        public static string 交班成功感叹号 {
            get {
                return ResourceManager.GetString("交班成功感叹号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 交班日期 的本地化字符串。
        /// </summary>
        public static string 交班日期 {
            get {
                return ResourceManager.GetString("交班日期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 产地 的本地化字符串。
        /// </summary>
        public static string 产地 {
            get {
                return ResourceManager.GetString("产地", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 什么是离线订单 的本地化字符串。
        /// </summary>
        public static string 什么是离线订单 {
            get {
                return ResourceManager.GetString("什么是离线订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 仅展示购物车内能用当前优惠的商品 的本地化字符串。
        /// </summary>
        public static string 仅展示购物车内能用当前优惠的商品 {
            get {
                return ResourceManager.GetString("仅展示购物车内能用当前优惠的商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 仅退款 的本地化字符串。
        /// </summary>
        public static string 仅退款 {
            get {
                return ResourceManager.GetString("仅退款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 今天 的本地化字符串。
        /// </summary>
        public static string 今天 {
            get {
                return ResourceManager.GetString("今天", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 付款码不能为空 的本地化字符串。
        /// </summary>
        public static string 付款码不能为空 {
            get {
                return ResourceManager.GetString("付款码不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 付款码输入错误请重新输入 的本地化字符串。
        /// </summary>
        public static string 付款码输入错误请重新输入 {
            get {
                return ResourceManager.GetString("付款码输入错误请重新输入", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 以下为当前购物车中符合活动条件的商品 的本地化字符串。
        /// </summary>
        public static string 以下为当前购物车中符合活动条件的商品 {
            get {
                return ResourceManager.GetString("以下为当前购物车中符合活动条件的商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 以避免发生漏单风险 的本地化字符串。
        /// </summary>
        public static string 以避免发生漏单风险 {
            get {
                return ResourceManager.GetString("以避免发生漏单风险", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 件 的本地化字符串。
        /// </summary>
        public static string 件 {
            get {
                return ResourceManager.GetString("件", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 件 的本地化字符串。
        /// </summary>
        public static string 件1 {
            get {
                return ResourceManager.GetString("件1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 件商品 的本地化字符串。
        /// </summary>
        public static string 件商品 {
            get {
                return ResourceManager.GetString("件商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 件商品 的本地化字符串。
        /// </summary>
        public static string 件商品1 {
            get {
                return ResourceManager.GetString("件商品1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 价格升序 的本地化字符串。
        /// </summary>
        public static string 价格升序 {
            get {
                return ResourceManager.GetString("价格升序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 价格降序 的本地化字符串。
        /// </summary>
        public static string 价格降序 {
            get {
                return ResourceManager.GetString("价格降序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 份 的本地化字符串。
        /// </summary>
        public static string 份 {
            get {
                return ResourceManager.GetString("份", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠券 的本地化字符串。
        /// </summary>
        public static string 优惠券 {
            get {
                return ResourceManager.GetString("优惠券", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠合计 的本地化字符串。
        /// </summary>
        public static string 优惠合计 {
            get {
                return ResourceManager.GetString("优惠合计", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠明细 的本地化字符串。
        /// </summary>
        public static string 优惠明细 {
            get {
                return ResourceManager.GetString("优惠明细", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠金额 的本地化字符串。
        /// </summary>
        public static string 优惠金额 {
            get {
                return ResourceManager.GetString("优惠金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 优惠金额 的本地化字符串。
        /// </summary>
        public static string 优惠金额1 {
            get {
                return ResourceManager.GetString("优惠金额1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员 的本地化字符串。
        /// </summary>
        public static string 会员 {
            get {
                return ResourceManager.GetString("会员", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员价 的本地化字符串。
        /// </summary>
        public static string 会员价 {
            get {
                return ResourceManager.GetString("会员价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员价不能大于要售价 的本地化字符串。
        /// </summary>
        public static string 会员价不能大于要售价 {
            get {
                return ResourceManager.GetString("会员价不能大于要售价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员价不能大于零售价 的本地化字符串。
        /// </summary>
        public static string 会员价不能大于零售价 {
            get {
                return ResourceManager.GetString("会员价不能大于零售价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员价优惠 的本地化字符串。
        /// </summary>
        public static string 会员价优惠 {
            get {
                return ResourceManager.GetString("会员价优惠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员优惠 的本地化字符串。
        /// </summary>
        public static string 会员优惠 {
            get {
                return ResourceManager.GetString("会员优惠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员信息为空 的本地化字符串。
        /// </summary>
        public static string 会员信息为空 {
            get {
                return ResourceManager.GetString("会员信息为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员充值收款 的本地化字符串。
        /// </summary>
        public static string 会员充值收款 {
            get {
                return ResourceManager.GetString("会员充值收款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员充值金额 的本地化字符串。
        /// </summary>
        public static string 会员充值金额 {
            get {
                return ResourceManager.GetString("会员充值金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员卡号不能为空 的本地化字符串。
        /// </summary>
        public static string 会员卡号不能为空 {
            get {
                return ResourceManager.GetString("会员卡号不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员姓名 的本地化字符串。
        /// </summary>
        public static string 会员姓名 {
            get {
                return ResourceManager.GetString("会员姓名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员手机号 的本地化字符串。
        /// </summary>
        public static string 会员手机号 {
            get {
                return ResourceManager.GetString("会员手机号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员支付 的本地化字符串。
        /// </summary>
        public static string 会员支付 {
            get {
                return ResourceManager.GetString("会员支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员支付 的本地化字符串。
        /// </summary>
        public static string 会员支付1 {
            get {
                return ResourceManager.GetString("会员支付1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员支付失败 的本地化字符串。
        /// </summary>
        public static string 会员支付失败 {
            get {
                return ResourceManager.GetString("会员支付失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员权益 的本地化字符串。
        /// </summary>
        public static string 会员权益 {
            get {
                return ResourceManager.GetString("会员权益", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员注册 的本地化字符串。
        /// </summary>
        public static string 会员注册 {
            get {
                return ResourceManager.GetString("会员注册", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员注册失败 的本地化字符串。
        /// </summary>
        public static string 会员注册失败 {
            get {
                return ResourceManager.GetString("会员注册失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员注册成功 的本地化字符串。
        /// </summary>
        public static string 会员注册成功 {
            get {
                return ResourceManager.GetString("会员注册成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员现金充值 的本地化字符串。
        /// </summary>
        public static string 会员现金充值 {
            get {
                return ResourceManager.GetString("会员现金充值", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员登录 的本地化字符串。
        /// </summary>
        public static string 会员登录 {
            get {
                return ResourceManager.GetString("会员登录", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 会员赠送金额小于当前订单赠送金额,请确认 的本地化字符串。
        /// </summary>
        public static string 会员赠送金额小于当前订单赠送金额请确认 {
            get {
                return ResourceManager.GetString("会员赠送金额小于当前订单赠送金额请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 余额不足支付,该卡余额为: 的本地化字符串。
        /// </summary>
        public static string 余额不足支付该卡余额为 {
            get {
                return ResourceManager.GetString("余额不足支付该卡余额为", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 佳博 的本地化字符串。
        /// </summary>
        public static string 佳博 {
            get {
                return ResourceManager.GetString("佳博", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 使用 的本地化字符串。
        /// </summary>
        public static string 使用 {
            get {
                return ResourceManager.GetString("使用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 使用中 的本地化字符串。
        /// </summary>
        public static string 使用中 {
            get {
                return ResourceManager.GetString("使用中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 使用会员价将 的本地化字符串。
        /// </summary>
        public static string 使用会员价将 {
            get {
                return ResourceManager.GetString("使用会员价将", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 使用推荐优惠 的本地化字符串。
        /// </summary>
        public static string 使用推荐优惠 {
            get {
                return ResourceManager.GetString("使用推荐优惠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 使用积分必须是 {0} 的倍数 的本地化字符串。
        /// </summary>
        public static string 使用积分必须是__0__的倍数 {
            get {
                return ResourceManager.GetString("使用积分必须是 {0} 的倍数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 供应商名称 的本地化字符串。
        /// </summary>
        public static string 供应商名称 {
            get {
                return ResourceManager.GetString("供应商名称", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 供应商编码 的本地化字符串。
        /// </summary>
        public static string 供应商编码 {
            get {
                return ResourceManager.GetString("供应商编码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 依次从最早入库的批次中出库 的本地化字符串。
        /// </summary>
        public static string 依次从最早入库的批次中出库 {
            get {
                return ResourceManager.GetString("依次从最早入库的批次中出库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 促销活动 的本地化字符串。
        /// </summary>
        public static string 促销活动 {
            get {
                return ResourceManager.GetString("促销活动", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 促销规则详情 的本地化字符串。
        /// </summary>
        public static string 促销规则详情 {
            get {
                return ResourceManager.GetString("促销规则详情", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保存失败 的本地化字符串。
        /// </summary>
        public static string 保存失败 {
            get {
                return ResourceManager.GetString("保存失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保存成功 的本地化字符串。
        /// </summary>
        public static string 保存成功 {
            get {
                return ResourceManager.GetString("保存成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保存成功，但测试失败,错误信息 的本地化字符串。
        /// </summary>
        public static string 保存成功但测试失败错误信息 {
            get {
                return ResourceManager.GetString("保存成功但测试失败错误信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保存成功! 的本地化字符串。
        /// </summary>
        public static string 保存成功感叹号 {
            get {
                return ResourceManager.GetString("保存成功感叹号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保存配置出错 的本地化字符串。
        /// </summary>
        public static string 保存配置出错 {
            get {
                return ResourceManager.GetString("保存配置出错", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保质期 的本地化字符串。
        /// </summary>
        public static string 保质期 {
            get {
                return ResourceManager.GetString("保质期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保质期不能为空 的本地化字符串。
        /// </summary>
        public static string 保质期不能为空 {
            get {
                return ResourceManager.GetString("保质期不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 保质期管理 的本地化字符串。
        /// </summary>
        public static string 保质期管理 {
            get {
                return ResourceManager.GetString("保质期管理", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改中 的本地化字符串。
        /// </summary>
        public static string 修改中 {
            get {
                return ResourceManager.GetString("修改中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改单条打印数量 的本地化字符串。
        /// </summary>
        public static string 修改单条打印数量 {
            get {
                return ResourceManager.GetString("修改单条打印数量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改商品信息成功 的本地化字符串。
        /// </summary>
        public static string 修改商品信息成功 {
            get {
                return ResourceManager.GetString("修改商品信息成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 修改成功 的本地化字符串。
        /// </summary>
        public static string 修改成功 {
            get {
                return ResourceManager.GetString("修改成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 元 的本地化字符串。
        /// </summary>
        public static string 元 {
            get {
                return ResourceManager.GetString("元", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 充值交易 的本地化字符串。
        /// </summary>
        public static string 充值交易 {
            get {
                return ResourceManager.GetString("充值交易", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 充值成功 的本地化字符串。
        /// </summary>
        public static string 充值成功 {
            get {
                return ResourceManager.GetString("充值成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 充值明细 的本地化字符串。
        /// </summary>
        public static string 充值明细 {
            get {
                return ResourceManager.GetString("充值明细", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 先进先出 的本地化字符串。
        /// </summary>
        public static string 先进先出 {
            get {
                return ResourceManager.GetString("先进先出", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 入库 的本地化字符串。
        /// </summary>
        public static string 入库 {
            get {
                return ResourceManager.GetString("入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 入库单 的本地化字符串。
        /// </summary>
        public static string 入库单 {
            get {
                return ResourceManager.GetString("入库单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 入库失败 的本地化字符串。
        /// </summary>
        public static string 入库失败 {
            get {
                return ResourceManager.GetString("入库失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 入库异常 的本地化字符串。
        /// </summary>
        public static string 入库异常 {
            get {
                return ResourceManager.GetString("入库异常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全切 的本地化字符串。
        /// </summary>
        public static string 全切 {
            get {
                return ResourceManager.GetString("全切", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全场N折 的本地化字符串。
        /// </summary>
        public static string 全场N折 {
            get {
                return ResourceManager.GetString("全场N折", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全场特价X元 的本地化字符串。
        /// </summary>
        public static string 全场特价X元 {
            get {
                return ResourceManager.GetString("全场特价X元", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全场立减X元 的本地化字符串。
        /// </summary>
        public static string 全场立减X元 {
            get {
                return ResourceManager.GetString("全场立减X元", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部 的本地化字符串。
        /// </summary>
        public static string 全部 {
            get {
                return ResourceManager.GetString("全部", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部会员 的本地化字符串。
        /// </summary>
        public static string 全部会员 {
            get {
                return ResourceManager.GetString("全部会员", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部分类 的本地化字符串。
        /// </summary>
        public static string 全部分类 {
            get {
                return ResourceManager.GetString("全部分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部原因 的本地化字符串。
        /// </summary>
        public static string 全部原因 {
            get {
                return ResourceManager.GetString("全部原因", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部标签 的本地化字符串。
        /// </summary>
        public static string 全部标签 {
            get {
                return ResourceManager.GetString("全部标签", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部状态 的本地化字符串。
        /// </summary>
        public static string 全部状态 {
            get {
                return ResourceManager.GetString("全部状态", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部用户 的本地化字符串。
        /// </summary>
        public static string 全部用户 {
            get {
                return ResourceManager.GetString("全部用户", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部类型 的本地化字符串。
        /// </summary>
        public static string 全部类型 {
            get {
                return ResourceManager.GetString("全部类型", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部设备 的本地化字符串。
        /// </summary>
        public static string 全部设备 {
            get {
                return ResourceManager.GetString("全部设备", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 全部退款 的本地化字符串。
        /// </summary>
        public static string 全部退款 {
            get {
                return ResourceManager.GetString("全部退款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 公斤 的本地化字符串。
        /// </summary>
        public static string 公斤 {
            get {
                return ResourceManager.GetString("公斤", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 共计 的本地化字符串。
        /// </summary>
        public static string 共计 {
            get {
                return ResourceManager.GetString("共计", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关 的本地化字符串。
        /// </summary>
        public static string 关 {
            get {
                return ResourceManager.GetString("关", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 关闭软件 的本地化字符串。
        /// </summary>
        public static string 关闭软件 {
            get {
                return ResourceManager.GetString("关闭软件", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他 的本地化字符串。
        /// </summary>
        public static string 其他 {
            get {
                return ResourceManager.GetString("其他", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他入库 的本地化字符串。
        /// </summary>
        public static string 其他入库 {
            get {
                return ResourceManager.GetString("其他入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他出库 的本地化字符串。
        /// </summary>
        public static string 其他出库 {
            get {
                return ResourceManager.GetString("其他出库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他原因 的本地化字符串。
        /// </summary>
        public static string 其他原因 {
            get {
                return ResourceManager.GetString("其他原因", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他原因 的本地化字符串。
        /// </summary>
        public static string 其他原因1 {
            get {
                return ResourceManager.GetString("其他原因1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他应用 的本地化字符串。
        /// </summary>
        public static string 其他应用 {
            get {
                return ResourceManager.GetString("其他应用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他支付 的本地化字符串。
        /// </summary>
        public static string 其他支付 {
            get {
                return ResourceManager.GetString("其他支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他方式 的本地化字符串。
        /// </summary>
        public static string 其他方式 {
            get {
                return ResourceManager.GetString("其他方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 其他设备 的本地化字符串。
        /// </summary>
        public static string 其他设备 {
            get {
                return ResourceManager.GetString("其他设备", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 内容已复制 的本地化字符串。
        /// </summary>
        public static string 内容已复制 {
            get {
                return ResourceManager.GetString("内容已复制", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写卡失败 的本地化字符串。
        /// </summary>
        public static string 写卡失败 {
            get {
                return ResourceManager.GetString("写卡失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 写卡成功 的本地化字符串。
        /// </summary>
        public static string 写卡成功 {
            get {
                return ResourceManager.GetString("写卡成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 净营业额 的本地化字符串。
        /// </summary>
        public static string 净营业额 {
            get {
                return ResourceManager.GetString("净营业额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 净销售额 的本地化字符串。
        /// </summary>
        public static string 净销售额 {
            get {
                return ResourceManager.GetString("净销售额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 减 的本地化字符串。
        /// </summary>
        public static string 减 {
            get {
                return ResourceManager.GetString("减", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 减免 的本地化字符串。
        /// </summary>
        public static string 减免 {
            get {
                return ResourceManager.GetString("减免", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 凑整 的本地化字符串。
        /// </summary>
        public static string 凑整 {
            get {
                return ResourceManager.GetString("凑整", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 出库 的本地化字符串。
        /// </summary>
        public static string 出库 {
            get {
                return ResourceManager.GetString("出库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 出库单 的本地化字符串。
        /// </summary>
        public static string 出库单 {
            get {
                return ResourceManager.GetString("出库单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 出库失败 的本地化字符串。
        /// </summary>
        public static string 出库失败 {
            get {
                return ResourceManager.GetString("出库失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 出库时间 的本地化字符串。
        /// </summary>
        public static string 出库时间 {
            get {
                return ResourceManager.GetString("出库时间", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分 的本地化字符串。
        /// </summary>
        public static string 分 {
            get {
                return ResourceManager.GetString("分", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分享付 的本地化字符串。
        /// </summary>
        public static string 分享付 {
            get {
                return ResourceManager.GetString("分享付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分享付订单设置 的本地化字符串。
        /// </summary>
        public static string 分享付订单设置 {
            get {
                return ResourceManager.GetString("分享付订单设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分类名称 的本地化字符串。
        /// </summary>
        public static string 分类名称 {
            get {
                return ResourceManager.GetString("分类名称", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分类对账 的本地化字符串。
        /// </summary>
        public static string 分类对账 {
            get {
                return ResourceManager.GetString("分类对账", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分类排序展示保存成功 的本地化字符串。
        /// </summary>
        public static string 分类排序展示保存成功 {
            get {
                return ResourceManager.GetString("分类排序展示保存成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 切纸方式 的本地化字符串。
        /// </summary>
        public static string 切纸方式 {
            get {
                return ResourceManager.GetString("切纸方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 列表已存在该商品 的本地化字符串。
        /// </summary>
        public static string 列表已存在该商品 {
            get {
                return ResourceManager.GetString("列表已存在该商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 创建时间升序 的本地化字符串。
        /// </summary>
        public static string 创建时间升序 {
            get {
                return ResourceManager.GetString("创建时间升序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 创建时间降序 的本地化字符串。
        /// </summary>
        public static string 创建时间降序 {
            get {
                return ResourceManager.GetString("创建时间降序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 初始分类 的本地化字符串。
        /// </summary>
        public static string 初始分类 {
            get {
                return ResourceManager.GetString("初始分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除中 的本地化字符串。
        /// </summary>
        public static string 删除中 {
            get {
                return ResourceManager.GetString("删除中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除商品 的本地化字符串。
        /// </summary>
        public static string 删除商品 {
            get {
                return ResourceManager.GetString("删除商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 删除成功 的本地化字符串。
        /// </summary>
        public static string 删除成功 {
            get {
                return ResourceManager.GetString("删除成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 券号不存在 的本地化字符串。
        /// </summary>
        public static string 券号不存在 {
            get {
                return ResourceManager.GetString("券号不存在", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 券号不能为空 的本地化字符串。
        /// </summary>
        public static string 券号不能为空 {
            get {
                return ResourceManager.GetString("券号不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 前台功能快捷键设置 的本地化字符串。
        /// </summary>
        public static string 前台功能快捷键设置 {
            get {
                return ResourceManager.GetString("前台功能快捷键设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 前往授权 的本地化字符串。
        /// </summary>
        public static string 前往授权 {
            get {
                return ResourceManager.GetString("前往授权", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 剩余 的本地化字符串。
        /// </summary>
        public static string 剩余 {
            get {
                return ResourceManager.GetString("剩余", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 剩余15天 的本地化字符串。
        /// </summary>
        public static string 剩余15天 {
            get {
                return ResourceManager.GetString("剩余15天", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 加商品 的本地化字符串。
        /// </summary>
        public static string 加商品 {
            get {
                return ResourceManager.GetString("加商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 加粗 的本地化字符串。
        /// </summary>
        public static string 加粗 {
            get {
                return ResourceManager.GetString("加粗", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 加购 的本地化字符串。
        /// </summary>
        public static string 加购 {
            get {
                return ResourceManager.GetString("加购", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 加载中... 的本地化字符串。
        /// </summary>
        public static string 加载中___ {
            get {
                return ResourceManager.GetString("加载中...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 包 的本地化字符串。
        /// </summary>
        public static string 包 {
            get {
                return ResourceManager.GetString("包", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 包装日期 的本地化字符串。
        /// </summary>
        public static string 包装日期 {
            get {
                return ResourceManager.GetString("包装日期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 升(L) 的本地化字符串。
        /// </summary>
        public static string 升_L_ {
            get {
                return ResourceManager.GetString("升(L)", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 半切 的本地化字符串。
        /// </summary>
        public static string 半切 {
            get {
                return ResourceManager.GetString("半切", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单价最大支持 的本地化字符串。
        /// </summary>
        public static string 单价最大支持 {
            get {
                return ResourceManager.GetString("单价最大支持", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单位 的本地化字符串。
        /// </summary>
        public static string 单位 {
            get {
                return ResourceManager.GetString("单位", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 单品是标品数量不能是小数 的本地化字符串。
        /// </summary>
        public static string 单品是标品数量不能是小数 {
            get {
                return ResourceManager.GetString("单品是标品数量不能是小数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 即将过期 的本地化字符串。
        /// </summary>
        public static string 即将过期 {
            get {
                return ResourceManager.GetString("即将过期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 原订单号 的本地化字符串。
        /// </summary>
        public static string 原订单号 {
            get {
                return ResourceManager.GetString("原订单号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 去关闭 的本地化字符串。
        /// </summary>
        public static string 去关闭 {
            get {
                return ResourceManager.GetString("去关闭", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 去开启 的本地化字符串。
        /// </summary>
        public static string 去开启 {
            get {
                return ResourceManager.GetString("去开启", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 去激活 的本地化字符串。
        /// </summary>
        public static string 去激活 {
            get {
                return ResourceManager.GetString("去激活", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 去皮 的本地化字符串。
        /// </summary>
        public static string 去皮 {
            get {
                return ResourceManager.GetString("去皮", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发现新版本 的本地化字符串。
        /// </summary>
        public static string 发现新版本 {
            get {
                return ResourceManager.GetString("发现新版本", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发起补货预警 的本地化字符串。
        /// </summary>
        public static string 发起补货预警 {
            get {
                return ResourceManager.GetString("发起补货预警", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 发起预警 的本地化字符串。
        /// </summary>
        public static string 发起预警 {
            get {
                return ResourceManager.GetString("发起预警", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取单 的本地化字符串。
        /// </summary>
        public static string 取单 {
            get {
                return ResourceManager.GetString("取单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消 的本地化字符串。
        /// </summary>
        public static string 取消 {
            get {
                return ResourceManager.GetString("取消", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消抹分 的本地化字符串。
        /// </summary>
        public static string 取消抹分 {
            get {
                return ResourceManager.GetString("取消抹分", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消抹角 的本地化字符串。
        /// </summary>
        public static string 取消抹角 {
            get {
                return ResourceManager.GetString("取消抹角", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 取消改价 的本地化字符串。
        /// </summary>
        public static string 取消改价 {
            get {
                return ResourceManager.GetString("取消改价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 只允许一次添加200条商品 的本地化字符串。
        /// </summary>
        public static string 只允许一次添加200条商品 {
            get {
                return ResourceManager.GetString("只允许一次添加200条商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 只能选一个订单请确认 的本地化字符串。
        /// </summary>
        public static string 只能选一个订单请确认 {
            get {
                return ResourceManager.GetString("只能选一个订单请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 可以在这里使用积分抵扣哦 的本地化字符串。
        /// </summary>
        public static string 可以在这里使用积分抵扣哦 {
            get {
                return ResourceManager.GetString("可以在这里使用积分抵扣哦", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 可参与 的本地化字符串。
        /// </summary>
        public static string 可参与 {
            get {
                return ResourceManager.GetString("可参与", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 可填写补充描述 的本地化字符串。
        /// </summary>
        public static string 可填写补充描述 {
            get {
                return ResourceManager.GetString("可填写补充描述", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 可点击调整退款顺序 的本地化字符串。
        /// </summary>
        public static string 可点击调整退款顺序 {
            get {
                return ResourceManager.GetString("可点击调整退款顺序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 可用时段 的本地化字符串。
        /// </summary>
        public static string 可用时段 {
            get {
                return ResourceManager.GetString("可用时段", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 可调整分类排序 的本地化字符串。
        /// </summary>
        public static string 可调整分类排序 {
            get {
                return ResourceManager.GetString("可调整分类排序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 右侧选择商品 的本地化字符串。
        /// </summary>
        public static string 右侧选择商品 {
            get {
                return ResourceManager.GetString("右侧选择商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 右视图 的本地化字符串。
        /// </summary>
        public static string 右视图 {
            get {
                return ResourceManager.GetString("右视图", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 合箱入库 的本地化字符串。
        /// </summary>
        public static string 合箱入库 {
            get {
                return ResourceManager.GetString("合箱入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 合箱出库 的本地化字符串。
        /// </summary>
        public static string 合箱出库 {
            get {
                return ResourceManager.GetString("合箱出库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 同步收银数据至 的本地化字符串。
        /// </summary>
        public static string 同步收银数据至 {
            get {
                return ResourceManager.GetString("同步收银数据至", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 名称首字母升序 的本地化字符串。
        /// </summary>
        public static string 名称首字母升序 {
            get {
                return ResourceManager.GetString("名称首字母升序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 名称首字母降序 的本地化字符串。
        /// </summary>
        public static string 名称首字母降序 {
            get {
                return ResourceManager.GetString("名称首字母降序", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 后视图 的本地化字符串。
        /// </summary>
        public static string 后视图 {
            get {
                return ResourceManager.GetString("后视图", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 向海马设备发送支付请求失败 的本地化字符串。
        /// </summary>
        public static string 向海马设备发送支付请求失败 {
            get {
                return ResourceManager.GetString("向海马设备发送支付请求失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 吗 的本地化字符串。
        /// </summary>
        public static string 吗 {
            get {
                return ResourceManager.GetString("吗", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 启动服务失败 的本地化字符串。
        /// </summary>
        public static string 启动服务失败 {
            get {
                return ResourceManager.GetString("启动服务失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 周一 的本地化字符串。
        /// </summary>
        public static string 周一 {
            get {
                return ResourceManager.GetString("周一", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 周三 的本地化字符串。
        /// </summary>
        public static string 周三 {
            get {
                return ResourceManager.GetString("周三", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 周二 的本地化字符串。
        /// </summary>
        public static string 周二 {
            get {
                return ResourceManager.GetString("周二", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 周五 的本地化字符串。
        /// </summary>
        public static string 周五 {
            get {
                return ResourceManager.GetString("周五", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 周六 的本地化字符串。
        /// </summary>
        public static string 周六 {
            get {
                return ResourceManager.GetString("周六", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 周四 的本地化字符串。
        /// </summary>
        public static string 周四 {
            get {
                return ResourceManager.GetString("周四", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 周日 的本地化字符串。
        /// </summary>
        public static string 周日 {
            get {
                return ResourceManager.GetString("周日", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 品名 的本地化字符串。
        /// </summary>
        public static string 品名 {
            get {
                return ResourceManager.GetString("品名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 品牌 的本地化字符串。
        /// </summary>
        public static string 品牌 {
            get {
                return ResourceManager.GetString("品牌", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 唤起 AI 商品识别 的本地化字符串。
        /// </summary>
        public static string 唤起_AI_商品识别 {
            get {
                return ResourceManager.GetString("唤起 AI 商品识别", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品 的本地化字符串。
        /// </summary>
        public static string 商品 {
            get {
                return ResourceManager.GetString("商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品下发 的本地化字符串。
        /// </summary>
        public static string 商品下发 {
            get {
                return ResourceManager.GetString("商品下发", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品不存在 的本地化字符串。
        /// </summary>
        public static string 商品不存在 {
            get {
                return ResourceManager.GetString("商品不存在", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品丢失 的本地化字符串。
        /// </summary>
        public static string 商品丢失 {
            get {
                return ResourceManager.GetString("商品丢失", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品入库成功 的本地化字符串。
        /// </summary>
        public static string 商品入库成功 {
            get {
                return ResourceManager.GetString("商品入库成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品入库成功 的本地化字符串。
        /// </summary>
        public static string 商品入库成功1 {
            get {
                return ResourceManager.GetString("商品入库成功1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品减数 的本地化字符串。
        /// </summary>
        public static string 商品减数 {
            get {
                return ResourceManager.GetString("商品减数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品出库成功 的本地化字符串。
        /// </summary>
        public static string 商品出库成功 {
            get {
                return ResourceManager.GetString("商品出库成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品单价 的本地化字符串。
        /// </summary>
        public static string 商品单价 {
            get {
                return ResourceManager.GetString("商品单价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品原价 的本地化字符串。
        /// </summary>
        public static string 商品原价 {
            get {
                return ResourceManager.GetString("商品原价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品名称不能为空 的本地化字符串。
        /// </summary>
        public static string 商品名称不能为空 {
            get {
                return ResourceManager.GetString("商品名称不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品对账 的本地化字符串。
        /// </summary>
        public static string 商品对账 {
            get {
                return ResourceManager.GetString("商品对账", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品已创建请勿重复添加 的本地化字符串。
        /// </summary>
        public static string 商品已创建请勿重复添加 {
            get {
                return ResourceManager.GetString("商品已创建请勿重复添加", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品库存 的本地化字符串。
        /// </summary>
        public static string 商品库存 {
            get {
                return ResourceManager.GetString("商品库存", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品废弃成功 的本地化字符串。
        /// </summary>
        public static string 商品废弃成功 {
            get {
                return ResourceManager.GetString("商品废弃成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品批量废弃成功 的本地化字符串。
        /// </summary>
        public static string 商品批量废弃成功 {
            get {
                return ResourceManager.GetString("商品批量废弃成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品折扣 的本地化字符串。
        /// </summary>
        public static string 商品折扣 {
            get {
                return ResourceManager.GetString("商品折扣", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品损坏 的本地化字符串。
        /// </summary>
        public static string 商品损坏 {
            get {
                return ResourceManager.GetString("商品损坏", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品改价 的本地化字符串。
        /// </summary>
        public static string 商品改价 {
            get {
                return ResourceManager.GetString("商品改价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品改数 的本地化字符串。
        /// </summary>
        public static string 商品改数 {
            get {
                return ResourceManager.GetString("商品改数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品条码最少要有5位 的本地化字符串。
        /// </summary>
        public static string 商品条码最少要有5位 {
            get {
                return ResourceManager.GetString("商品条码最少要有5位", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品条码最少要有7位 的本地化字符串。
        /// </summary>
        public static string 商品条码最少要有7位 {
            get {
                return ResourceManager.GetString("商品条码最少要有7位", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品条码重复 的本地化字符串。
        /// </summary>
        public static string 商品条码重复 {
            get {
                return ResourceManager.GetString("商品条码重复", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品标价牌 的本地化字符串。
        /// </summary>
        public static string 商品标价牌 {
            get {
                return ResourceManager.GetString("商品标价牌", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品标价牌模板 的本地化字符串。
        /// </summary>
        public static string 商品标价牌模板 {
            get {
                return ResourceManager.GetString("商品标价牌模板", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品标签 的本地化字符串。
        /// </summary>
        public static string 商品标签 {
            get {
                return ResourceManager.GetString("商品标签", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品添数 的本地化字符串。
        /// </summary>
        public static string 商品添数 {
            get {
                return ResourceManager.GetString("商品添数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品盘点 的本地化字符串。
        /// </summary>
        public static string 商品盘点 {
            get {
                return ResourceManager.GetString("商品盘点", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品盘点成功 的本地化字符串。
        /// </summary>
        public static string 商品盘点成功 {
            get {
                return ResourceManager.GetString("商品盘点成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品质量问题 的本地化字符串。
        /// </summary>
        public static string 商品质量问题 {
            get {
                return ResourceManager.GetString("商品质量问题", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品过期 的本地化字符串。
        /// </summary>
        public static string 商品过期 {
            get {
                return ResourceManager.GetString("商品过期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品重量不能为0 的本地化字符串。
        /// </summary>
        public static string 商品重量不能为0 {
            get {
                return ResourceManager.GetString("商品重量不能为0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商品预警设置成功 的本地化字符串。
        /// </summary>
        public static string 商品预警设置成功 {
            get {
                return ResourceManager.GetString("商品预警设置成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商家主动取消订单 的本地化字符串。
        /// </summary>
        public static string 商家主动取消订单 {
            get {
                return ResourceManager.GetString("商家主动取消订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商家确认收款 的本地化字符串。
        /// </summary>
        public static string 商家确认收款 {
            get {
                return ResourceManager.GetString("商家确认收款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商户手机号为空，请检查是否填写 的本地化字符串。
        /// </summary>
        public static string 商户手机号为空请检查是否填写 {
            get {
                return ResourceManager.GetString("商户手机号为空请检查是否填写", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商盛 的本地化字符串。
        /// </summary>
        public static string 商盛 {
            get {
                return ResourceManager.GetString("商盛", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 商米 的本地化字符串。
        /// </summary>
        public static string 商米 {
            get {
                return ResourceManager.GetString("商米", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 团购 的本地化字符串。
        /// </summary>
        public static string 团购 {
            get {
                return ResourceManager.GetString("团购", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 团购核销 的本地化字符串。
        /// </summary>
        public static string 团购核销 {
            get {
                return ResourceManager.GetString("团购核销", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 图像捕获失败 的本地化字符串。
        /// </summary>
        public static string 图像捕获失败 {
            get {
                return ResourceManager.GetString("图像捕获失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 图片上传中 的本地化字符串。
        /// </summary>
        public static string 图片上传中 {
            get {
                return ResourceManager.GetString("图片上传中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 图片上传失败 的本地化字符串。
        /// </summary>
        public static string 图片上传失败 {
            get {
                return ResourceManager.GetString("图片上传失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 基础设置 的本地化字符串。
        /// </summary>
        public static string 基础设置 {
            get {
                return ResourceManager.GetString("基础设置", resourceCulture);
            }
        }
    }
}
