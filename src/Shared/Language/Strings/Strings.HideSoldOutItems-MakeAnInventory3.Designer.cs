namespace Shared.Language.Strings {
    public partial class Strings {
        /// <summary>
        ///搜索或者从列表里选择的时候要与上次一样，屏蔽下拉框
        /// </summary>
        public static string HideSoldOutItems {
            get {
                return ResourceManager.GetString("HideSoldOutItems", resourceCulture);
            }
        }
        
        /// <summary>
        ///  横向
        /// </summary>
        public static string Horizontal {
            get {
                return ResourceManager.GetString("Horizontal", resourceCulture);
            }
        }
        
        /// <summary>
        ///Host IP
        /// </summary>
        public static string HostIP {
            get {
                return ResourceManager.GetString("HostIP", resourceCulture);
            }
        }
        
        /// <summary>
        ///回车  键盘事件
        /// </summary>
        public static string HotKey {
            get {
                return ResourceManager.GetString("HotKey", resourceCulture);
            }
        }
        
        /// <summary>
        ///快捷键保存成功
        /// </summary>
        public static string HotkeySaveSuccess {
            get {
                return ResourceManager.GetString("HotkeySaveSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///热销商品(热销4)
        /// </summary>
        public static string HotSellProduct {
            get {
                return ResourceManager.GetString("HotSellProduct", resourceCulture);
            }
        }
        
        /// <summary>
        ///热销商品(类别)
        /// </summary>
        public static string HotSellProduct1 {
            get {
                return ResourceManager.GetString("HotSellProduct1", resourceCulture);
            }
        }
        
        /// <summary>
        ///热销商品(家居用品)
        /// </summary>
        public static string HotSellProduct2 {
            get {
                return ResourceManager.GetString("HotSellProduct2", resourceCulture);
            }
        }
        
        /// <summary>
        ///热销商品(母婴童品)
        /// </summary>
        public static string HotSellProduct3 {
            get {
                return ResourceManager.GetString("HotSellProduct3", resourceCulture);
            }
        }
        
        /// <summary>
        ///热销商品(办公文体)
        /// </summary>
        public static string HotSellProduct4 {
            get {
                return ResourceManager.GetString("HotSellProduct4", resourceCulture);
            }
        }
        
        /// <summary>
        ///热销商品(化妆工具)
        /// </summary>
        public static string HotSellProduct5 {
            get {
                return ResourceManager.GetString("HotSellProduct5", resourceCulture);
            }
        }
        
        /// <summary>
        ///Http请求错误
        /// </summary>
        public static string HttpRequestError {
            get {
                return ResourceManager.GetString("HttpRequestError", resourceCulture);
            }
        }
        
        /// <summary>
        ///会员充值手续费金额会计入当前班次营业款，会员充值时从顾客实付金额中扣除。
        ///确认开启？
        /// </summary>
        public static string hyczje_tiptext {
            get {
                return ResourceManager.GetString("hyczje_tiptext", resourceCulture);
            }
        }
        
        /// <summary>
        ///会员充值手续费比例
        /// </summary>
        public static string hyczskje {
            get {
                return ResourceManager.GetString("hyczskje", resourceCulture);
            }
        }
        
        /// <summary>
        ///副屏幕打开
        /// </summary>
        public static string ifSecondaryScreenEnabled {
            get {
                return ResourceManager.GetString("ifSecondaryScreenEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///定制收款机
        /// </summary>
        public static string Image_CustomizePay {
            get {
                return ResourceManager.GetString("Image_CustomizePay", resourceCulture);
            }
        }
        
        /// <summary>
        ///会员返利型界面
        /// </summary>
        public static string Image_MemberBack {
            get {
                return ResourceManager.GetString("Image_MemberBack", resourceCulture);
            }
        }
        
        /// <summary>
        ///会员积分型界面
        /// </summary>
        public static string Image_MemberJifen {
            get {
                return ResourceManager.GetString("Image_MemberJifen", resourceCulture);
            }
        }
        
        /// <summary>
        ///快捷收款模式配置1
        /// </summary>
        public static string Image_QuickPaymentSetting {
            get {
                return ResourceManager.GetString("Image_QuickPaymentSetting", resourceCulture);
            }
        }
        
        /// <summary>
        ///替换图片
        /// </summary>
        public static string ImageFile {
            get {
                return ResourceManager.GetString("ImageFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///图片上传失败
        /// </summary>
        public static string ImageUploadFail {
            get {
                return ResourceManager.GetString("ImageUploadFail", resourceCulture);
            }
        }
        
        /// <summary>
        ///图片上传中...
        /// </summary>
        public static string ImageUploading {
            get {
                return ResourceManager.GetString("ImageUploading", resourceCulture);
            }
        }
        
        /// <summary>
        ///导入商品
        /// </summary>
        public static string Import_Products {
            get {
                return ResourceManager.GetString("Import_Products", resourceCulture);
            }
        }
        
        /// <summary>
        ///点击下载单品导入模板，按照下载的模板中的单品信息（导入商品名称、款号、货号必填），保存后再通过单品导入将需要导入的商品进行导入
        /// </summary>
        public static string ImportProducts_Sentence1 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence1", resourceCulture);
            }
        }
        
        /// <summary>
        ///* 注：
        /// </summary>
        public static string ImportProducts_Sentence2 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence2", resourceCulture);
            }
        }
        
        /// <summary>
        ///1. 单品导入模板每次只能下单一门店的商品信息
        /// </summary>
        public static string ImportProducts_Sentence3 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence3", resourceCulture);
            }
        }
        
        /// <summary>
        ///2. 单品导入模板中涉及颜色、尺码等名称是系统之中名称，不能随意修改
        /// </summary>
        public static string ImportProducts_Sentence4 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence4", resourceCulture);
            }
        }
        
        /// <summary>
        ///3. 导入的商品信息仅是款号、商品名称、货号、颜色库存名称、所属类别、价格、促销价、会员价、尺码、尺码分组、商品描述、条形码16个必填字段中的信息，没有填写的信息系统则会自动匹配为零售宝中的默认信息
        /// </summary>
        public static string ImportProducts_Sentence5 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence5", resourceCulture);
            }
        }
        
        /// <summary>
        ///4. 导入的商品是否在门店中启用，还需要在本地商品资料中手动进行商品启用操作
        /// </summary>
        public static string ImportProducts_Sentence6 {
            get {
                return ResourceManager.GetString("ImportProducts_Sentence6", resourceCulture);
            }
        }
        
        /// <summary>
        ///导入的颜色名称，必须包含在零售宝系统里的颜色信息中了，否则不能正常导入；如果失败检查是否输入正确！
        ///其他的信息在后台维护好后点击导入！
        /// </summary>
        public static string ImportProductTip1 {
            get {
                return ResourceManager.GetString("ImportProductTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///导入完成查看成功和失败请至日志查看
        /// </summary>
        public static string ImportProductTip2 {
            get {
                return ResourceManager.GetString("ImportProductTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///最近30日
        /// </summary>
        public static string In_the_past_30_days {
            get {
                return ResourceManager.GetString("In_the_past_30_days", resourceCulture);
            }
        }
        
        /// <summary>
        ///最近7日
        /// </summary>
        public static string In_the_past_7_days {
            get {
                return ResourceManager.GetString("In_the_past_7_days", resourceCulture);
            }
        }
        
        /// <summary>
        ///最近90日
        /// </summary>
        public static string In_the_past_90_days {
            get {
                return ResourceManager.GetString("In_the_past_90_days", resourceCulture);
            }
        }
        
        /// <summary>
        ///入库
        /// </summary>
        public static string Inbound {
            get {
                return ResourceManager.GetString("Inbound", resourceCulture);
            }
        }
        
        /// <summary>
        ///入库分类：
        /// </summary>
        public static string InboundCategories {
            get {
                return ResourceManager.GetString("InboundCategories", resourceCulture);
            }
        }
        
        /// <summary>
        ///数量
        /// </summary>
        public static string InboundQuantity {
            get {
                return ResourceManager.GetString("InboundQuantity", resourceCulture);
            }
        }
        
        /// <summary>
        ///入库记录
        /// </summary>
        public static string InboundRecords {
            get {
                return ResourceManager.GetString("InboundRecords", resourceCulture);
            }
        }
        
        /// <summary>
        ///入库类型
        /// </summary>
        public static string InboundType {
            get {
                return ResourceManager.GetString("InboundType", resourceCulture);
            }
        }
        
        /// <summary>
        ///获取入库单记录失败
        /// </summary>
        public static string InCheckRecordsError {
            get {
                return ResourceManager.GetString("InCheckRecordsError", resourceCulture);
            }
        }
        
        /// <summary>
        ///包含
        /// </summary>
        public static string IncludedIn {
            get {
                return ResourceManager.GetString("IncludedIn", resourceCulture);
            }
        }
        
        /// <summary>
        ///初始化库存
        /// </summary>
        public static string InitialInventory {
            get {
                return ResourceManager.GetString("InitialInventory", resourceCulture);
            }
        }
        
        /// <summary>
        ///最大值不能为空
        /// </summary>
        public static string InputMaxAmount {
            get {
                return ResourceManager.GetString("InputMaxAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///最大值不能为空
        /// </summary>
        public static string InputMaxAmount_Simp {
            get {
                return ResourceManager.GetString("InputMaxAmount_Simp", resourceCulture);
            }
        }
        
        /// <summary>
        ///最小值不能为空
        /// </summary>
        public static string InputMinAmount {
            get {
                return ResourceManager.GetString("InputMinAmount", resourceCulture);
            }
        }
        
        /// <summary>
        ///最小值不能为空
        /// </summary>
        public static string InputMinAmount_Simp {
            get {
                return ResourceManager.GetString("InputMinAmount_Simp", resourceCulture);
            }
        }
        
        /// <summary>
        ///请输入单据号
        /// </summary>
        public static string InputOrderNo {
            get {
                return ResourceManager.GetString("InputOrderNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///安装KitchenCheckList.exe
        /// </summary>
        public static string Install_CheckList {
            get {
                return ResourceManager.GetString("Install_CheckList", resourceCulture);
            }
        }
        
        /// <summary>
        ///如果打印机没有使用网络线连接到这台电脑上，则需要手动创建打印机
        /// </summary>
        public static string Install_DevicePrinter {
            get {
                return ResourceManager.GetString("Install_DevicePrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///下面两个程序如果没有则点击下载地址进行自动下载
        /// </summary>
        public static string Install_DownloadTip {
            get {
                return ResourceManager.GetString("Install_DownloadTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///1.安装小票后厨打印环境
        /// </summary>
        public static string Install_Step1 {
            get {
                return ResourceManager.GetString("Install_Step1", resourceCulture);
            }
        }
        
        /// <summary>
        ///2.如果小票打印机没有
        /// </summary>
        public static string Install_Step2 {
            get {
                return ResourceManager.GetString("Install_Step2", resourceCulture);
            }
        }
        
        /// <summary>
        ///完成打印机安装后，再进行测试打印有没有异常  以上打印配置工具如有弹出windows安全警告窗口，可点击确定，
        ///以便完成工具启动。
        /// </summary>
        public static string Install_TestTip {
            get {
                return ResourceManager.GetString("Install_TestTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///合计入库{0},金额为：{1},总成本为：{2}
        /// </summary>
        public static string InStockFormat1 {
            get {
                return ResourceManager.GetString("InStockFormat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///合计入库{0}
        ///数量：{1}
        ///金额：{2}
        ///总成本：{3}
        /// </summary>
        public static string InStockFormat2 {
            get {
                return ResourceManager.GetString("InStockFormat2", resourceCulture);
            }
        }
        
        /// <summary>
        ///合计入库数量：{0}，金额为：{1}，总成本为：{2}
        /// </summary>
        public static string InStockFormat3 {
            get {
                return ResourceManager.GetString("InStockFormat3", resourceCulture);
            }
        }
        
        /// <summary>
        ///合计入库数量：{0}
        ///金额：{1}
        ///总成本：{2}
        /// </summary>
        public static string InStockFormat4 {
            get {
                return ResourceManager.GetString("InStockFormat4", resourceCulture);
            }
        }
        
        /// <summary>
        ///最后一次零售价
        /// </summary>
        public static string InvCheckDetail1 {
            get {
                return ResourceManager.GetString("InvCheckDetail1", resourceCulture);
            }
        }
        
        /// <summary>
        ///最后一次成本价
        /// </summary>
        public static string InvCheckDetail10 {
            get {
                return ResourceManager.GetString("InvCheckDetail10", resourceCulture);
            }
        }
        
        /// <summary>
        ///盘点明细
        /// </summary>
        public static string InvCheckDetail11 {
            get {
                return ResourceManager.GetString("InvCheckDetail11", resourceCulture);
            }
        }
        
        /// <summary>
        ///盘点仓库
        /// </summary>
        public static string InvCheckDetail2 {
            get {
                return ResourceManager.GetString("InvCheckDetail2", resourceCulture);
            }
        }
        
        /// <summary>
        ///选择区域
        /// </summary>
        public static string InvCheckDetail3 {
            get {
                return ResourceManager.GetString("InvCheckDetail3", resourceCulture);
            }
        }
        
        /// <summary>
        ///搜索商品
        /// </summary>
        public static string InvCheckDetail4 {
            get {
                return ResourceManager.GetString("InvCheckDetail4", resourceCulture);
            }
        }
        
        /// <summary>
        ///提交盘点单
        /// </summary>
        public static string InvCheckDetail5 {
            get {
                return ResourceManager.GetString("InvCheckDetail5", resourceCulture);
            }
        }
        
        /// <summary>
        ///盈亏数量
        /// </summary>
        public static string InvCheckDetail6 {
            get {
                return ResourceManager.GetString("InvCheckDetail6", resourceCulture);
            }
        }
        
        /// <summary>
        ///盈亏金额
        /// </summary>
        public static string InvCheckDetail7 {
            get {
                return ResourceManager.GetString("InvCheckDetail7", resourceCulture);
            }
        }
        
        /// <summary>
        ///盘点记录
        /// </summary>
        public static string InvCheckDetail8 {
            get {
                return ResourceManager.GetString("InvCheckDetail8", resourceCulture);
            }
        }
        
        /// <summary>
        ///盘点数量
        /// </summary>
        public static string InvCheckDetail9 {
            get {
                return ResourceManager.GetString("InvCheckDetail9", resourceCulture);
            }
        }
        
        /// <summary>
        ///明细盘点记录
        /// </summary>
        public static string InvCheckRecord1 {
            get {
                return ResourceManager.GetString("InvCheckRecord1", resourceCulture);
            }
        }
        
        /// <summary>
        ///盘点确认：合计盘点{0}，盈亏金额为：{1}
        /// </summary>
        public static string InvCheckRecordFormat {
            get {
                return ResourceManager.GetString("InvCheckRecordFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///库存
        /// </summary>
        public static string Inventori {
            get {
                return ResourceManager.GetString("Inventori", resourceCulture);
            }
        }
        
        /// <summary>
        ///数量/重量
        /// </summary>
        public static string Inventory_Quantity_Weight {
            get {
                return ResourceManager.GetString("Inventory_Quantity_Weight", resourceCulture);
            }
        }
        
        /// <summary>
        ///开始盘点
        /// </summary>
        public static string InventoryCheck {
            get {
                return ResourceManager.GetString("InventoryCheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///库存盘点表
        /// </summary>
        public static string InventoryCheckSheet {
            get {
                return ResourceManager.GetString("InventoryCheckSheet", resourceCulture);
            }
        }
        
        /// <summary>
        ///库存成本
        /// </summary>
        public static string InventoryHoldingCost {
            get {
                return ResourceManager.GetString("InventoryHoldingCost", resourceCulture);
            }
        }
        
        /// <summary>
        ///库存占比
        /// </summary>
        public static string InventoryProportion {
            get {
                return ResourceManager.GetString("InventoryProportion", resourceCulture);
            }
        }
        
        /// <summary>
        ///库存报表
        /// </summary>
        public static string InventoryReport {
            get {
                return ResourceManager.GetString("InventoryReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///全局库存配置
        /// </summary>
        public static string InventorySettings1 {
            get {
                return ResourceManager.GetString("InventorySettings1", resourceCulture);
            }
        }
        
        /// <summary>
        ///单品库存配置
        /// </summary>
        public static string InventorySettings2 {
            get {
                return ResourceManager.GetString("InventorySettings2", resourceCulture);
            }
        }
        
        /// <summary>
        ///绑定条码数
        /// </summary>
        public static string InventorySettingsT2 {
            get {
                return ResourceManager.GetString("InventorySettingsT2", resourceCulture);
            }
        }
        
        /// <summary>
        ///库存预警数
        /// </summary>
        public static string InventorySettingsT3 {
            get {
                return ResourceManager.GetString("InventorySettingsT3", resourceCulture);
            }
        }
        
        /// <summary>
        ///最大库存数
        /// </summary>
        public static string InventorySettingsT4 {
            get {
                return ResourceManager.GetString("InventorySettingsT4", resourceCulture);
            }
        }
        
        /// <summary>
        ///最小库存数
        /// </summary>
        public static string InventorySettingsT6 {
            get {
                return ResourceManager.GetString("InventorySettingsT6", resourceCulture);
            }
        }
        
        /// <summary>
        ///需要启用库存判断功能
        /// </summary>
        public static string InventorySettingsTip1 {
            get {
                return ResourceManager.GetString("InventorySettingsTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///启用条码绑定才可使用，注:绑定条码数必须小于商品录入数,绑定条码数量为0则不绑定.
        /// </summary>
        public static string InventorySettingsTip2 {
            get {
                return ResourceManager.GetString("InventorySettingsTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///商品库存达到库存预警数时，橙色警示。
        /// </summary>
        public static string InventorySettingsTip3 {
            get {
                return ResourceManager.GetString("InventorySettingsTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///商品库存达到最大库存数时，蓝色警示。
        /// </summary>
        public static string InventorySettingsTip4 {
            get {
                return ResourceManager.GetString("InventorySettingsTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///商品库存达到最小库存数时，绿色警示。
        /// </summary>
        public static string InventorySettingsTip5 {
            get {
                return ResourceManager.GetString("InventorySettingsTip5", resourceCulture);
            }
        }
        
        /// <summary>
        ///批次
        /// </summary>
        public static string InvWasteDetail1 {
            get {
                return ResourceManager.GetString("InvWasteDetail1", resourceCulture);
            }
        }
        
        /// <summary>
        ///扫描条码
        /// </summary>
        public static string InvWasteDetail2 {
            get {
                return ResourceManager.GetString("InvWasteDetail2", resourceCulture);
            }
        }
        
        /// <summary>
        ///已报损数
        /// </summary>
        public static string InvWasteDetail3 {
            get {
                return ResourceManager.GetString("InvWasteDetail3", resourceCulture);
            }
        }
        
        /// <summary>
        ///报损数量
        /// </summary>
        public static string InvWasteDetail4 {
            get {
                return ResourceManager.GetString("InvWasteDetail4", resourceCulture);
            }
        }
        
        /// <summary>
        ///报损份数
        /// </summary>
        public static string InvWasteDetail5 {
            get {
                return ResourceManager.GetString("InvWasteDetail5", resourceCulture);
            }
        }
        
        /// <summary>
        ///采购价
        /// </summary>
        public static string InvWasteDetail6 {
            get {
                return ResourceManager.GetString("InvWasteDetail6", resourceCulture);
            }
        }
        
        /// <summary>
        ///已达到商品可用库存上限
        /// </summary>
        public static string InvWasteTip1 {
            get {
                return ResourceManager.GetString("InvWasteTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///IP 地址
        /// </summary>
        public static string IP_Address {
            get {
                return ResourceManager.GetString("IP_Address", resourceCulture);
            }
        }
        
        /// <summary>
        ///IP地址
        /// </summary>
        public static string IPAddress {
            get {
                return ResourceManager.GetString("IPAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///IP地址不能为空
        /// </summary>
        public static string IP地址不能为空 {
            get {
                return ResourceManager.GetString("IP地址不能为空", resourceCulture);
            }
        }
        
        /// <summary>
        ///IP地址格式不正确
        /// </summary>
        public static string IP地址格式不正确 {
            get {
                return ResourceManager.GetString("IP地址格式不正确", resourceCulture);
            }
        }
        
        /// <summary>
        ///需选择是否使用优惠券补足金额
        /// </summary>
        public static string IsOpenVoucherFullPayTip {
            get {
                return ResourceManager.GetString("IsOpenVoucherFullPayTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///单品编码
        /// </summary>
        public static string ItemNo {
            get {
                return ResourceManager.GetString("ItemNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///商品
        /// </summary>
        public static string Items {
            get {
                return ResourceManager.GetString("Items", resourceCulture);
            }
        }
        
        /// <summary>
        ///刚刚
        /// </summary>
        public static string Justnow {
            get {
                return ResourceManager.GetString("Justnow", resourceCulture);
            }
        }
        
        /// <summary>
        ///认筹宝界面配置
        /// </summary>
        public static string jxbtiptext {
            get {
                return ResourceManager.GetString("jxbtiptext", resourceCulture);
            }
        }
        
        /// <summary>
        ///储值订单交易手续费（指用户购买虚拟储值时支付）是用户购买储值时在充值金额之外需要额外支付的金额，会计入当班次营业结算款，余额充值时从会员实付金额扣除。
        ///确认开启？
        /// </summary>
        public static string jxse_tiptext {
            get {
                return ResourceManager.GetString("jxse_tiptext", resourceCulture);
            }
        }
        
        /// <summary>
        ///进销存主要包含
        ///【单品资料】信息管理、码数组管理、色号组管理；
        ///【库存管理】库存情况、库存设置、库存预警；
        ///【订货管理】供应商管理、采购入库管理、商品退货管理；
        ///【调拨管理】商品调入、商品调出、商品调拨记录；
        ///【盘点管理】库存盘点(足不出户随地盘点)【报损管理】商品报损；
        ///【进销存报表】采购报表、分销报表、报损报表、盘点报表等各种信息登记显示完整的报表。
        ///
        ///软件开通请联系零售宝客服咨询
        /// </summary>
        public static string JYSZ_MDM_TipText {
            get {
                return ResourceManager.GetString("JYSZ_MDM_TipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///进销存主要包含
        ///【单品资料】信息管理、码数组管理、色号组管理；
        ///【库存管理】库存情况、库存设置、库存预警；
        ///【订货管理】供应商管理、采购入库管理、商品退货管理；
        ///【调拨管理】商品调入、商品调出、商品调拨记录；
        ///【盘点管理】库存盘点(足不出户随地盘点)【报损管理】商品报损；
        ///【进销存报表】采购报表、分销报表、报损报表、盘点报表等各种信息登记显示完整的报表。
        ///软件开通请联系零售宝客服咨询
        /// </summary>
        public static string JYSZ_ZYSC_TipText {
            get {
                return ResourceManager.GetString("JYSZ_ZYSC_TipText", resourceCulture);
            }
        }
        
        /// <summary>
        ///Key
        /// </summary>
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
        
        /// <summary>
        ///厨单打印
        /// </summary>
        public static string KitchenOrderTicket {
            get {
                return ResourceManager.GetString("KitchenOrderTicket", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签打印
        /// </summary>
        public static string Label_Printing {
            get {
                return ResourceManager.GetString("Label_Printing", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签模板
        /// </summary>
        public static string Label_Template {
            get {
                return ResourceManager.GetString("Label_Template", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签名
        /// </summary>
        public static string LabelName {
            get {
                return ResourceManager.GetString("LabelName", resourceCulture);
            }
        }
        
        /// <summary>
        ///一维码
        /// </summary>
        public static string LabelPrint_1 {
            get {
                return ResourceManager.GetString("LabelPrint_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///二维码
        /// </summary>
        public static string LabelPrint_2 {
            get {
                return ResourceManager.GetString("LabelPrint_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///行列：{0}-{1}/合格证：{2}
        /// </summary>
        public static string LabelPrint_3 {
            get {
                return ResourceManager.GetString("LabelPrint_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///注: 您已经设置在当前标签上面打印2次, 是否确定提交?
        /// </summary>
        public static string LabelPrint_5 {
            get {
                return ResourceManager.GetString("LabelPrint_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///自测打印
        /// </summary>
        public static string LabelPrint_6 {
            get {
                return ResourceManager.GetString("LabelPrint_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///挂吊牌
        /// </summary>
        public static string LabelPrinterCheck1 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck1", resourceCulture);
            }
        }
        
        /// <summary>
        ///打印机与吊牌型号不符
        /// </summary>
        public static string LabelPrinterCheck2 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck2", resourceCulture);
            }
        }
        
        /// <summary>
        ///打印机名称为3英寸-OUT-LTD
        /// </summary>
        public static string LabelPrinterCheck3 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck3", resourceCulture);
            }
        }
        
        /// <summary>
        ///请选择打印标签尺寸
        /// </summary>
        public static string LabelPrinterCheck4 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck4", resourceCulture);
            }
        }
        
        /// <summary>
        ///打印机连接异常 是否重启App连接打印机
        /// </summary>
        public static string LabelPrinterCheck5 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck5", resourceCulture);
            }
        }
        
        /// <summary>
        ///请选择打印类型
        /// </summary>
        public static string LabelPrinterCheck6 {
            get {
                return ResourceManager.GetString("LabelPrinterCheck6", resourceCulture);
            }
        }
        
        /// <summary>
        ///已搜索：共 {0} 条
        /// </summary>
        public static string LabelPrintingFormat1 {
            get {
                return ResourceManager.GetString("LabelPrintingFormat1", resourceCulture);
            }
        }
        
        /// <summary>
        ///已勾选 {0} / 总搜索 {1}
        /// </summary>
        public static string LabelPrintingFormat2 {
            get {
                return ResourceManager.GetString("LabelPrintingFormat2", resourceCulture);
            }
        }
        
        /// <summary>
        ///打印模板
        /// </summary>
        public static string LabelPrintTemplate {
            get {
                return ResourceManager.GetString("LabelPrintTemplate", resourceCulture);
            }
        }
        
        /// <summary>
        ///注: 您已经设置在当前商品款下单品打印2次, 是否确定提交?
        /// </summary>
        public static string LabelPrintTip1 {
            get {
                return ResourceManager.GetString("LabelPrintTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///请选择需要导出的标签模板
        /// </summary>
        public static string LabelPrintTip2 {
            get {
                return ResourceManager.GetString("LabelPrintTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签打印模板导出成功
        /// </summary>
        public static string LabelPrintTip3 {
            get {
                return ResourceManager.GetString("LabelPrintTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///存在自定义标签或系统标签名称，请输入标签名！
        /// </summary>
        public static string LabelPrintToast2 {
            get {
                return ResourceManager.GetString("LabelPrintToast2", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签属性
        /// </summary>
        public static string LabelProperties {
            get {
                return ResourceManager.GetString("LabelProperties", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签默认设置后需要重开商户或重启客户端
        /// </summary>
        public static string LabelTempateTip1 {
            get {
                return ResourceManager.GetString("LabelTempateTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///已存在标签模板
        /// </summary>
        public static string LabelTempateTip2 {
            get {
                return ResourceManager.GetString("LabelTempateTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签模板导入成功
        /// </summary>
        public static string LabelTempateTip3 {
            get {
                return ResourceManager.GetString("LabelTempateTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///平铺纸
        /// </summary>
        public static string LabelTempateTip4 {
            get {
                return ResourceManager.GetString("LabelTempateTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///无线标签模板配置
        /// </summary>
        public static string LabelTemplate_1 {
            get {
                return ResourceManager.GetString("LabelTemplate_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///款名+行列+合格证+吊牌价+一维码
        /// </summary>
        public static string LabelTemplate_10 {
            get {
                return ResourceManager.GetString("LabelTemplate_10", resourceCulture);
            }
        }
        
        /// <summary>
        ///（款名）报价：{零售价}
        ///{行列}
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_11 {
            get {
                return ResourceManager.GetString("LabelTemplate_11", resourceCulture);
            }
        }
        
        /// <summary>
        ///吊牌价：{零售价} 款色番：{款色番码}
        ///{行列}
        /// </summary>
        public static string LabelTemplate_12 {
            get {
                return ResourceManager.GetString("LabelTemplate_12", resourceCulture);
            }
        }
        
        /// <summary>
        ///{行列}合格证：{合格证}
        ///
        /// </summary>
        public static string LabelTemplate_13 {
            get {
                return ResourceManager.GetString("LabelTemplate_13", resourceCulture);
            }
        }
        
        /// <summary>
        ///style：{款名}
        ///标价：{吊牌价}
        ///Size：{尺码}
        ///{款色番码}
        ///</summary>
        public static string LabelTemplate_14 {
            get {
                return ResourceManager.GetString("LabelTemplate_14", resourceCulture);
            }
        }
        
        /// <summary>
        ///Size： {尺码} 吊牌价：{吊牌价}
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_15 {
            get {
                return ResourceManager.GetString("LabelTemplate_15", resourceCulture);
            }
        }
        
        /// <summary>
        ///款色番码{款色番码} 吊牌价：{零售价}
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_16 {
            get {
                return ResourceManager.GetString("LabelTemplate_16", resourceCulture);
            }
        }
        
        /// <summary>
        ///无线标签108*17
        /// </summary>
        public static string LabelTemplate_17 {
            get {
                return ResourceManager.GetString("LabelTemplate_17", resourceCulture);
            }
        }
        
        /// <summary>
        ///（款名）报价：{零售价} 
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_18 {
            get {
                return ResourceManager.GetString("LabelTemplate_18", resourceCulture);
            }
        }
        
        /// <summary>
        ///吊牌价：{零售价}
        ///款色番码：{款色番码}
        ///行列：{行列}
        /// </summary>
        public static string LabelTemplate_19 {
            get {
                return ResourceManager.GetString("LabelTemplate_19", resourceCulture);
            }
        }
        
        /// <summary>
        ///牌价+二维码
        /// </summary>
        public static string LabelTemplate_2 {
            get {
                return ResourceManager.GetString("LabelTemplate_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///合格证：{合格证}
        ///{行列}
        /// </summary>
        public static string LabelTemplate_20 {
            get {
                return ResourceManager.GetString("LabelTemplate_20", resourceCulture);
            }
        }
        
        /// <summary>
        ///Style：{款名}    颜色：{颜色}
        ///Size：{尺码}    吊牌价：{零售价} 
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_21 {
            get {
                return ResourceManager.GetString("LabelTemplate_21", resourceCulture);
            }
        }
        
        /// <summary>
        ///吊牌价：{零售价}
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_22 {
            get {
                return ResourceManager.GetString("LabelTemplate_22", resourceCulture);
            }
        }
        
        /// <summary>
        ///（款名）报价：{零售价}
        ///{行列}
        /// </summary>
        public static string LabelTemplate_23 {
            get {
                return ResourceManager.GetString("LabelTemplate_23", resourceCulture);
            }
        }
        
        /// <summary>
        ///{合格证}
        ///现价：{现价}
        /// </summary>
        public static string LabelTemplate_24 {
            get {
                return ResourceManager.GetString("LabelTemplate_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///款名{款名}
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_25 {
            get {
                return ResourceManager.GetString("LabelTemplate_25", resourceCulture);
            }
        }
        
        /// <summary>
        ///Size：{尺码}
        ///吊牌价：{零售价}
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_26 {
            get {
                return ResourceManager.GetString("LabelTemplate_26", resourceCulture);
            }
        }
        
        /// <summary>
        ///合格证{合格证}吊牌价：{零售价} 款色番码：{款色番码}
        ///{行列}
        /// </summary>
        public static string LabelTemplate_27 {
            get {
                return ResourceManager.GetString("LabelTemplate_27", resourceCulture);
            }
        }
        
        /// <summary>
        ///合格证：{合格证}
        ///款色番码：{款色番码}
        /// </summary>
        public static string LabelTemplate_28 {
            get {
                return ResourceManager.GetString("LabelTemplate_28", resourceCulture);
            }
        }
        
        /// <summary>
        ///OUT-LTD 60mm×15mm（外朗60*15）
        /// </summary>
        public static string LabelTemplate_29 {
            get {
                return ResourceManager.GetString("LabelTemplate_29", resourceCulture);
            }
        }
        
        /// <summary>
        ///单行标签  30mm×8mm  尺码/款色番码 这种条码是最常用的
        /// </summary>
        public static string LabelTemplate_3 {
            get {
                return ResourceManager.GetString("LabelTemplate_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///单行标签  30mm×8mm 量码3个或4个的会用到
        /// </summary>
        public static string LabelTemplate_30 {
            get {
                return ResourceManager.GetString("LabelTemplate_30", resourceCulture);
            }
        }
        
        /// <summary>
        ///单行标签  60mm×15mm 标签里面包含货的品牌名称、尺码、款色番码
        /// </summary>
        public static string LabelTemplate_31 {
            get {
                return ResourceManager.GetString("LabelTemplate_31", resourceCulture);
            }
        }
        
        /// <summary>
        ///小号双行标签  42mm×10.5mm
        /// </summary>
        public static string LabelTemplate_32 {
            get {
                return ResourceManager.GetString("LabelTemplate_32", resourceCulture);
            }
        }
        
        /// <summary>
        ///双行标签  60mm×15mm 合格证
        /// </summary>
        public static string LabelTemplate_33 {
            get {
                return ResourceManager.GetString("LabelTemplate_33", resourceCulture);
            }
        }
        
        /// <summary>
        ///双行标签  60mm×15mm 合格证和没有合格证的款名
        /// </summary>
        public static string LabelTemplate_34 {
            get {
                return ResourceManager.GetString("LabelTemplate_34", resourceCulture);
            }
        }
        
        /// <summary>
        ///货的款名
        ///{款名}    {零售价}
        ///合格证：{合格证}
        /// </summary>
        public static string LabelTemplate_4 {
            get {
                return ResourceManager.GetString("LabelTemplate_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///单行标签  60mm×15mm  只有尺码，款色番码
        /// </summary>
        public static string LabelTemplate_5 {
            get {
                return ResourceManager.GetString("LabelTemplate_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签  60mm×20mm 合格证
        ///款名{款名}，合格证{合格证}，吊牌价{零售价}
        /// </summary>
        public static string LabelTemplate_6 {
            get {
                return ResourceManager.GetString("LabelTemplate_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///尺码，款色番码，吊牌价 生产日期 品牌名称+售价标贴
        ///{款名}；{吊牌价}
        ///尺码{尺码}；合格证{合格证}
        /// </summary>
        public static string LabelTemplate_7 {
            get {
                return ResourceManager.GetString("LabelTemplate_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///合格证{合格证} 款名{款名}
        ///吊牌价：{零售价}
        /// </summary>
        public static string LabelTemplate_8 {
            get {
                return ResourceManager.GetString("LabelTemplate_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///style：{款名}    报价：{零售价}
        ///Size：{尺码}   {款色番码}
        /// </summary>
        public static string LabelTemplate_9 {
            get {
                return ResourceManager.GetString("LabelTemplate_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签模板
        /// </summary>
        public static string LabelTemplateSettings {
            get {
                return ResourceManager.GetString("LabelTemplateSettings", resourceCulture);
            }
        }
        
        /// <summary>
        ///商品未在吊牌模板设置库中
        /// </summary>
        public static string LabelTempSetFormat {
            get {
                return ResourceManager.GetString("LabelTempSetFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签模板设置成功
        /// </summary>
        public static string LabelTempSetToast1 {
            get {
                return ResourceManager.GetString("LabelTempSetToast1", resourceCulture);
            }
        }
        
        /// <summary>
        ///标签模板设置失败
        /// </summary>
        public static string LabelTempSetToast2 {
            get {
                return ResourceManager.GetString("LabelTempSetToast2", resourceCulture);
            }
        }
        
        /// <summary>
        ///注: 您已经设置在当前商店款下单品打印2次, 是否确定提交?
        /// </summary>
        public static string LablePrintingTip1 {
            get {
                return ResourceManager.GetString("LablePrintingTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///大
        /// </summary>
        public static string Large {
            get {
                return ResourceManager.GetString("Large", resourceCulture);
            }
        }
        
        /// <summary>
        ///上次连接时间：
        /// </summary>
        public static string LastLoginStr {
            get {
                return ResourceManager.GetString("LastLoginStr", resourceCulture);
            }
        }
        
        /// <summary>
        ///最后一次开启钱箱的订单
        /// </summary>
        public static string LastOrder {
            get {
                return ResourceManager.GetString("LastOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///最后一次采购价
        /// </summary>
        public static string LatestPurchasePrice {
            get {
                return ResourceManager.GetString("LatestPurchasePrice", resourceCulture);
            }
        }
        
        /// <summary>
        ///最后一买入成本价
        /// </summary>
        public static string LatestPurchasePriceYuan {
            get {
                return ResourceManager.GetString("LatestPurchasePriceYuan", resourceCulture);
            }
        }
        
        /// <summary>
        ///离店退款
        /// </summary>
        public static string Leave {
            get {
                return ResourceManager.GetString("Leave", resourceCulture);
            }
        }
        
        /// <summary>
        ///左对齐
        /// </summary>
        public static string LeftAlign {
            get {
                return ResourceManager.GetString("LeftAlign", resourceCulture);
            }
        }
        
        /// <summary>
        ///等级
        /// </summary>
        public static string Level {
            get {
                return ResourceManager.GetString("Level", resourceCulture);
            }
        }
        
        /// <summary>
        ///四线
        /// </summary>
        public static string Line_4 {
            get {
                return ResourceManager.GetString("Line_4", resourceCulture);
            }
        }
        
        /// <summary>
        ///五线
        /// </summary>
        public static string Line_5 {
            get {
                return ResourceManager.GetString("Line_5", resourceCulture);
            }
        }
        
        /// <summary>
        ///六线
        /// </summary>
        public static string Line_6 {
            get {
                return ResourceManager.GetString("Line_6", resourceCulture);
            }
        }
        
        /// <summary>
        ///七线
        /// </summary>
        public static string Line_7 {
            get {
                return ResourceManager.GetString("Line_7", resourceCulture);
            }
        }
        
        /// <summary>
        ///八线
        /// </summary>
        public static string Line_8 {
            get {
                return ResourceManager.GetString("Line_8", resourceCulture);
            }
        }
        
        /// <summary>
        ///九线
        /// </summary>
        public static string Line_9 {
            get {
                return ResourceManager.GetString("Line_9", resourceCulture);
            }
        }
        
        /// <summary>
        ///请输入关键字搜索
        /// </summary>
        public static string ListBoxStyleTip1 {
            get {
                return ResourceManager.GetString("ListBoxStyleTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///上架成功
        /// </summary>
        public static string ListingSucceeded {
            get {
                return ResourceManager.GetString("ListingSucceeded", resourceCulture);
            }
        }
        
        /// <summary>
        ///正在加载...
        /// </summary>
        public static string ListLoading {
            get {
                return ResourceManager.GetString("ListLoading", resourceCulture);
            }
        }
        
        /// <summary>
        ///加载中.....
        /// </summary>
        public static string ListLoading1 {
            get {
                return ResourceManager.GetString("ListLoading1", resourceCulture);
            }
        }
        
        /// <summary>
        ///【{0}】{1}￥{2}.
        /// </summary>
        public static string ListProductFormat {
            get {
                return ResourceManager.GetString("ListProductFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///补货滞后的商品不会统计出来
        /// </summary>
        public static string lkcspstiptext {
            get {
                return ResourceManager.GetString("lkcspstiptext", resourceCulture);
            }
        }
        
        /// <summary>
        ///加载中...
        /// </summary>
        public static string Loading {
            get {
                return ResourceManager.GetString("Loading", resourceCulture);
            }
        }
        
        /// <summary>
        ///正在登陆中...
        /// </summary>
        public static string LoadingSentence1 {
            get {
                return ResourceManager.GetString("LoadingSentence1", resourceCulture);
            }
        }
        
        /// <summary>
        ///正在加载中...
        /// </summary>
        public static string LoadingSentence2 {
            get {
                return ResourceManager.GetString("LoadingSentence2", resourceCulture);
            }
        }
        
        /// <summary>
        ///加载中...
        /// </summary>
        public static string LoadingTime {
            get {
                return ResourceManager.GetString("LoadingTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///在线商城本位币符号
        /// </summary>
        public static string LocalCurrencySymbol {
            get {
                return ResourceManager.GetString("LocalCurrencySymbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///退出登录
        /// </summary>
        public static string log_out {
            get {
                return ResourceManager.GetString("log_out", resourceCulture);
            }
        }
        
        /// <summary>
        ///登录
        /// </summary>
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        /// <summary>
        ///请输入顾客编号或手机号
        /// </summary>
        public static string Login_Member_Empty {
            get {
                return ResourceManager.GetString("Login_Member_Empty", resourceCulture);
            }
        }
        
        /// <summary>
        ///登录并支付
        /// </summary>
        public static string LoginAndPay {
            get {
                return ResourceManager.GetString("LoginAndPay", resourceCulture);
            }
        }
        
        /// <summary>
        ///该账户已更改为只读账户
        /// </summary>
        public static string LoginChange_Sentence {
            get {
                return ResourceManager.GetString("LoginChange_Sentence", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：顾客编号不正确，请重新输入！
        /// </summary>
        public static string LoginErrorTip1 {
            get {
                return ResourceManager.GetString("LoginErrorTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：您登录的系统为超期用户，请联系公司销售人员关注您账号的可使用时间！
        /// </summary>
        public static string LoginErrorTip10 {
            get {
                return ResourceManager.GetString("LoginErrorTip10", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：请您先为账号开通会员系统后在登录程序！
        /// </summary>
        public static string LoginErrorTip11 {
            get {
                return ResourceManager.GetString("LoginErrorTip11", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：会员版本号或秘钥不正确，清除程序目录下：user.config文件，然后重启程序！
        /// </summary>
        public static string LoginErrorTip2 {
            get {
                return ResourceManager.GetString("LoginErrorTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：会员认证的资格已经过期,不会停止软件使用，建议联系零售宝商务续费!
        /// </summary>
        public static string LoginErrorTip3 {
            get {
                return ResourceManager.GetString("LoginErrorTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：您的商品销售数量已超出权益，无法使用，请联系公司销售人员进行续费！
        /// </summary>
        public static string LoginErrorTip4 {
            get {
                return ResourceManager.GetString("LoginErrorTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：您的商品销售数量异常，清除程序目录下：user.config文件，然后重启程序！
        /// </summary>
        public static string LoginErrorTip5 {
            get {
                return ResourceManager.GetString("LoginErrorTip5", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：您的账号所具备的门店数量已超出权益，请联系公司销售人员！
        /// </summary>
        public static string LoginErrorTip6 {
            get {
                return ResourceManager.GetString("LoginErrorTip6", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：您的门店数量异常，清除程序目录下：user.config文件，然后重启程序！
        /// </summary>
        public static string LoginErrorTip7 {
            get {
                return ResourceManager.GetString("LoginErrorTip7", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：您的账号权益已超出权益，请联系公司销售人员！
        /// </summary>
        public static string LoginErrorTip8 {
            get {
                return ResourceManager.GetString("LoginErrorTip8", resourceCulture);
            }
        }
        
        /// <summary>
        ///提示：您的账号权益数量异常，清除程序目录下：user.config文件，然后重启程序！
        /// </summary>
        public static string LoginErrorTip9 {
            get {
                return ResourceManager.GetString("LoginErrorTip9", resourceCulture);
            }
        }
        
        /// <summary>
        ///正在登陆
        /// </summary>
        public static string LoginLoading1 {
            get {
                return ResourceManager.GetString("LoginLoading1", resourceCulture);
            }
        }
        
        /// <summary>
        ///正在进入零售系统
        /// </summary>
        public static string LoginLoading2 {
            get {
                return ResourceManager.GetString("LoginLoading2", resourceCulture);
            }
        }
        
        /// <summary>
        ///请输入手机号码查询
        /// </summary>
        public static string LoginMember_Sentence3 {
            get {
                return ResourceManager.GetString("LoginMember_Sentence3", resourceCulture);
            }
        }
        
        /// <summary>
        ///未搜索到该顾客
        /// </summary>
        public static string LoginMember_Sentence4 {
            get {
                return ResourceManager.GetString("LoginMember_Sentence4", resourceCulture);
            }
        }
        
        /// <summary>
        ///当前会员搜索
        /// </summary>
        public static string LoginMember_Watermark {
            get {
                return ResourceManager.GetString("LoginMember_Watermark", resourceCulture);
            }
        }
        
        /// <summary>
        ///登录零售宝系统
        /// </summary>
        public static string loginRetail {
            get {
                return ResourceManager.GetString("loginRetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///此功能只能使用密码登录的方式来登录系统，请使用密码登录！
        /// </summary>
        public static string loginRetail2 {
            get {
                return ResourceManager.GetString("loginRetail2", resourceCulture);
            }
        }
        
        /// <summary>
        ///登录在线商城配送账号
        /// </summary>
        public static string loginRetail3 {
            get {
                return ResourceManager.GetString("loginRetail3", resourceCulture);
            }
        }
        
        /// <summary>
        ///{0}！验证登录零售宝系统
        /// </summary>
        public static string loginRetailFormat {
            get {
                return ResourceManager.GetString("loginRetailFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///验证登录零售宝系统
        /// </summary>
        public static string loginRetailTitle {
            get {
                return ResourceManager.GetString("loginRetailTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///下列是有门店权限人员信息
        /// </summary>
        public static string LoginSelect_Sentence {
            get {
                return ResourceManager.GetString("LoginSelect_Sentence", resourceCulture);
            }
        }
        
        /// <summary>
        ///直接输入已创建的账号或顾客手机号即可
        /// </summary>
        public static string LoginSentence {
            get {
                return ResourceManager.GetString("LoginSentence", resourceCulture);
            }
        }
        
        /// <summary>
        ///顾客积分：
        /// </summary>
        public static string LoginShowMemberRight_Msg1 {
            get {
                return ResourceManager.GetString("LoginShowMemberRight_Msg1", resourceCulture);
            }
        }
        
        /// <summary>
        ///顾客返利：
        /// </summary>
        public static string LoginShowMemberRight_Msg2 {
            get {
                return ResourceManager.GetString("LoginShowMemberRight_Msg2", resourceCulture);
            }
        }
        
        /// <summary>
        ///如忘记登录密码，请联系零售宝客服给予密重置!!
        /// </summary>
        public static string LoginView_1 {
            get {
                return ResourceManager.GetString("LoginView_1", resourceCulture);
            }
        }
        
        /// <summary>
        ///账号密码
        /// </summary>
        public static string LoginView_2 {
            get {
                return ResourceManager.GetString("LoginView_2", resourceCulture);
            }
        }
        
        /// <summary>
        ///验证码
        /// </summary>
        public static string LoginView_3 {
            get {
                return ResourceManager.GetString("LoginView_3", resourceCulture);
            }
        }
        
        /// <summary>
        ///Look forward to meeting you Retail！
        /// </summary>
        public static string LookForwardToMeetingYou {
            get {
                return ResourceManager.GetString("LookForwardToMeetingYou", resourceCulture);
            }
        }
        
        /// <summary>
        ///开启退款金额计入会员储值
        /// </summary>
        public static string lr_tiptext {
            get {
                return ResourceManager.GetString("lr_tiptext", resourceCulture);
            }
        }
        
        /// <summary>
        ///首页
        /// </summary>
        public static string Main {
            get {
                return ResourceManager.GetString("Main", resourceCulture);
            }
        }
        
        /// <summary>
        ///盘点总成本
        /// </summary>
        public static string MakeAnInventory1 {
            get {
                return ResourceManager.GetString("MakeAnInventory1", resourceCulture);
            }
        }
        
        /// <summary>
        ///盘点金额
        /// </summary>
        public static string MakeAnInventory2 {
            get {
                return ResourceManager.GetString("MakeAnInventory2", resourceCulture);
            }
        }
        
        /// <summary>
        ///更多店务
        /// </summary>
        public static string MakeAnInventory3 {
            get {
                return ResourceManager.GetString("MakeAnInventory3", resourceCulture);
            }
        }
    }
}
