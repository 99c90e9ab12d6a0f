/*
 * Holds shared string keys. Most are declared with nameof, so their values equal their own member
 * names; for example, SendProductView is "SendProductView".
 */
namespace Scales.Main.Common
{
    public class ScaleConst
    {
        public const string SendProductView = nameof(SendProductView);
        public const string ReqSourceType = nameof(ReqSourceType);
        public const string BarCodeSelectView = nameof(BarCodeSelectView);
        public const string ScaleProcessView = nameof(ScaleProcessView);
        public const string SelectProductIds = nameof(SelectProductIds);
        public const string BarCodeScaleModel = nameof(BarCodeScaleModel);
        /// <summary>
        /// The Key-suffixed entries use literals without the suffix, so ConnectStateKey is
        /// "ConnectState" and ScaleListKey is "ScaleList".
        /// </summary>
        public const string ConnectStateKey = "ConnectState";
        public const string BarcodeSendListObj = nameof(BarcodeSendListObj);
        public const string ProductList = nameof(ProductList);
        public const string BarcodeSendList = nameof(BarcodeSendList);
        public const string ClearScaleinfo = nameof(ClearScaleinfo);
        public const string ScaleListKey = "ScaleList";
        public const string EditItemKey = "EditItem";
        public const string AddItemKey = "AddItem";

    }
}
