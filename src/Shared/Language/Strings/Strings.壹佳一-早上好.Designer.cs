#pragma warning disable 1591

namespace Shared.Language.Strings {
    /// <summary>
    ///   强类型资源类，用于查找本地化字符串等。
    /// </summary>
    public partial class Strings {
        
        /// <summary>
        ///   查找类似 壹佳一 的本地化字符串。
        /// </summary>
        public static string 壹佳一 {
            get {
                return ResourceManager.GetString("壹佳一", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 复制内容失败 的本地化字符串。
        /// </summary>
        public static string 复制内容失败 {
            get {
                return ResourceManager.GetString("复制内容失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 复制成功 的本地化字符串。
        /// </summary>
        public static string 复制成功 {
            get {
                return ResourceManager.GetString("复制成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 多个商品 的本地化字符串。
        /// </summary>
        public static string 多个商品 {
            get {
                return ResourceManager.GetString("多个商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 多规格 的本地化字符串。
        /// </summary>
        public static string 多规格 {
            get {
                return ResourceManager.GetString("多规格", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 多规格关系已删除 的本地化字符串。
        /// </summary>
        public static string 多规格关系已删除 {
            get {
                return ResourceManager.GetString("多规格关系已删除", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 天 的本地化字符串。
        /// </summary>
        public static string 天 {
            get {
                return ResourceManager.GetString("天", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 天发起预警 的本地化字符串。
        /// </summary>
        public static string 天发起预警 {
            get {
                return ResourceManager.GetString("天发起预警", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 失败 的本地化字符串。
        /// </summary>
        public static string 失败 {
            get {
                return ResourceManager.GetString("失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如何使用识别学习 的本地化字符串。
        /// </summary>
        public static string 如何使用识别学习 {
            get {
                return ResourceManager.GetString("如何使用识别学习", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如何使用识别学习 的本地化字符串。
        /// </summary>
        public static string 如何使用识别学习1 {
            get {
                return ResourceManager.GetString("如何使用识别学习1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如何创建/管理促销活动 的本地化字符串。
        /// </summary>
        public static string 如何创建_管理促销活动 {
            get {
                return ResourceManager.GetString("如何创建/管理促销活动", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如何创建促销活动 的本地化字符串。
        /// </summary>
        public static string 如何创建促销活动 {
            get {
                return ResourceManager.GetString("如何创建促销活动", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 如何添加管理促销活动 的本地化字符串。
        /// </summary>
        public static string 如何添加管理促销活动 {
            get {
                return ResourceManager.GetString("如何添加管理促销活动", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 子分类名称 的本地化字符串。
        /// </summary>
        public static string 子分类名称 {
            get {
                return ResourceManager.GetString("子分类名称", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 存在商品关系 的本地化字符串。
        /// </summary>
        public static string 存在商品关系 {
            get {
                return ResourceManager.GetString("存在商品关系", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 存在商品库存不足已移除 的本地化字符串。
        /// </summary>
        public static string 存在商品库存不足已移除 {
            get {
                return ResourceManager.GetString("存在商品库存不足已移除", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 季度盘点 的本地化字符串。
        /// </summary>
        public static string 季度盘点 {
            get {
                return ResourceManager.GetString("季度盘点", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 学习失败 的本地化字符串。
        /// </summary>
        public static string 学习失败 {
            get {
                return ResourceManager.GetString("学习失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 学习成功 的本地化字符串。
        /// </summary>
        public static string 学习成功 {
            get {
                return ResourceManager.GetString("学习成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 学习次数 的本地化字符串。
        /// </summary>
        public static string 学习次数 {
            get {
                return ResourceManager.GetString("学习次数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 安全库存 的本地化字符串。
        /// </summary>
        public static string 安全库存 {
            get {
                return ResourceManager.GetString("安全库存", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 实收金额不能小于应收金额 的本地化字符串。
        /// </summary>
        public static string 实收金额不能小于应收金额 {
            get {
                return ResourceManager.GetString("实收金额不能小于应收金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 实时库存 的本地化字符串。
        /// </summary>
        public static string 实时库存 {
            get {
                return ResourceManager.GetString("实时库存", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 审核中 的本地化字符串。
        /// </summary>
        public static string 审核中 {
            get {
                return ResourceManager.GetString("审核中", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 审核中 的本地化字符串。
        /// </summary>
        public static string 审核中1 {
            get {
                return ResourceManager.GetString("审核中1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 审核人 的本地化字符串。
        /// </summary>
        public static string 审核人 {
            get {
                return ResourceManager.GetString("审核人", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 审核失败 的本地化字符串。
        /// </summary>
        public static string 审核失败 {
            get {
                return ResourceManager.GetString("审核失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 容大 的本地化字符串。
        /// </summary>
        public static string 容大 {
            get {
                return ResourceManager.GetString("容大", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入内容有误请确认 的本地化字符串。
        /// </summary>
        public static string 导入内容有误请确认 {
            get {
                return ResourceManager.GetString("导入内容有误请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入成功 的本地化字符串。
        /// </summary>
        public static string 导入成功 {
            get {
                return ResourceManager.GetString("导入成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导入文件内容为空请确认 的本地化字符串。
        /// </summary>
        public static string 导入文件内容为空请确认 {
            get {
                return ResourceManager.GetString("导入文件内容为空请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导出成功 的本地化字符串。
        /// </summary>
        public static string 导出成功 {
            get {
                return ResourceManager.GetString("导出成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 导致以下优惠失效 的本地化字符串。
        /// </summary>
        public static string 导致以下优惠失效 {
            get {
                return ResourceManager.GetString("导致以下优惠失效", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 小票打印开关已关请确认 的本地化字符串。
        /// </summary>
        public static string 小票打印开关已关请确认 {
            get {
                return ResourceManager.GetString("小票打印开关已关请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 小票打印机 的本地化字符串。
        /// </summary>
        public static string 小票打印机 {
            get {
                return ResourceManager.GetString("小票打印机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 小程序支付 的本地化字符串。
        /// </summary>
        public static string 小程序支付 {
            get {
                return ResourceManager.GetString("小程序支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 小计 的本地化字符串。
        /// </summary>
        public static string 小计 {
            get {
                return ResourceManager.GetString("小计", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 尝试连接 的本地化字符串。
        /// </summary>
        public static string 尝试连接 {
            get {
                return ResourceManager.GetString("尝试连接", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 展开明细 的本地化字符串。
        /// </summary>
        public static string 展开明细 {
            get {
                return ResourceManager.GetString("展开明细", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 展示 的本地化字符串。
        /// </summary>
        public static string 展示 {
            get {
                return ResourceManager.GetString("展示", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 左视图 的本地化字符串。
        /// </summary>
        public static string 左视图 {
            get {
                return ResourceManager.GetString("左视图", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 差异金额 的本地化字符串。
        /// </summary>
        public static string 差异金额 {
            get {
                return ResourceManager.GetString("差异金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已上架 的本地化字符串。
        /// </summary>
        public static string 已上架 {
            get {
                return ResourceManager.GetString("已上架", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已下架 的本地化字符串。
        /// </summary>
        public static string 已下架 {
            get {
                return ResourceManager.GetString("已下架", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已停用 的本地化字符串。
        /// </summary>
        public static string 已停用 {
            get {
                return ResourceManager.GetString("已停用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已关闭自动传秤 的本地化字符串。
        /// </summary>
        public static string 已关闭自动传秤 {
            get {
                return ResourceManager.GetString("已关闭自动传秤", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已到期 的本地化字符串。
        /// </summary>
        public static string 已到期 {
            get {
                return ResourceManager.GetString("已到期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已发送了开钱箱指令 的本地化字符串。
        /// </summary>
        public static string 已发送了开钱箱指令 {
            get {
                return ResourceManager.GetString("已发送了开钱箱指令", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已取消 的本地化字符串。
        /// </summary>
        public static string 已取消 {
            get {
                return ResourceManager.GetString("已取消", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已向客显发送了：54321请查看是否正常显示 的本地化字符串。
        /// </summary>
        public static string 已向客显发送了54321请查看是否正常显示 {
            get {
                return ResourceManager.GetString("已向客显发送了54321请查看是否正常显示", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已向打印机发送了打印作业 的本地化字符串。
        /// </summary>
        public static string 已向打印机发送了打印作业 {
            get {
                return ResourceManager.GetString("已向打印机发送了打印作业", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已启用 的本地化字符串。
        /// </summary>
        public static string 已启用 {
            get {
                return ResourceManager.GetString("已启用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已开启自动传秤 的本地化字符串。
        /// </summary>
        public static string 已开启自动传秤 {
            get {
                return ResourceManager.GetString("已开启自动传秤", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已恢复默认设置 的本地化字符串。
        /// </summary>
        public static string 已恢复默认设置 {
            get {
                return ResourceManager.GetString("已恢复默认设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已批量新增 的本地化字符串。
        /// </summary>
        public static string 已批量新增 {
            get {
                return ResourceManager.GetString("已批量新增", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已批量新增1个商品 的本地化字符串。
        /// </summary>
        public static string 已批量新增个商品 {
            get {
                return ResourceManager.GetString("已批量新增个商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已收为离线订单 的本地化字符串。
        /// </summary>
        public static string 已收为离线订单 {
            get {
                return ResourceManager.GetString("已收为离线订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已离线 的本地化字符串。
        /// </summary>
        public static string 已离线 {
            get {
                return ResourceManager.GetString("已离线", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已自动使用推荐优惠 的本地化字符串。
        /// </summary>
        public static string 已自动使用推荐优惠 {
            get {
                return ResourceManager.GetString("已自动使用推荐优惠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已超收金额请先撤销部分已收金额 的本地化字符串。
        /// </summary>
        public static string 已超收金额请先撤销部分已收金额 {
            get {
                return ResourceManager.GetString("已超收金额请先撤销部分已收金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已达到最大学习次数（20次），无法继续学习 的本地化字符串。
        /// </summary>
        public static string 已达到最大学习次数20次无法继续学习 {
            get {
                return ResourceManager.GetString("已达到最大学习次数20次无法继续学习", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已过期 的本地化字符串。
        /// </summary>
        public static string 已过期 {
            get {
                return ResourceManager.GetString("已过期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已进入离线收银模式 的本地化字符串。
        /// </summary>
        public static string 已进入离线收银模式 {
            get {
                return ResourceManager.GetString("已进入离线收银模式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已连接 的本地化字符串。
        /// </summary>
        public static string 已连接 {
            get {
                return ResourceManager.GetString("已连接", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已连接 的本地化字符串。
        /// </summary>
        public static string 已连接1 {
            get {
                return ResourceManager.GetString("已连接1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 (已连接) 的本地化字符串。
        /// </summary>
        public static string 已连接括号 {
            get {
                return ResourceManager.GetString("已连接括号", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已连接) 的本地化字符串。
        /// </summary>
        public static string 已连接括号1 {
            get {
                return ResourceManager.GetString("已连接括号1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已选{X}份 的本地化字符串。
        /// </summary>
        public static string 已选X份 {
            get {
                return ResourceManager.GetString("已选X份", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 已选满，请删减后再加 的本地化字符串。
        /// </summary>
        public static string 已选满请删减后再加 {
            get {
                return ResourceManager.GetString("已选满请删减后再加", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 平均进货价 的本地化字符串。
        /// </summary>
        public static string 平均进货价 {
            get {
                return ResourceManager.GetString("平均进货价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 平均进货单价 的本地化字符串。
        /// </summary>
        public static string 平均进货单价 {
            get {
                return ResourceManager.GetString("平均进货单价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 年 的本地化字符串。
        /// </summary>
        public static string 年 {
            get {
                return ResourceManager.GetString("年", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 年 的本地化字符串。
        /// </summary>
        public static string 年1 {
            get {
                return ResourceManager.GetString("年1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 年度盘点 的本地化字符串。
        /// </summary>
        public static string 年度盘点 {
            get {
                return ResourceManager.GetString("年度盘点", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 并口参数 的本地化字符串。
        /// </summary>
        public static string 并口参数 {
            get {
                return ResourceManager.GetString("并口参数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 库存 的本地化字符串。
        /// </summary>
        public static string 库存 {
            get {
                return ResourceManager.GetString("库存", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 库存不足 的本地化字符串。
        /// </summary>
        public static string 库存不足 {
            get {
                return ResourceManager.GetString("库存不足", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 库存数量不足 的本地化字符串。
        /// </summary>
        public static string 库存数量不足 {
            get {
                return ResourceManager.GetString("库存数量不足", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 库存设置 的本地化字符串。
        /// </summary>
        public static string 库存设置 {
            get {
                return ResourceManager.GetString("库存设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 应收金额为 0 无法支付 的本地化字符串。
        /// </summary>
        public static string 应收金额为_0_无法支付 {
            get {
                return ResourceManager.GetString("应收金额为 0 无法支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 底部不带称重 的本地化字符串。
        /// </summary>
        public static string 底部不带称重 {
            get {
                return ResourceManager.GetString("底部不带称重", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 底部带称重 的本地化字符串。
        /// </summary>
        public static string 底部带称重 {
            get {
                return ResourceManager.GetString("底部带称重", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 店铺名 的本地化字符串。
        /// </summary>
        public static string 店铺名 {
            get {
                return ResourceManager.GetString("店铺名", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 店铺名称 的本地化字符串。
        /// </summary>
        public static string 店铺名称 {
            get {
                return ResourceManager.GetString("店铺名称", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 废弃失败 的本地化字符串。
        /// </summary>
        public static string 废弃失败 {
            get {
                return ResourceManager.GetString("废弃失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 废弃损耗 的本地化字符串。
        /// </summary>
        public static string 废弃损耗 {
            get {
                return ResourceManager.GetString("废弃损耗", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 废弃损耗单 的本地化字符串。
        /// </summary>
        public static string 废弃损耗单 {
            get {
                return ResourceManager.GetString("废弃损耗单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开 的本地化字符串。
        /// </summary>
        public static string 开 {
            get {
                return ResourceManager.GetString("开", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开始时间不能大于结束时间 的本地化字符串。
        /// </summary>
        public static string 开始时间不能大于结束时间 {
            get {
                return ResourceManager.GetString("开始时间不能大于结束时间", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 开钱箱 的本地化字符串。
        /// </summary>
        public static string 开钱箱 {
            get {
                return ResourceManager.GetString("开钱箱", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前为试用状态 的本地化字符串。
        /// </summary>
        public static string 当前为试用状态 {
            get {
                return ResourceManager.GetString("当前为试用状态", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前只支持txt文档请确认 的本地化字符串。
        /// </summary>
        public static string 当前只支持txt文档请确认 {
            get {
                return ResourceManager.GetString("当前只支持txt文档请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前可用积分为0请确认 的本地化字符串。
        /// </summary>
        public static string 当前可用积分为0请确认 {
            get {
                return ResourceManager.GetString("当前可用积分为0请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前商品条码不存在 的本地化字符串。
        /// </summary>
        public static string 当前商品条码不存在 {
            get {
                return ResourceManager.GetString("当前商品条码不存在", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前处于离线收银模式，无法使用该功能 的本地化字符串。
        /// </summary>
        public static string 当前处于离线收银模式无法使用该功能 {
            get {
                return ResourceManager.GetString("当前处于离线收银模式无法使用该功能", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前已录入了商品不允许快速付款 的本地化字符串。
        /// </summary>
        public static string 当前已录入了商品不允许快速付款 {
            get {
                return ResourceManager.GetString("当前已录入了商品不允许快速付款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前支付方式后台未开启 的本地化字符串。
        /// </summary>
        public static string 当前支付方式后台未开启 {
            get {
                return ResourceManager.GetString("当前支付方式后台未开启", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前无数据 的本地化字符串。
        /// </summary>
        public static string 当前无数据 {
            get {
                return ResourceManager.GetString("当前无数据", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前无模板 的本地化字符串。
        /// </summary>
        public static string 当前无模板 {
            get {
                return ResourceManager.GetString("当前无模板", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前无需自动生成PLU码 的本地化字符串。
        /// </summary>
        public static string 当前无需自动生成PLU码 {
            get {
                return ResourceManager.GetString("当前无需自动生成PLU码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前模板名称已存在请确认 的本地化字符串。
        /// </summary>
        public static string 当前模板名称已存在请确认 {
            get {
                return ResourceManager.GetString("当前模板名称已存在请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前网络不稳定建议使用离线收银模式 的本地化字符串。
        /// </summary>
        public static string 当前网络不稳定建议使用离线收银模式 {
            get {
                return ResourceManager.GetString("当前网络不稳定建议使用离线收银模式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前订单存在多笔支付方式 的本地化字符串。
        /// </summary>
        public static string 当前订单存在多笔支付方式 {
            get {
                return ResourceManager.GetString("当前订单存在多笔支付方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前订单已退款请勿重复操作 的本地化字符串。
        /// </summary>
        public static string 当前订单已退款请勿重复操作 {
            get {
                return ResourceManager.GetString("当前订单已退款请勿重复操作", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前设备 的本地化字符串。
        /// </summary>
        public static string 当前设备 {
            get {
                return ResourceManager.GetString("当前设备", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 待付 的本地化字符串。
        /// </summary>
        public static string 待付 {
            get {
                return ResourceManager.GetString("待付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 待复制内容为空 的本地化字符串。
        /// </summary>
        public static string 待复制内容为空 {
            get {
                return ResourceManager.GetString("待复制内容为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 待收 的本地化字符串。
        /// </summary>
        public static string 待收 {
            get {
                return ResourceManager.GetString("待收", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 待收款 的本地化字符串。
        /// </summary>
        public static string 待收款 {
            get {
                return ResourceManager.GetString("待收款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 待补货 的本地化字符串。
        /// </summary>
        public static string 待补货 {
            get {
                return ResourceManager.GetString("待补货", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 微信 的本地化字符串。
        /// </summary>
        public static string 微信 {
            get {
                return ResourceManager.GetString("微信", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 微商店交班 的本地化字符串。
        /// </summary>
        public static string 微商店交班 {
            get {
                return ResourceManager.GetString("微商店交班", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 快速收银 的本地化字符串。
        /// </summary>
        public static string 快速收银 {
            get {
                return ResourceManager.GetString("快速收银", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 快速调价 的本地化字符串。
        /// </summary>
        public static string 快速调价 {
            get {
                return ResourceManager.GetString("快速调价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 思普瑞特 的本地化字符串。
        /// </summary>
        public static string 思普瑞特 {
            get {
                return ResourceManager.GetString("思普瑞特", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 总价 的本地化字符串。
        /// </summary>
        public static string 总价 {
            get {
                return ResourceManager.GetString("总价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 总价最大支持 的本地化字符串。
        /// </summary>
        public static string 总价最大支持 {
            get {
                return ResourceManager.GetString("总价最大支持", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 总笔数 的本地化字符串。
        /// </summary>
        public static string 总笔数 {
            get {
                return ResourceManager.GetString("总笔数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 总金额不可超过应收金额 的本地化字符串。
        /// </summary>
        public static string 总金额不可超过应收金额 {
            get {
                return ResourceManager.GetString("总金额不可超过应收金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您可前往小程序或后台进行添加 的本地化字符串。
        /// </summary>
        public static string 您可前往小程序或后台进行添加 {
            get {
                return ResourceManager.GetString("您可前往小程序或后台进行添加", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您提交的入网资料已驳回 的本地化字符串。
        /// </summary>
        public static string 您提交的入网资料已驳回 {
            get {
                return ResourceManager.GetString("您提交的入网资料已驳回", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您未完成入网请扫码查看审核状态 的本地化字符串。
        /// </summary>
        public static string 您未完成入网请扫码查看审核状态 {
            get {
                return ResourceManager.GetString("您未完成入网请扫码查看审核状态", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 您未完成入网请继续提交资料 的本地化字符串。
        /// </summary>
        public static string 您未完成入网请继续提交资料 {
            get {
                return ResourceManager.GetString("您未完成入网请继续提交资料", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 慧徕店 的本地化字符串。
        /// </summary>
        public static string 慧徕店 {
            get {
                return ResourceManager.GetString("慧徕店", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 手动出入库 的本地化字符串。
        /// </summary>
        public static string 手动出入库 {
            get {
                return ResourceManager.GetString("手动出入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 手动添加 的本地化字符串。
        /// </summary>
        public static string 手动添加 {
            get {
                return ResourceManager.GetString("手动添加", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 手持收银 的本地化字符串。
        /// </summary>
        public static string 手持收银 {
            get {
                return ResourceManager.GetString("手持收银", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 手机号不能为空 的本地化字符串。
        /// </summary>
        public static string 手机号不能为空 {
            get {
                return ResourceManager.GetString("手机号不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 手机号会员码会员号会员卡号不能为空 的本地化字符串。
        /// </summary>
        public static string 手机号会员码会员号会员卡号不能为空 {
            get {
                return ResourceManager.GetString("手机号会员码会员号会员卡号不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印价签 的本地化字符串。
        /// </summary>
        public static string 打印价签 {
            get {
                return ResourceManager.GetString("打印价签", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印入库单 的本地化字符串。
        /// </summary>
        public static string 打印入库单 {
            get {
                return ResourceManager.GetString("打印入库单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印完成 的本地化字符串。
        /// </summary>
        public static string 打印完成 {
            get {
                return ResourceManager.GetString("打印完成", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印时间 的本地化字符串。
        /// </summary>
        public static string 打印时间 {
            get {
                return ResourceManager.GetString("打印时间", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印标签 的本地化字符串。
        /// </summary>
        public static string 打印标签 {
            get {
                return ResourceManager.GetString("打印标签", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印退货单 的本地化字符串。
        /// </summary>
        public static string 打印退货单 {
            get {
                return ResourceManager.GetString("打印退货单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 打印预包装标签 的本地化字符串。
        /// </summary>
        public static string 打印预包装标签 {
            get {
                return ResourceManager.GetString("打印预包装标签", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 托利多 的本地化字符串。
        /// </summary>
        public static string 托利多 {
            get {
                return ResourceManager.GetString("托利多", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 托利多大字款 的本地化字符串。
        /// </summary>
        public static string 托利多大字款 {
            get {
                return ResourceManager.GetString("托利多大字款", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扣减 的本地化字符串。
        /// </summary>
        public static string 扣减 {
            get {
                return ResourceManager.GetString("扣减", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫呗 的本地化字符串。
        /// </summary>
        public static string 扫呗 {
            get {
                return ResourceManager.GetString("扫呗", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫呗校园通 的本地化字符串。
        /// </summary>
        public static string 扫呗校园通 {
            get {
                return ResourceManager.GetString("扫呗校园通", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫商品条码 的本地化字符串。
        /// </summary>
        public static string 扫商品条码 {
            get {
                return ResourceManager.GetString("扫商品条码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫码 的本地化字符串。
        /// </summary>
        public static string 扫码 {
            get {
                return ResourceManager.GetString("扫码", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫码支付 的本地化字符串。
        /// </summary>
        public static string 扫码支付 {
            get {
                return ResourceManager.GetString("扫码支付", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫码支付 的本地化字符串。
        /// </summary>
        public static string 扫码支付1 {
            get {
                return ResourceManager.GetString("扫码支付1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫码支付和碰一碰不可同时使用 的本地化字符串。
        /// </summary>
        public static string 扫码支付和碰一碰不可同时使用 {
            get {
                return ResourceManager.GetString("扫码支付和碰一碰不可同时使用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫码支付和离线码支付不可同时使用 的本地化字符串。
        /// </summary>
        public static string 扫码支付和离线码支付不可同时使用 {
            get {
                return ResourceManager.GetString("扫码支付和离线码支付不可同时使用", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫码直接加购为主 的本地化字符串。
        /// </summary>
        public static string 扫码直接加购为主 {
            get {
                return ResourceManager.GetString("扫码直接加购为主", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫码重新提交入网资料 的本地化字符串。
        /// </summary>
        public static string 扫码重新提交入网资料 {
            get {
                return ResourceManager.GetString("扫码重新提交入网资料", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 扫码领取享会员权益 的本地化字符串。
        /// </summary>
        public static string 扫码领取享会员权益 {
            get {
                return ResourceManager.GetString("扫码领取享会员权益", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批次剩余库存不足 的本地化字符串。
        /// </summary>
        public static string 批次剩余库存不足 {
            get {
                return ResourceManager.GetString("批次剩余库存不足", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批次号为空 的本地化字符串。
        /// </summary>
        public static string 批次号为空 {
            get {
                return ResourceManager.GetString("批次号为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批量入库 的本地化字符串。
        /// </summary>
        public static string 批量入库 {
            get {
                return ResourceManager.GetString("批量入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批量出库 的本地化字符串。
        /// </summary>
        public static string 批量出库 {
            get {
                return ResourceManager.GetString("批量出库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批量废弃 的本地化字符串。
        /// </summary>
        public static string 批量废弃 {
            get {
                return ResourceManager.GetString("批量废弃", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批量打印数量 的本地化字符串。
        /// </summary>
        public static string 批量打印数量 {
            get {
                return ResourceManager.GetString("批量打印数量", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 批量盘点 的本地化字符串。
        /// </summary>
        public static string 批量盘点 {
            get {
                return ResourceManager.GetString("批量盘点", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 找零 的本地化字符串。
        /// </summary>
        public static string 找零 {
            get {
                return ResourceManager.GetString("找零", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 找零金额 的本地化字符串。
        /// </summary>
        public static string 找零金额 {
            get {
                return ResourceManager.GetString("找零金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 找零金额不能超过或等于100元 的本地化字符串。
        /// </summary>
        public static string 找零金额不能超过或等于100元 {
            get {
                return ResourceManager.GetString("找零金额不能超过或等于100元", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 抖音 的本地化字符串。
        /// </summary>
        public static string 抖音 {
            get {
                return ResourceManager.GetString("抖音", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 抖音团购 的本地化字符串。
        /// </summary>
        public static string 抖音团购 {
            get {
                return ResourceManager.GetString("抖音团购", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折 的本地化字符串。
        /// </summary>
        public static string 折 {
            get {
                return ResourceManager.GetString("折", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣 的本地化字符串。
        /// </summary>
        public static string 折扣 {
            get {
                return ResourceManager.GetString("折扣", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣不能低于最大折扣 的本地化字符串。
        /// </summary>
        public static string 折扣不能低于最大折扣 {
            get {
                return ResourceManager.GetString("折扣不能低于最大折扣", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 折扣值输入为空请确认 的本地化字符串。
        /// </summary>
        public static string 折扣值输入为空请确认 {
            get {
                return ResourceManager.GetString("折扣值输入为空请确认", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 抵扣 的本地化字符串。
        /// </summary>
        public static string 抵扣 {
            get {
                return ResourceManager.GetString("抵扣", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 抹分 的本地化字符串。
        /// </summary>
        public static string 抹分 {
            get {
                return ResourceManager.GetString("抹分", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 抹分优惠 的本地化字符串。
        /// </summary>
        public static string 抹分优惠 {
            get {
                return ResourceManager.GetString("抹分优惠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 抹角 的本地化字符串。
        /// </summary>
        public static string 抹角 {
            get {
                return ResourceManager.GetString("抹角", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 抹角优惠 的本地化字符串。
        /// </summary>
        public static string 抹角优惠 {
            get {
                return ResourceManager.GetString("抹角优惠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 拆箱入库 的本地化字符串。
        /// </summary>
        public static string 拆箱入库 {
            get {
                return ResourceManager.GetString("拆箱入库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 拆箱出库 的本地化字符串。
        /// </summary>
        public static string 拆箱出库 {
            get {
                return ResourceManager.GetString("拆箱出库", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 拒绝失败 的本地化字符串。
        /// </summary>
        public static string 拒绝失败 {
            get {
                return ResourceManager.GetString("拒绝失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 挂单 的本地化字符串。
        /// </summary>
        public static string 挂单 {
            get {
                return ResourceManager.GetString("挂单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 挂单/取单 的本地化字符串。
        /// </summary>
        public static string 挂单_取单 {
            get {
                return ResourceManager.GetString("挂单/取单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 挂单人 的本地化字符串。
        /// </summary>
        public static string 挂单人 {
            get {
                return ResourceManager.GetString("挂单人", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 按件数 的本地化字符串。
        /// </summary>
        public static string 按件数 {
            get {
                return ResourceManager.GetString("按件数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 按商品单位换算 的本地化字符串。
        /// </summary>
        public static string 按商品单位换算 {
            get {
                return ResourceManager.GetString("按商品单位换算", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 按金额 的本地化字符串。
        /// </summary>
        public static string 按金额 {
            get {
                return ResourceManager.GetString("按金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 排 的本地化字符串。
        /// </summary>
        public static string 排 {
            get {
                return ResourceManager.GetString("排", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 接单 的本地化字符串。
        /// </summary>
        public static string 接单 {
            get {
                return ResourceManager.GetString("接单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 搜索结果 的本地化字符串。
        /// </summary>
        public static string 搜索结果 {
            get {
                return ResourceManager.GetString("搜索结果", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 撤销 的本地化字符串。
        /// </summary>
        public static string 撤销 {
            get {
                return ResourceManager.GetString("撤销", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作中... 的本地化字符串。
        /// </summary>
        public static string 操作中___ {
            get {
                return ResourceManager.GetString("操作中...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作失败 的本地化字符串。
        /// </summary>
        public static string 操作失败 {
            get {
                return ResourceManager.GetString("操作失败", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 操作成功 的本地化字符串。
        /// </summary>
        public static string 操作成功 {
            get {
                return ResourceManager.GetString("操作成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付信息 的本地化字符串。
        /// </summary>
        public static string 支付信息 {
            get {
                return ResourceManager.GetString("支付信息", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付宝 的本地化字符串。
        /// </summary>
        public static string 支付宝 {
            get {
                return ResourceManager.GetString("支付宝", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付成功 的本地化字符串。
        /// </summary>
        public static string 支付成功 {
            get {
                return ResourceManager.GetString("支付成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付方式 的本地化字符串。
        /// </summary>
        public static string 支付方式 {
            get {
                return ResourceManager.GetString("支付方式", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付方式不可重复 的本地化字符串。
        /// </summary>
        public static string 支付方式不可重复 {
            get {
                return ResourceManager.GetString("支付方式不可重复", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付方式不存在 的本地化字符串。
        /// </summary>
        public static string 支付方式不存在 {
            get {
                return ResourceManager.GetString("支付方式不存在", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付方式编号为空 的本地化字符串。
        /// </summary>
        public static string 支付方式编号为空 {
            get {
                return ResourceManager.GetString("支付方式编号为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付超时 的本地化字符串。
        /// </summary>
        public static string 支付超时 {
            get {
                return ResourceManager.GetString("支付超时", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付金额小于应收金额 的本地化字符串。
        /// </summary>
        public static string 支付金额小于应收金额 {
            get {
                return ResourceManager.GetString("支付金额小于应收金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支付金额超过应收金额 的本地化字符串。
        /// </summary>
        public static string 支付金额超过应收金额 {
            get {
                return ResourceManager.GetString("支付金额超过应收金额", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 支持{0}团购券 的本地化字符串。
        /// </summary>
        public static string 支持_0_团购券 {
            get {
                return ResourceManager.GetString("支持{0}团购券", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收款已完成请确认结账 的本地化字符串。
        /// </summary>
        public static string 收款已完成请确认结账 {
            get {
                return ResourceManager.GetString("收款已完成请确认结账", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收款成功 的本地化字符串。
        /// </summary>
        public static string 收款成功 {
            get {
                return ResourceManager.GetString("收款成功", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收款成功时自动打印小票 的本地化字符串。
        /// </summary>
        public static string 收款成功时自动打印小票 {
            get {
                return ResourceManager.GetString("收款成功时自动打印小票", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收款笔数 的本地化字符串。
        /// </summary>
        public static string 收款笔数 {
            get {
                return ResourceManager.GetString("收款笔数", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收款订单 的本地化字符串。
        /// </summary>
        public static string 收款订单 {
            get {
                return ResourceManager.GetString("收款订单", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收起明细 的本地化字符串。
        /// </summary>
        public static string 收起明细 {
            get {
                return ResourceManager.GetString("收起明细", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收银 的本地化字符串。
        /// </summary>
        public static string 收银 {
            get {
                return ResourceManager.GetString("收银", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收银员 的本地化字符串。
        /// </summary>
        public static string 收银员 {
            get {
                return ResourceManager.GetString("收银员", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收银小票打印机 的本地化字符串。
        /// </summary>
        public static string 收银小票打印机 {
            get {
                return ResourceManager.GetString("收银小票打印机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收银小票设置 的本地化字符串。
        /// </summary>
        public static string 收银小票设置 {
            get {
                return ResourceManager.GetString("收银小票设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收银机 的本地化字符串。
        /// </summary>
        public static string 收银机 {
            get {
                return ResourceManager.GetString("收银机", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收银终端 的本地化字符串。
        /// </summary>
        public static string 收银终端 {
            get {
                return ResourceManager.GetString("收银终端", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 收银设置 的本地化字符串。
        /// </summary>
        public static string 收银设置 {
            get {
                return ResourceManager.GetString("收银设置", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 改价 的本地化字符串。
        /// </summary>
        public static string 改价 {
            get {
                return ResourceManager.GetString("改价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 改价优惠 的本地化字符串。
        /// </summary>
        public static string 改价优惠 {
            get {
                return ResourceManager.GetString("改价优惠", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数据为空请重新选择 的本地化字符串。
        /// </summary>
        public static string 数据为空请重新选择 {
            get {
                return ResourceManager.GetString("数据为空请重新选择", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数据加载中... 的本地化字符串。
        /// </summary>
        public static string 数据加载中___ {
            get {
                return ResourceManager.GetString("数据加载中...", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数据同步 的本地化字符串。
        /// </summary>
        public static string 数据同步 {
            get {
                return ResourceManager.GetString("数据同步", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数据异常 的本地化字符串。
        /// </summary>
        public static string 数据异常 {
            get {
                return ResourceManager.GetString("数据异常", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数量不能为0 的本地化字符串。
        /// </summary>
        public static string 数量不能为0 {
            get {
                return ResourceManager.GetString("数量不能为0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数量必须大于0 的本地化字符串。
        /// </summary>
        public static string 数量必须大于0 {
            get {
                return ResourceManager.GetString("数量必须大于0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 数量最大支持 的本地化字符串。
        /// </summary>
        public static string 数量最大支持 {
            get {
                return ResourceManager.GetString("数量最大支持", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 整单减免 的本地化字符串。
        /// </summary>
        public static string 整单减免 {
            get {
                return ResourceManager.GetString("整单减免", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 整单备注 的本地化字符串。
        /// </summary>
        public static string 整单备注 {
            get {
                return ResourceManager.GetString("整单备注", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 整单打折 的本地化字符串。
        /// </summary>
        public static string 整单打折 {
            get {
                return ResourceManager.GetString("整单打折", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 整单改价 的本地化字符串。
        /// </summary>
        public static string 整单改价 {
            get {
                return ResourceManager.GetString("整单改价", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文件不存在 的本地化字符串。
        /// </summary>
        public static string 文件不存在 {
            get {
                return ResourceManager.GetString("文件不存在", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 斤 的本地化字符串。
        /// </summary>
        public static string 斤 {
            get {
                return ResourceManager.GetString("斤", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新北洋 的本地化字符串。
        /// </summary>
        public static string 新北洋 {
            get {
                return ResourceManager.GetString("新北洋", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新增分类 的本地化字符串。
        /// </summary>
        public static string 新增分类 {
            get {
                return ResourceManager.GetString("新增分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新增商品不能为空 的本地化字符串。
        /// </summary>
        public static string 新增商品不能为空 {
            get {
                return ResourceManager.GetString("新增商品不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新增子分类 的本地化字符串。
        /// </summary>
        public static string 新增子分类 {
            get {
                return ResourceManager.GetString("新增子分类", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新增成功1件商品 的本地化字符串。
        /// </summary>
        public static string 新增成功件商品 {
            get {
                return ResourceManager.GetString("新增成功件商品", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 新密码不能为空 的本地化字符串。
        /// </summary>
        public static string 新密码不能为空 {
            get {
                return ResourceManager.GetString("新密码不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无 的本地化字符串。
        /// </summary>
        public static string 无 {
            get {
                return ResourceManager.GetString("无", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无保质期 的本地化字符串。
        /// </summary>
        public static string 无保质期 {
            get {
                return ResourceManager.GetString("无保质期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无效条码秤品牌 的本地化字符串。
        /// </summary>
        public static string 无效条码秤品牌 {
            get {
                return ResourceManager.GetString("无效条码秤品牌", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无旋转 的本地化字符串。
        /// </summary>
        public static string 无旋转 {
            get {
                return ResourceManager.GetString("无旋转", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无法删除 的本地化字符串。
        /// </summary>
        public static string 无法删除 {
            get {
                return ResourceManager.GetString("无法删除", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无法连接海马设备 的本地化字符串。
        /// </summary>
        public static string 无法连接海马设备 {
            get {
                return ResourceManager.GetString("无法连接海马设备", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无生产日期 的本地化字符串。
        /// </summary>
        public static string 无生产日期 {
            get {
                return ResourceManager.GetString("无生产日期", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无订单数据 的本地化字符串。
        /// </summary>
        public static string 无订单数据 {
            get {
                return ResourceManager.GetString("无订单数据", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 无门槛 的本地化字符串。
        /// </summary>
        public static string 无门槛 {
            get {
                return ResourceManager.GetString("无门槛", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 日 的本地化字符串。
        /// </summary>
        public static string 日 {
            get {
                return ResourceManager.GetString("日", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 日常盘点 的本地化字符串。
        /// </summary>
        public static string 日常盘点 {
            get {
                return ResourceManager.GetString("日常盘点", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月-日-年（文字版） 的本地化字符串。
        /// </summary>
        public static string 日期格式_月日年_文字版 {
            get {
                return ResourceManager.GetString("日期格式_月日年_文字版", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月/日/年（文字版） 的本地化字符串。
        /// </summary>
        public static string 日期格式_月日年_文字版1 {
            get {
                return ResourceManager.GetString("日期格式_月日年_文字版1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月_日_年（文字版） 的本地化字符串。
        /// </summary>
        public static string 日期格式_月日年_文字版2 {
            get {
                return ResourceManager.GetString("日期格式_月日年_文字版2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月日年（无分隔） 的本地化字符串。
        /// </summary>
        public static string 日期格式_月日年_无分隔 {
            get {
                return ResourceManager.GetString("日期格式_月日年_无分隔", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 月-日-年（横杠分隔） 的本地化字符串。
        /// </summary>
        public static string 日期格式_月日年_横杠分隔 {
            get {
                return ResourceManager.GetString("日期格式_月日年_横杠分隔", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 旧密码不能为空 的本地化字符串。
        /// </summary>
        public static string 旧密码不能为空 {
            get {
                return ResourceManager.GetString("旧密码不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 早上好 的本地化字符串。
        /// </summary>
        public static string 早上好 {
            get {
                return ResourceManager.GetString("早上好", resourceCulture);
            }
        }
    }
}
