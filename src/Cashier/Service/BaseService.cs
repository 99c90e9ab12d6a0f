/*
 * Shared base for the request services: it flattens a request object into a string dictionary,
 * signs it and posts it as JSON, and also offers RSA-over-MD5 signing and verification for
 * dictionaries. PostAsync stamps the merchant and terminal numbers onto the request first, then
 * flattens it with ObjToDictionary, then appends key_sign, so the identifiers are covered by the
 * signature while the signature itself is not. The RSA methods build one canonical string: entries
 * sorted by key, null values dropped, joined as key=value pairs with &.
 */
using Cashier.Common.Config;
using Cashier.Common.Share;
using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.Http;
using Cashier.Infrastructure.Http.Request;
using Cashier.Infrastructure.Security;
using Cashier.Service.Interface;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace Cashier.Service
{
    public class BaseService
    {
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        public virtual async Task<T> PostAsync<T>(object obj) where T : ResponseBase, new()
        {
            // obj must be a RequestBase; any other type leaves request null, and the next line
            // throws NullReferenceException.
            var request = obj as RequestBase;
            request.merchant_no = PosInfo.MerchantNo;
            request.terminal_id = PosInfo.TerminalNo;

            var dic = ObjToDictionary(obj);
            // The signature is computed from the flattened properties plus the POS token and added
            // last; the JSON body is this dictionary, so only properties that pass
            // ObjToDictionary's filters are sent.
            dic.Add("key_sign", KeySign(dic, PosInfo.Token));
            return await HttpClientRequest.RequestAsync<T>(System.Net.Http.HttpMethod.Post, UrlHelper.CreateUrl(request.Url, request.MethodName.GetRequestName()), JsonConvert.SerializeObject(dic));
        }
        public IDictionary<string, string> ObjToDictionary(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");
            var dic = new Dictionary<string, string>();
            var properties = obj.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
            foreach (var property in properties)
            {
                // Ignore drops the property, Public adds it even when null or blank, and Private
                // or unattributed properties are added only with a non-blank value; for example,
                // an unattributed property holding "  " is left out, while a Public one keeps it.
                var customAttribute = property.GetCustomAttribute<RequestCustomAttribute>();
                if (customAttribute != null)
                {
                    if (customAttribute.AttrType == Cashier.Common.Enums.AttrEnums.AttrType.Ignore)
                        continue;
                    if (customAttribute.AttrType == Cashier.Common.Enums.AttrEnums.AttrType.Public)
                    {
                        dic.Add(property.Name, property.GetValue(obj, null)?.ToString());
                    }
                    if (customAttribute.AttrType == Cashier.Common.Enums.AttrEnums.AttrType.Private)
                    {
                        var val = property.GetValue(obj, null);
                        if (val != null && !string.IsNullOrWhiteSpace(val.ToString()))
                            dic.Add(property.Name, val.ToString());
                    }
                }
                else
                {
                    var val = property.GetValue(obj, null);
                    if (val != null && !string.IsNullOrWhiteSpace(val.ToString()))
                        dic.Add(property.Name, val.ToString());
                }
            }
            return dic;
        }
        public virtual string KeySign(IDictionary<string, string> parameters, string token = "")
        {
            return KeySignUtil.KeySign(parameters, token);
        }

        public virtual string KeySignRsa(IDictionary<string, string> parameters, string key)
        {
            if (parameters == null || parameters.Count == 0)
            {
                return string.Empty;
            }
            parameters = (from a in parameters
                          orderby a.Key
                          select a).ToDictionary((KeyValuePair<string, string> o) => o.Key, (KeyValuePair<string, string> p) => p.Value);
            StringBuilder stringBuilder = new StringBuilder();
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                // An entry is skipped only when its value is null or its key lowercases to exactly
                // "keysign"; for {b=2, a=1, c=null} the string that is hashed and encrypted is
                // a=1&b=2.
                if (parameter.Value != null && parameter!.Key .ToLower() != "keysign")
                {
                    stringBuilder.Append(parameter.Key + "=" + parameter.Value + "&");
                }
            }
            return RsaUtil.EncryptBase64(Md5Util.Md5(stringBuilder.ToString().TrimEnd('&'), false), key);
        }
        /// <summary>
        /// RSA
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="base64Ciphertext"></param>
        /// <returns></returns>
        public virtual bool VerifySignRsa(IDictionary<string, string> parameters, string base64Ciphertext, string privatKey)
        {
            // An empty signature or an empty dictionary fails verification without any decryption
            // being attempted.
            if (string.IsNullOrEmpty(base64Ciphertext))
            {
                return false;
            }
            if (parameters == null || parameters.Count == 0)
            {
                return false;
            }
            try
            {
                parameters = (from a in parameters
                              orderby a.Key
                              select a).ToDictionary((KeyValuePair<string, string> o) => o.Key, (KeyValuePair<string, string> p) => p.Value);
                StringBuilder stringBuilder = new StringBuilder();
                foreach (KeyValuePair<string, string> parameter in parameters)
                {
                    if (parameter.Value != null && parameter.Key!.ToLower() != "keysign")
                    {
                        stringBuilder.Append(parameter.Key + "=" + parameter.Value + "&");
                    }
                }
                // The ciphertext is decrypted with the private key and compared, ignoring case,
                // with the MD5 of the canonical string; a decryption error is logged and reported
                // as false.
                var desc = RsaUtil.DecryptByPrivateKeyBase64(base64Ciphertext, privatKey).ToLower();
                var key = Md5Util.Md5(stringBuilder.ToString().TrimEnd('&'), false).ToLower();
                return string.Equals(desc, key);
            }
            catch (Exception ex)
            {
                _logger.Error(ex);
                return false;
            }
        }
    }
}
