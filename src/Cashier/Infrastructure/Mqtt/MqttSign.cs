/*
 * Builds MQTT connection credentials from a product key, a device name and a device secret.
 * calculate fills the three fields and the get methods return them. Before calculate runs, or
 * after it returns early on a null argument, the getters return the earlier values.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cashier.Infrastructure.Mqtt
{
    /// <summary>
    /// 设备三元组计算mqtt连接的clientId、username、password（hmacsha256签名，TLS连接 securemode=2）
    /// </summary>
    public class MqttSign
    {
        private string _clientid = "";
        private string _username = "";
        private string _password = "";

        public void calculate(string productKey, string deviceName, string deviceSecret)
        {
            if (productKey == null || deviceName == null || deviceSecret == null)
            {
                return;
            }
            // The same millisecond Unix time goes into both the signed text and the client id, so
            // the password matches only that client id.
            var timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
            var clientId = productKey + "." + deviceName;
            this._username = deviceName + "&" + productKey;
            // For example, productKey pk and deviceName d at timestamp 1000 give
            // clientIdpk.ddeviceNamedproductKeypktimestamp1000. HMAC-SHA256 keyed by the secret
            // signs this text, and the result is written as lowercase hex.
            var plainPasswd = "clientId" + clientId + "deviceName" + deviceName + "productKey" + productKey + "timestamp" + timestamp;
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(deviceSecret)))
            {
                this._password = Convert.ToHexString(hmac.ComputeHash(Encoding.UTF8.GetBytes(plainPasswd))).ToLowerInvariant();
            }
            // With the same inputs this gives
            // pk.d|timestamp=1000,securemode=2,signmethod=hmacsha256| and the username d&pk.
            this._clientid = clientId + "|timestamp=" + timestamp + ",securemode=2,signmethod=hmacsha256|";
        }

        public string getClientid()
        {
            return this._clientid;
        }

        public string getUsername()
        {
            return this._username;
        }

        public string getPassword()
        {
            return this._password;
        }
    }
}
