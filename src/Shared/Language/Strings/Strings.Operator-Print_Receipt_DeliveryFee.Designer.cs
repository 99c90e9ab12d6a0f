namespace Shared.Language.Strings {
    public partial class Strings {
        
        public static string Operator {
            get {
                return ResourceManager.GetString("Operator", resourceCulture);
            }
        }
        
        public static string OptFail {
            get {
                return ResourceManager.GetString("OptFail", resourceCulture);
            }
        }
        
        public static string OptionalPack1 {
            get {
                return ResourceManager.GetString("OptionalPack1", resourceCulture);
            }
        }
        
        public static string OptionalPack2 {
            get {
                return ResourceManager.GetString("OptionalPack2", resourceCulture);
            }
        }
        
        public static string OptionalPack3 {
            get {
                return ResourceManager.GetString("OptionalPack3", resourceCulture);
            }
        }
        
        public static string OptionalPackToast1 {
            get {
                return ResourceManager.GetString("OptionalPackToast1", resourceCulture);
            }
        }
        
        public static string OptionalPackToast3 {
            get {
                return ResourceManager.GetString("OptionalPackToast3", resourceCulture);
            }
        }
        
        public static string OR {
            get {
                return ResourceManager.GetString("OR", resourceCulture);
            }
        }
        
        public static string Order_Amount {
            get {
                return ResourceManager.GetString("Order_Amount", resourceCulture);
            }
        }
        
        public static string Order_OrderFlow_ItemsPerPage {
            get {
                return ResourceManager.GetString("Order_OrderFlow_ItemsPerPage", resourceCulture);
            }
        }
        
        public static string Order_SelectFormat {
            get {
                return ResourceManager.GetString("Order_SelectFormat", resourceCulture);
            }
        }
        
        public static string OrderCorrection {
            get {
                return ResourceManager.GetString("OrderCorrection", resourceCulture);
            }
        }
        
        public static string OrderCount {
            get {
                return ResourceManager.GetString("OrderCount", resourceCulture);
            }
        }
        
        public static string OrderDiscount {
            get {
                return ResourceManager.GetString("OrderDiscount", resourceCulture);
            }
        }
        
        public static string OrderFilter1 {
            get {
                return ResourceManager.GetString("OrderFilter1", resourceCulture);
            }
        }
        
        public static string OrderMeal_FixedTotalFormat {
            get {
                return ResourceManager.GetString("OrderMeal_FixedTotalFormat", resourceCulture);
            }
        }
        
        public static string OrderMeno {
            get {
                return ResourceManager.GetString("OrderMeno", resourceCulture);
            }
        }
        
        public static string OrderMenoSentence1 {
            get {
                return ResourceManager.GetString("OrderMenoSentence1", resourceCulture);
            }
        }
        
        public static string OrderNo {
            get {
                return ResourceManager.GetString("OrderNo", resourceCulture);
            }
        }
        
        public static string OrderPayMsg1 {
            get {
                return ResourceManager.GetString("OrderPayMsg1", resourceCulture);
            }
        }
        
        public static string OrderPayMsg2 {
            get {
                return ResourceManager.GetString("OrderPayMsg2", resourceCulture);
            }
        }
        
        public static string OrderPayMsg3 {
            get {
                return ResourceManager.GetString("OrderPayMsg3", resourceCulture);
            }
        }
        
        public static string OrderPayMsg4 {
            get {
                return ResourceManager.GetString("OrderPayMsg4", resourceCulture);
            }
        }
        
        public static string OrderPayMsg5 {
            get {
                return ResourceManager.GetString("OrderPayMsg5", resourceCulture);
            }
        }
        
        public static string OrderPayMsg6 {
            get {
                return ResourceManager.GetString("OrderPayMsg6", resourceCulture);
            }
        }
        
        public static string OrderPayProTip1 {
            get {
                return ResourceManager.GetString("OrderPayProTip1", resourceCulture);
            }
        }
        
        public static string OrderPayProTip2 {
            get {
                return ResourceManager.GetString("OrderPayProTip2", resourceCulture);
            }
        }
        
        public static string OrderPayProTip3 {
            get {
                return ResourceManager.GetString("OrderPayProTip3", resourceCulture);
            }
        }
        
        public static string OrderPayProTip4 {
            get {
                return ResourceManager.GetString("OrderPayProTip4", resourceCulture);
            }
        }
        
        public static string OrderPayProTip5 {
            get {
                return ResourceManager.GetString("OrderPayProTip5", resourceCulture);
            }
        }
        
        public static string OrderPendingCan {
            get {
                return ResourceManager.GetString("OrderPendingCan", resourceCulture);
            }
        }
        
        public static string OrdersChannel {
            get {
                return ResourceManager.GetString("OrdersChannel", resourceCulture);
            }
        }
        
        public static string OrderSharePayment {
            get {
                return ResourceManager.GetString("OrderSharePayment", resourceCulture);
            }
        }
        
        public static string OrderSource {
            get {
                return ResourceManager.GetString("OrderSource", resourceCulture);
            }
        }
        
        public static string OrderSource_Simp {
            get {
                return ResourceManager.GetString("OrderSource_Simp", resourceCulture);
            }
        }
        
        public static string OrderStatus {
            get {
                return ResourceManager.GetString("OrderStatus", resourceCulture);
            }
        }
        
        public static string OrderSuffix {
            get {
                return ResourceManager.GetString("OrderSuffix", resourceCulture);
            }
        }
        
        public static string OrderTime {
            get {
                return ResourceManager.GetString("OrderTime", resourceCulture);
            }
        }
        
        public static string OrderTotal {
            get {
                return ResourceManager.GetString("OrderTotal", resourceCulture);
            }
        }
        
        public static string OrderType {
            get {
                return ResourceManager.GetString("OrderType", resourceCulture);
            }
        }
        
        public static string OrderType_Simp {
            get {
                return ResourceManager.GetString("OrderType_Simp", resourceCulture);
            }
        }
        
        public static string OrderViewToast1 {
            get {
                return ResourceManager.GetString("OrderViewToast1", resourceCulture);
            }
        }
        
        public static string OrderViewToast2 {
            get {
                return ResourceManager.GetString("OrderViewToast2", resourceCulture);
            }
        }
        
        public static string OrderViewToast3 {
            get {
                return ResourceManager.GetString("OrderViewToast3", resourceCulture);
            }
        }
        
        public static string OrderViewToast4 {
            get {
                return ResourceManager.GetString("OrderViewToast4", resourceCulture);
            }
        }
        
        public static string OrderViewToast5 {
            get {
                return ResourceManager.GetString("OrderViewToast5", resourceCulture);
            }
        }
        
        public static string OrderViewToastFormat5 {
            get {
                return ResourceManager.GetString("OrderViewToastFormat5", resourceCulture);
            }
        }
        
        public static string OrderViewToastFormat6 {
            get {
                return ResourceManager.GetString("OrderViewToastFormat6", resourceCulture);
            }
        }
        
        public static string Other {
            get {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }
        
        public static string other_tiptext {
            get {
                return ResourceManager.GetString("other_tiptext", resourceCulture);
            }
        }
        
        public static string OtherInfo {
            get {
                return ResourceManager.GetString("OtherInfo", resourceCulture);
            }
        }
        
        public static string OtherSetT1 {
            get {
                return ResourceManager.GetString("OtherSetT1", resourceCulture);
            }
        }
        
        public static string OtherSetT2 {
            get {
                return ResourceManager.GetString("OtherSetT2", resourceCulture);
            }
        }
        
        public static string OtherSetT3 {
            get {
                return ResourceManager.GetString("OtherSetT3", resourceCulture);
            }
        }
        
        public static string OtherSetT4 {
            get {
                return ResourceManager.GetString("OtherSetT4", resourceCulture);
            }
        }
        
        public static string OtherSetT5 {
            get {
                return ResourceManager.GetString("OtherSetT5", resourceCulture);
            }
        }
        
        public static string OtherSetT6 {
            get {
                return ResourceManager.GetString("OtherSetT6", resourceCulture);
            }
        }
        
        public static string OtherSetTip1 {
            get {
                return ResourceManager.GetString("OtherSetTip1", resourceCulture);
            }
        }
        
        public static string OtherSetTip2 {
            get {
                return ResourceManager.GetString("OtherSetTip2", resourceCulture);
            }
        }
        
        public static string OtherSetTip3 {
            get {
                return ResourceManager.GetString("OtherSetTip3", resourceCulture);
            }
        }
        
        public static string OtherTip1 {
            get {
                return ResourceManager.GetString("OtherTip1", resourceCulture);
            }
        }
        
        public static string OtherTip2 {
            get {
                return ResourceManager.GetString("OtherTip2", resourceCulture);
            }
        }
        
        public static string OtherTip3 {
            get {
                return ResourceManager.GetString("OtherTip3", resourceCulture);
            }
        }
        
        public static string Outbound {
            get {
                return ResourceManager.GetString("Outbound", resourceCulture);
            }
        }
        
        public static string Outbound1 {
            get {
                return ResourceManager.GetString("Outbound1", resourceCulture);
            }
        }
        
        public static string OutboundCategory {
            get {
                return ResourceManager.GetString("OutboundCategory", resourceCulture);
            }
        }
        
        public static string OutboundQuantity {
            get {
                return ResourceManager.GetString("OutboundQuantity", resourceCulture);
            }
        }
        
        public static string OutboundRecords {
            get {
                return ResourceManager.GetString("OutboundRecords", resourceCulture);
            }
        }
        
        public static string OutboundType {
            get {
                return ResourceManager.GetString("OutboundType", resourceCulture);
            }
        }
        
        public static string OverTime {
            get {
                return ResourceManager.GetString("OverTime", resourceCulture);
            }
        }
        
        public static string PackDialogT1 {
            get {
                return ResourceManager.GetString("PackDialogT1", resourceCulture);
            }
        }
        
        public static string PageFormat {
            get {
                return ResourceManager.GetString("PageFormat", resourceCulture);
            }
        }
        
        public static string PaidToOfflineOrder {
            get {
                return ResourceManager.GetString("PaidToOfflineOrder", resourceCulture);
            }
        }
        
        public static string ParallelPortPrinter {
            get {
                return ResourceManager.GetString("ParallelPortPrinter", resourceCulture);
            }
        }
        
        public static string ParityBit {
            get {
                return ResourceManager.GetString("ParityBit", resourceCulture);
            }
        }
        
        public static string Pay {
            get {
                return ResourceManager.GetString("Pay", resourceCulture);
            }
        }
        
        public static string Pay_AcceptOfflineOrder {
            get {
                return ResourceManager.GetString("Pay_AcceptOfflineOrder", resourceCulture);
            }
        }
        
        public static string PayableAmt {
            get {
                return ResourceManager.GetString("PayableAmt", resourceCulture);
            }
        }
        
        public static string PayAmount {
            get {
                return ResourceManager.GetString("PayAmount", resourceCulture);
            }
        }
        
        public static string PaybyCode {
            get {
                return ResourceManager.GetString("PaybyCode", resourceCulture);
            }
        }
        
        public static string PayCancel {
            get {
                return ResourceManager.GetString("PayCancel", resourceCulture);
            }
        }
        
        public static string PayCancel1 {
            get {
                return ResourceManager.GetString("PayCancel1", resourceCulture);
            }
        }
        
        public static string PayDisc_ {
            get {
                return ResourceManager.GetString("PayDisc.", resourceCulture);
            }
        }
        
        public static string PayFail {
            get {
                return ResourceManager.GetString("PayFail", resourceCulture);
            }
        }
        
        public static string PayFailBtn {
            get {
                return ResourceManager.GetString("PayFailBtn", resourceCulture);
            }
        }
        
        public static string PayFailMsg1 {
            get {
                return ResourceManager.GetString("PayFailMsg1", resourceCulture);
            }
        }
        
        public static string PayFailMsg2 {
            get {
                return ResourceManager.GetString("PayFailMsg2", resourceCulture);
            }
        }
        
        public static string PayFailMsg3 {
            get {
                return ResourceManager.GetString("PayFailMsg3", resourceCulture);
            }
        }
        
        public static string PayFailSentence1 {
            get {
                return ResourceManager.GetString("PayFailSentence1", resourceCulture);
            }
        }
        
        public static string PayFailSentence2 {
            get {
                return ResourceManager.GetString("PayFailSentence2", resourceCulture);
            }
        }
        
        public static string PayFailSentence3 {
            get {
                return ResourceManager.GetString("PayFailSentence3", resourceCulture);
            }
        }
        
        public static string Payment_Amount {
            get {
                return ResourceManager.GetString("Payment_Amount", resourceCulture);
            }
        }
        
        public static string Payment_Amount1 {
            get {
                return ResourceManager.GetString("Payment_Amount1", resourceCulture);
            }
        }
        
        public static string Payment_Method {
            get {
                return ResourceManager.GetString("Payment_Method", resourceCulture);
            }
        }
        
        public static string Payment_Reports {
            get {
                return ResourceManager.GetString("Payment_Reports", resourceCulture);
            }
        }
        
        public static string Payment_Type {
            get {
                return ResourceManager.GetString("Payment_Type", resourceCulture);
            }
        }
        
        public static string Payment_Wait {
            get {
                return ResourceManager.GetString("Payment_Wait", resourceCulture);
            }
        }
        
        public static string paymentInProgress {
            get {
                return ResourceManager.GetString("paymentInProgress", resourceCulture);
            }
        }
        
        public static string PaymentMethod {
            get {
                return ResourceManager.GetString("PaymentMethod", resourceCulture);
            }
        }
        
        public static string PaymentMethods {
            get {
                return ResourceManager.GetString("PaymentMethods", resourceCulture);
            }
        }
        
        public static string PaymentSuccessful {
            get {
                return ResourceManager.GetString("PaymentSuccessful", resourceCulture);
            }
        }
        
        public static string PaymentTime {
            get {
                return ResourceManager.GetString("PaymentTime", resourceCulture);
            }
        }
        
        public static string PaymentToast1 {
            get {
                return ResourceManager.GetString("PaymentToast1", resourceCulture);
            }
        }
        
        public static string PaymentToast2 {
            get {
                return ResourceManager.GetString("PaymentToast2", resourceCulture);
            }
        }
        
        public static string PaymentToast3 {
            get {
                return ResourceManager.GetString("PaymentToast3", resourceCulture);
            }
        }
        
        public static string PaymentToastFormat {
            get {
                return ResourceManager.GetString("PaymentToastFormat", resourceCulture);
            }
        }
        
        public static string PayMethodDistribution {
            get {
                return ResourceManager.GetString("PayMethodDistribution", resourceCulture);
            }
        }
        
        public static string PayOverTime {
            get {
                return ResourceManager.GetString("PayOverTime", resourceCulture);
            }
        }
        
        public static string PayPrompt {
            get {
                return ResourceManager.GetString("PayPrompt", resourceCulture);
            }
        }
        
        public static string PayTicket {
            get {
                return ResourceManager.GetString("PayTicket", resourceCulture);
            }
        }
        
        public static string PayTicket1 {
            get {
                return ResourceManager.GetString("PayTicket1", resourceCulture);
            }
        }
        
        public static string PayTicket2 {
            get {
                return ResourceManager.GetString("PayTicket2", resourceCulture);
            }
        }
        
        public static string PayTicket3 {
            get {
                return ResourceManager.GetString("PayTicket3", resourceCulture);
            }
        }
        
        public static string PayTicket4 {
            get {
                return ResourceManager.GetString("PayTicket4", resourceCulture);
            }
        }
        
        public static string PayTicket5 {
            get {
                return ResourceManager.GetString("PayTicket5", resourceCulture);
            }
        }
        
        public static string PayTicket6 {
            get {
                return ResourceManager.GetString("PayTicket6", resourceCulture);
            }
        }
        
        public static string PayTicket7 {
            get {
                return ResourceManager.GetString("PayTicket7", resourceCulture);
            }
        }
        
        public static string PayTicketBtn1 {
            get {
                return ResourceManager.GetString("PayTicketBtn1", resourceCulture);
            }
        }
        
        public static string PayTicketBtn2 {
            get {
                return ResourceManager.GetString("PayTicketBtn2", resourceCulture);
            }
        }
        
        public static string PayTicketSentence1 {
            get {
                return ResourceManager.GetString("PayTicketSentence1", resourceCulture);
            }
        }
        
        public static string PayTicketSentence2 {
            get {
                return ResourceManager.GetString("PayTicketSentence2", resourceCulture);
            }
        }
        
        public static string PayTicketSentence3 {
            get {
                return ResourceManager.GetString("PayTicketSentence3", resourceCulture);
            }
        }
        
        public static string PayTicketSentence4 {
            get {
                return ResourceManager.GetString("PayTicketSentence4", resourceCulture);
            }
        }
        
        public static string PayTicketSentence5 {
            get {
                return ResourceManager.GetString("PayTicketSentence5", resourceCulture);
            }
        }
        
        public static string PayTicketSentence6 {
            get {
                return ResourceManager.GetString("PayTicketSentence6", resourceCulture);
            }
        }
        
        public static string PayTicketTitle1 {
            get {
                return ResourceManager.GetString("PayTicketTitle1", resourceCulture);
            }
        }
        
        public static string PayTicketTitle2 {
            get {
                return ResourceManager.GetString("PayTicketTitle2", resourceCulture);
            }
        }
        
        public static string PayTicketTitle3 {
            get {
                return ResourceManager.GetString("PayTicketTitle3", resourceCulture);
            }
        }
        
        public static string PayTicketTitle4 {
            get {
                return ResourceManager.GetString("PayTicketTitle4", resourceCulture);
            }
        }
        
        public static string PayTicketTitle5 {
            get {
                return ResourceManager.GetString("PayTicketTitle5", resourceCulture);
            }
        }
        
        public static string PayTicketTitle6 {
            get {
                return ResourceManager.GetString("PayTicketTitle6", resourceCulture);
            }
        }
        
        public static string PayTicketTitle7 {
            get {
                return ResourceManager.GetString("PayTicketTitle7", resourceCulture);
            }
        }
        
        public static string PayTicketTitle8 {
            get {
                return ResourceManager.GetString("PayTicketTitle8", resourceCulture);
            }
        }
        
        public static string PayToast1 {
            get {
                return ResourceManager.GetString("PayToast1", resourceCulture);
            }
        }
        
        public static string PayToast2 {
            get {
                return ResourceManager.GetString("PayToast2", resourceCulture);
            }
        }
        
        public static string PayUnanswer {
            get {
                return ResourceManager.GetString("PayUnanswer", resourceCulture);
            }
        }
        
        public static string PayUnanswer3 {
            get {
                return ResourceManager.GetString("PayUnanswer3", resourceCulture);
            }
        }
        
        public static string PayUnanswerSentence1 {
            get {
                return ResourceManager.GetString("PayUnanswerSentence1", resourceCulture);
            }
        }
        
        public static string PendingPayment {
            get {
                return ResourceManager.GetString("PendingPayment", resourceCulture);
            }
        }
        
        public static string PendingPaySentence1 {
            get {
                return ResourceManager.GetString("PendingPaySentence1", resourceCulture);
            }
        }
        
        public static string PendingPayTip1 {
            get {
                return ResourceManager.GetString("PendingPayTip1", resourceCulture);
            }
        }
        
        public static string PickUpTip1 {
            get {
                return ResourceManager.GetString("PickUpTip1", resourceCulture);
            }
        }
        
        public static string Pinyin {
            get {
                return ResourceManager.GetString("Pinyin", resourceCulture);
            }
        }
        
        public static string Please {
            get {
                return ResourceManager.GetString("Please", resourceCulture);
            }
        }
        
        public static string Please_Collect_Payment {
            get {
                return ResourceManager.GetString("Please_Collect_Payment", resourceCulture);
            }
        }
        
        public static string Please_Enter_Activation_Code {
            get {
                return ResourceManager.GetString("Please_Enter_Activation_Code", resourceCulture);
            }
        }
        
        public static string Please1 {
            get {
                return ResourceManager.GetString("Please1", resourceCulture);
            }
        }
        
        public static string Please2 {
            get {
                return ResourceManager.GetString("Please2", resourceCulture);
            }
        }
        
        public static string pleaseCustomerUse {
            get {
                return ResourceManager.GetString("pleaseCustomerUse", resourceCulture);
            }
        }
        
        public static string PleaseEnterAPIKey {
            get {
                return ResourceManager.GetString("PleaseEnterAPIKey", resourceCulture);
            }
        }
        
        public static string PleaseEnterLabelName {
            get {
                return ResourceManager.GetString("PleaseEnterLabelName", resourceCulture);
            }
        }
        
        public static string PleaseEnterMemberPhoneNumber {
            get {
                return ResourceManager.GetString("PleaseEnterMemberPhoneNumber", resourceCulture);
            }
        }
        
        public static string PleaseEnterNicknameWithin8Characters {
            get {
                return ResourceManager.GetString("PleaseEnterNicknameWithin8Characters", resourceCulture);
            }
        }
        
        public static string PleaseEnterNum {
            get {
                return ResourceManager.GetString("PleaseEnterNum", resourceCulture);
            }
        }
        
        public static string PleaseEnterRemarkWithin20Characters {
            get {
                return ResourceManager.GetString("PleaseEnterRemarkWithin20Characters", resourceCulture);
            }
        }
        
        public static string PleasePay {
            get {
                return ResourceManager.GetString("PleasePay", resourceCulture);
            }
        }
        
        public static string PleaseScanCodePay {
            get {
                return ResourceManager.GetString("PleaseScanCodePay", resourceCulture);
            }
        }
        
        public static string PleaseSelect {
            get {
                return ResourceManager.GetString("PleaseSelect", resourceCulture);
            }
        }
        
        public static string PleaseSelectDate {
            get {
                return ResourceManager.GetString("PleaseSelectDate", resourceCulture);
            }
        }
        
        public static string PleaseSelectGoods {
            get {
                return ResourceManager.GetString("PleaseSelectGoods", resourceCulture);
            }
        }
        
        public static string PleaseShow {
            get {
                return ResourceManager.GetString("PleaseShow", resourceCulture);
            }
        }
        
        public static string PointExchangeTip1 {
            get {
                return ResourceManager.GetString("PointExchangeTip1", resourceCulture);
            }
        }
        
        public static string PointPayViewToast {
            get {
                return ResourceManager.GetString("PointPayViewToast", resourceCulture);
            }
        }
        
        public static string PointPayViewToast1 {
            get {
                return ResourceManager.GetString("PointPayViewToast1", resourceCulture);
            }
        }
        
        public static string Points {
            get {
                return ResourceManager.GetString("Points", resourceCulture);
            }
        }
        
        public static string PointsRedeemforCash {
            get {
                return ResourceManager.GetString("PointsRedeemforCash", resourceCulture);
            }
        }
        
        public static string Port {
            get {
                return ResourceManager.GetString("Port", resourceCulture);
            }
        }
        
        public static string PortNumber {
            get {
                return ResourceManager.GetString("PortNumber", resourceCulture);
            }
        }
        
        public static string PortNumber1 {
            get {
                return ResourceManager.GetString("PortNumber1", resourceCulture);
            }
        }
        
        public static string PosNo {
            get {
                return ResourceManager.GetString("PosNo", resourceCulture);
            }
        }
        
        public static string POS机号 {
            get {
                return ResourceManager.GetString("POS机号", resourceCulture);
            }
        }
        
        public static string PrePack_Sentence1 {
            get {
                return ResourceManager.GetString("PrePack_Sentence1", resourceCulture);
            }
        }
        
        public static string PrePack_Sentence2 {
            get {
                return ResourceManager.GetString("PrePack_Sentence2", resourceCulture);
            }
        }
        
        public static string PrepackagedLabelTemplate {
            get {
                return ResourceManager.GetString("PrepackagedLabelTemplate", resourceCulture);
            }
        }
        
        public static string PrePackT1 {
            get {
                return ResourceManager.GetString("PrePackT1", resourceCulture);
            }
        }
        
        public static string Press {
            get {
                return ResourceManager.GetString("Press", resourceCulture);
            }
        }
        
        public static string Press1 {
            get {
                return ResourceManager.GetString("Press1", resourceCulture);
            }
        }
        
        public static string PressInOrder {
            get {
                return ResourceManager.GetString("PressInOrder", resourceCulture);
            }
        }
        
        public static string PressInOrder1 {
            get {
                return ResourceManager.GetString("PressInOrder1", resourceCulture);
            }
        }
        
        public static string Prev {
            get {
                return ResourceManager.GetString("Prev", resourceCulture);
            }
        }
        
        public static string Previous_Order {
            get {
                return ResourceManager.GetString("Previous_Order", resourceCulture);
            }
        }
        
        public static string Previous_Step {
            get {
                return ResourceManager.GetString("Previous_Step", resourceCulture);
            }
        }
        
        public static string PreviousPage {
            get {
                return ResourceManager.GetString("PreviousPage", resourceCulture);
            }
        }
        
        public static string Price {
            get {
                return ResourceManager.GetString("Price", resourceCulture);
            }
        }
        
        public static string PriceUnit {
            get {
                return ResourceManager.GetString("PriceUnit", resourceCulture);
            }
        }
        
        public static string PriceVolatileTip1 {
            get {
                return ResourceManager.GetString("PriceVolatileTip1", resourceCulture);
            }
        }
        
        public static string PriceVolatileTip2 {
            get {
                return ResourceManager.GetString("PriceVolatileTip2", resourceCulture);
            }
        }
        
        public static string Pricing_Scale {
            get {
                return ResourceManager.GetString("Pricing_Scale", resourceCulture);
            }
        }
        
        public static string PricingMode {
            get {
                return ResourceManager.GetString("PricingMode", resourceCulture);
            }
        }
        
        public static string PrimaryCategory {
            get {
                return ResourceManager.GetString("PrimaryCategory", resourceCulture);
            }
        }
        
        public static string Print {
            get {
                return ResourceManager.GetString("Print", resourceCulture);
            }
        }
        
        public static string Print_Label_BarcodeCantNull1 {
            get {
                return ResourceManager.GetString("Print_Label_BarcodeCantNull1", resourceCulture);
            }
        }
        
        public static string Print_Label_Label {
            get {
                return ResourceManager.GetString("Print_Label_Label", resourceCulture);
            }
        }
        
        public static string Print_Label_PrePackage {
            get {
                return ResourceManager.GetString("Print_Label_PrePackage", resourceCulture);
            }
        }
        
        public static string Print_Label_PrePackagedLabel {
            get {
                return ResourceManager.GetString("Print_Label_PrePackagedLabel", resourceCulture);
            }
        }
        
        public static string Print_Label_PriceTag {
            get {
                return ResourceManager.GetString("Print_Label_PriceTag", resourceCulture);
            }
        }
        
        public static string Print_Label_Shelf {
            get {
                return ResourceManager.GetString("Print_Label_Shelf", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData {
            get {
                return ResourceManager.GetString("Print_Label_TestData", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData1 {
            get {
                return ResourceManager.GetString("Print_Label_TestData1", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData10 {
            get {
                return ResourceManager.GetString("Print_Label_TestData10", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData2 {
            get {
                return ResourceManager.GetString("Print_Label_TestData2", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData3 {
            get {
                return ResourceManager.GetString("Print_Label_TestData3", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData4 {
            get {
                return ResourceManager.GetString("Print_Label_TestData4", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData5 {
            get {
                return ResourceManager.GetString("Print_Label_TestData5", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData6 {
            get {
                return ResourceManager.GetString("Print_Label_TestData6", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData7 {
            get {
                return ResourceManager.GetString("Print_Label_TestData7", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData8 {
            get {
                return ResourceManager.GetString("Print_Label_TestData8", resourceCulture);
            }
        }
        
        public static string Print_Label_TestData9 {
            get {
                return ResourceManager.GetString("Print_Label_TestData9", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_CashierNum {
            get {
                return ResourceManager.GetString("Print_PayTicket_CashierNum", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_QueneNum {
            get {
                return ResourceManager.GetString("Print_PayTicket_QueneNum", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_SalesTime {
            get {
                return ResourceManager.GetString("Print_PayTicket_SalesTime", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_SaveBag {
            get {
                return ResourceManager.GetString("Print_PayTicket_SaveBag", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_ShowData {
            get {
                return ResourceManager.GetString("Print_PayTicket_ShowData", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_ShowData1 {
            get {
                return ResourceManager.GetString("Print_PayTicket_ShowData1", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_ShowData2 {
            get {
                return ResourceManager.GetString("Print_PayTicket_ShowData2", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_TempSerialNum {
            get {
                return ResourceManager.GetString("Print_PayTicket_TempSerialNum", resourceCulture);
            }
        }
        
        public static string Print_PayTicket_TicketNum {
            get {
                return ResourceManager.GetString("Print_PayTicket_TicketNum", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_DirectCommand {
            get {
                return ResourceManager.GetString("Print_PrinterSet_DirectCommand", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_Driver {
            get {
                return ResourceManager.GetString("Print_PrinterSet_Driver", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_DriverCommand {
            get {
                return ResourceManager.GetString("Print_PrinterSet_DriverCommand", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_DriverFormat {
            get {
                return ResourceManager.GetString("Print_PrinterSet_DriverFormat", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_PortFormat {
            get {
                return ResourceManager.GetString("Print_PrinterSet_PortFormat", resourceCulture);
            }
        }
        
        public static string Print_PrinterSet_SelectPort {
            get {
                return ResourceManager.GetString("Print_PrinterSet_SelectPort", resourceCulture);
            }
        }
        
        public static string Print_Receipt {
            get {
                return ResourceManager.GetString("Print_Receipt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ActualAmt {
            get {
                return ResourceManager.GetString("Print_Receipt_ActualAmt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ActualAmtPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_ActualAmtPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Address {
            get {
                return ResourceManager.GetString("Print_Receipt_Address", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Barcode {
            get {
                return ResourceManager.GetString("Print_Receipt_Barcode", resourceCulture);
            }
        }
        
        public static string Print_Receipt_BarcodeShowTxt {
            get {
                return ResourceManager.GetString("Print_Receipt_BarcodeShowTxt", resourceCulture);
            }
        }
        
        public static string Print_Receipt_BuildPayCash {
            get {
                return ResourceManager.GetString("Print_Receipt_BuildPayCash", resourceCulture);
            }
        }
        
        public static string Print_Receipt_BuildPayCashBag {
            get {
                return ResourceManager.GetString("Print_Receipt_BuildPayCashBag", resourceCulture);
            }
        }
        
        public static string Print_Receipt_Cashier {
            get {
                return ResourceManager.GetString("Print_Receipt_Cashier", resourceCulture);
            }
        }
        
        public static string Print_Receipt_CashierPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_CashierPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ContactNum {
            get {
                return ResourceManager.GetString("Print_Receipt_ContactNum", resourceCulture);
            }
        }
        
        public static string Print_Receipt_ContactNumPoint {
            get {
                return ResourceManager.GetString("Print_Receipt_ContactNumPoint", resourceCulture);
            }
        }
        
        public static string Print_Receipt_CouponPay {
            get {
                return ResourceManager.GetString("Print_Receipt_CouponPay", resourceCulture);
            }
        }
        
        public static string Print_Receipt_DeliveryFee {
            get {
                return ResourceManager.GetString("Print_Receipt_DeliveryFee", resourceCulture);
            }
        }
    }
}
