/*
 * Holds a scale's connection fields as plain settable properties, with no logic.
 */
namespace Cashier.Main.Business.Sync
{
    /// <summary>
    /// 旧版大华条码秤的连接信息，迁移时存入 BarcodeScaleItem.OldScalesInfo
    /// </summary>
    public class DaHuaProtocol
    {
        /// <summary>
        /// Property names keep their lowercase and underscore forms; renaming one changes the
        /// member name any reader of this type sees.
        /// </summary>
        public string device_id { get; set; }
        /// <summary>
        /// Address values are kept as strings; nothing here checks their format.
        /// </summary>
        public string ipAddress { get; set; }
        public string macAddress { get; set; }
        /// <summary>
        /// The port is a string, not a number.
        /// </summary>
        public string port { get; set; }
        public string model_no { get; set; }
        public string guipayIP { get; set; }
        public string balanceId { get; set; }
        /// <summary>
        /// The two flags default to false when not set.
        /// </summary>
        public bool isConnected { get; set; }
        public bool isGetMember { get; set; }
        public string name { get; set; }
        public string type { get; set; }
    }
}
