/*
 * Holds a scale's connection fields as plain settable properties, with no logic.
 */
namespace Cashier.Main.Business.Sync
{
    /// <summary>
    /// 旧版顶尖条码秤的连接信息，迁移时存入 BarcodeScaleItem.OldScalesInfo
    /// </summary>
    public class DingJianProtocol
    {
        /// <summary>
        /// Property names keep their lowercase and underscore forms; renaming one changes the
        /// member name any reader of this type sees.
        /// </summary>
        public string device_id { get; set; }
        public string ipAddress { get; set; }
        /// <summary>
        /// The port is a string, not a number.
        /// </summary>
        public string port { get; set; }
        public bool isConnected { get; set; }
        public string balanceId { get; set; }
        public string type { get; set; }
        public string soft_ware_key { get; set; }
        public string soft_ware_version { get; set; }
        public bool isGetMember { get; set; }
        public string name { get; set; }
        /// <summary>
        /// BarcodeMemberSetting declares no members, so this only records whether an instance is
        /// present or null.
        /// </summary>
        public BarcodeMemberSetting obj { get; set; }
        /// <summary>
        /// BarcodeProducePromotionSetting also declares no members; as with obj, only presence or
        /// null carries meaning.
        /// </summary>
        public BarcodeProducePromotionSetting bc { get; set; }
    }
}
