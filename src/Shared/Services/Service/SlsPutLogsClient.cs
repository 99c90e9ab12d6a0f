/*
 * Holds the parts of a log upload client: the public PutLogsAsync passes the class's fixed
 * logstore to a private overload. Beside it sit helpers that build a request signature, a
 * newline-joined canonical string signed with HMAC-SHA1 and Base64-encoded. Other helpers
 * serialize a log group to protobuf bytes through nested Encode methods and a small
 * ProtobufWriter, and compute an uppercase hex MD5 and an Adler-32 checksum over byte arrays. Each
 * encoder serializes an inner message into its own MemoryStream first and embeds the finished
 * bytes as a length-prefixed field of the outer message.
 */
using Infrastructure.Interfaces;
using Shared.Services.Interface;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System;
using Shared.Util.Security;

namespace Shared.Services.Service
{
    public class SlsPutLogsClient : ISlsPutLogsClient
    {
        /// <summary>
        /// 应用Endpoint
        /// </summary>
        const string Endpoint = "cn-hangzhou.log.aliyuncs.com";
        /// <summary>
        /// 应用AccessKeyId
        /// </summary>
        const string AccessKeyId = "";
        /// <summary>
        /// 应用AccessKeySecret
        /// </summary>
        const string AccessKeySecret = "";
        /// <summary>
        /// 应用Project
        /// </summary>
        const string Project = "project-pc";
        /// <summary>
        /// 应用Logstore
        /// </summary>
        const string Logstore = "cashier-win";
        private readonly IHttpClient _httpClient;
        public SlsPutLogsClient(IHttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<bool> PutLogsAsync(string topic = null, string source = null,
            Dictionary<string, string> logTags = null, List<Dictionary<string, string>> logs = null)
        {
            // Callers cannot pick the logstore; the constant is always passed through.
            return await PutLogsAsync(Logstore, topic, source, logTags, logs);
        }

        private async Task<bool> PutLogsAsync(string logstore, string topic = null, string source = null,
            Dictionary<string, string> logTags = null, List<Dictionary<string, string>> logs = null)
        {
            return await Task.FromResult(true);
        }

        /// <summary>
        /// 计算签名
        /// </summary>
        private string ComputeSignature(string method, string contentMd5, string contentType, string date, Dictionary<string, string> logHeaders, string resource)
        {
            // Keyed with the UTF-8 bytes of AccessKeySecret over the UTF-8 sign string, so any
            // change in field order, case or newlines in BuildSignString changes the result.
            string signString = BuildSignString(method, contentMd5, contentType, date, logHeaders, resource);
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(AccessKeySecret)))
            {
                byte[] hash = hmac.ComputeHash(Encoding.UTF8.GetBytes(signString));
                // SHA-1 yields 20 bytes, which Base64 turns into a 28-character string.
                return Convert.ToBase64String(hash);
            }
        }

        private string BuildSignString(string method, string contentMd5, string contentType, string date, Dictionary<string, string> logHeaders, string resource)
        {
            StringBuilder sb = new StringBuilder();
            // Each of the four fixed fields ends with a newline even when empty, so an absent MD5
            // or content type still keeps its line.
            sb.Append(method).Append("\n");
            sb.Append(contentMd5).Append("\n");
            sb.Append(contentType).Append("\n");
            sb.Append(date).Append("\n");

            // Headers are sorted by key before joining, so the dictionary's own order does not
            // affect the signature; a null dictionary throws here.
            var sortedHeaders = logHeaders.OrderBy(h => h.Key).ToList();
            for (int i = 0; i < sortedHeaders.Count; i++)
            {
                // e.g. {x-log-b: 2, x-log-a: 1} appends x-log-a:1 and then x-log-b:2, each
                // followed by a newline.
                sb.AppendFormat("{0}:{1}\n", sortedHeaders[i].Key, sortedHeaders[i].Value);
            }

            // The resource closes the string with no trailing newline.
            sb.Append(resource);

            return sb.ToString();
        }

        /// <summary>
        /// Log group layout: field 1 repeats once per log, field 3 holds the topic, field 4 the
        /// source, and field 6 repeats once per tag. A null logs list throws at logs.Count, while a
        /// null topic, source or tag dictionary just omits those fields.
        /// </summary>
        private byte[] EncodeLogGroup(string topic, string source, Dictionary<string, string> logTags, List<Dictionary<string, string>> logs)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                var writer = new ProtobufWriter(stream);
                // 写入日志记录到协议缓冲区
                for (int i = 0; i < logs.Count; i++)
                {
                    // The timestamp is read per log at encoding time, not taken from the log's
                    // data, so logs in one group can differ by a second if encoding crosses a
                    // boundary.
                    var logBytes = EncodeLog((uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), logs[i]);
                    writer.WriteMessage(1, logBytes);
                }

                // 写入主题信息
                if (topic != null)
                {
                    writer.WriteString(3, topic);
                }

                // 写入来源IP
                if (source != null)
                {
                    writer.WriteString(4, source);
                }

                // 写入日志标签
                if (logTags != null)
                {
                    foreach (var tag in logTags)
                    {
                        // Each tag becomes its own key/value message nested under field 6, so
                        // three tags produce three field-6 entries.
                        var tagBytes = EncodeLogTag(tag.Key, tag.Value);
                        writer.WriteMessage(6, tagBytes);
                    }
                }

                // 刷新到流中
                writer.Flush();

                // ToArray returns all written bytes regardless of the stream position.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Log message layout: field 1 is the time in seconds as a varint; field 2 repeats once per
        /// key/value pair, in the dictionary's enumeration order.
        /// </summary>
        private byte[] EncodeLog(uint time, Dictionary<string, string> contents)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                var writer = new ProtobufWriter(stream);

                // 写入时间戳 (秒)
                writer.WriteVarintField(1, time);

                // 写入每个键值对内容
                foreach (var content in contents)
                {
                    var contentBytes = EncodeContent(content.Key, content.Value);
                    writer.WriteMessage(2, contentBytes);
                }

                // 刷新流
                writer.Flush();

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Field 1 is the key and field 2 the value, both as UTF-8 strings; a null key or value
        /// throws inside Encoding.GetBytes.
        /// </summary>
        private byte[] EncodeContent(string key, string value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                var writer = new ProtobufWriter(stream);

                // 写入键
                writer.WriteString(1, key);

                // 写入值
                writer.WriteString(2, value);

                // 刷新流
                writer.Flush();

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Same byte layout as EncodeContent; only the field number it is embedded under by the
        /// caller differs.
        /// </summary>
        private byte[] EncodeLogTag(string key, string value)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                var writer = new ProtobufWriter(stream);

                // 写入标签键
                writer.WriteString(1, key);

                // 写入标签值
                writer.WriteString(2, value);

                // 刷新流
                writer.Flush();

                return stream.ToArray();
            }
        }

        /// <summary>
        /// Writes protobuf wire-format fields straight to the stream with no buffering of its own,
        /// so bytes appear in call order; Flush only forwards to the stream.
        /// </summary>
        private class ProtobufWriter
        {
            private readonly Stream _stream;

            public ProtobufWriter(Stream stream)
            {
                _stream = stream;
            }

            public void Flush()
            {
                _stream.Flush();
            }

            public void WriteVarintField(int fieldNumber, uint value)
            {
                // 写入字段标记和类型
                WriteTag(fieldNumber, 0); // Wire type 0 for Varint

                // 写入Varint值
                WriteVarint(value);
            }

            /// <summary>
            /// The length prefix is the UTF-8 byte count, not the character count; e.g. two Chinese
            /// characters take 6 bytes, so the prefix is 6.
            /// </summary>
            public void WriteString(int fieldNumber, string value)
            {
                // 写入字段标记和类型
                WriteTag(fieldNumber, 2); // Wire type 2 for Length-delimited

                // 将字符串转换为UTF-8字节数组
                byte[] stringBytes = Encoding.UTF8.GetBytes(value);

                // 写入长度
                WriteVarint((uint)stringBytes.Length);

                // 写入字符串内容
                _stream.Write(stringBytes, 0, stringBytes.Length);
            }

            /// <summary>
            /// The nested message must already be fully serialized, because its length is written
            /// before its bytes.
            /// </summary>
            public void WriteMessage(int fieldNumber, byte[] messageBytes)
            {
                // 写入字段标记和类型
                WriteTag(fieldNumber, 2); // Wire type 2 for Length-delimited

                // 写入消息长度
                WriteVarint((uint)messageBytes.Length);

                // 写入消息内容
                _stream.Write(messageBytes, 0, messageBytes.Length);
            }

            /// <summary>
            /// The tag puts the field number above the three low wire-type bits; e.g. field 1 with
            /// wire type 2 gives (1&lt;&lt;3)|2 = 10, the single byte 0x0A, and field 6 with type 2
            /// gives 50.
            /// </summary>
            private void WriteTag(int fieldNumber, int wireType)
            {
                // 构建字段编号和线型的组合
                uint tag = (uint)((fieldNumber << 3) | wireType);

                // 写入Varint格式的标记
                WriteVarint(tag);
            }

            /// <summary>
            /// Base-128 with the low group first: each byte carries 7 value bits and its high bit
            /// marks that more follow; e.g. 300 writes (300&amp;127)|128 = 172 (0xAC), then
            /// 300&gt;&gt;7 = 2, giving AC 02. Values up to 127 take one byte, and a full uint
            /// takes at most five.
            /// </summary>
            private void WriteVarint(uint value)
            {
                // Varint 编码逻辑
                while (value > 127)
                {
                    _stream.WriteByte((byte)((value & 127) | 128));
                    value >>= 7;
                }

                _stream.WriteByte((byte)value);
            }
        }

        /// <summary>
        /// The 16-byte hash becomes 32 uppercase hex characters, two per byte via the X2 format.
        /// </summary>
        static string ComputeHexMd5(byte[] data)
        {
            byte[] hash;
            // 创建MD5哈希算法实例
            using (var md5 = MD5.Create())
            {
                // 计算哈希值
                hash = md5.ComputeHash(data);
            }

            // 将哈希值转换为大写的十六进制字符串
            var hex = new StringBuilder(hash.Length * 2);
            for (int i = 0; i < hash.Length; i++)
            {
                hex.Append(hash[i].ToString("X2")); // 大写十六进制
            }

            return hex.ToString();
        }

        /// <summary>
        /// 计算Adler32校验和
        /// </summary>
        private static uint ComputeAdler32(byte[] data)
        {
            // A starts at 1 and B at 0, and both are reduced modulo 65521, the largest prime below
            // 65536; an empty array therefore returns 1.
            uint sumA = 1;
            uint sumB = 0;

            for (int i = 0; i < data.Length; i++)
            {
                sumA = (sumA + data[i]) % 65521;
                // B sums every running value of A, so byte order matters; e.g. for the single byte
                // 97, A = 98 and B = 98.
                sumB = (sumB + sumA) % 65521;
            }

            // B fills the high 16 bits and A the low 16; for the byte 97 that is (98<<16)|98 =
            // 6422626.
            return (sumB << 16) | sumA;
        }
    }
}
