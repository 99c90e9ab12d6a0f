/*
 * Describes one customer display: a name that CustomerShowUtils matches to choose a protocol, plus
 * serial line settings and command strings that it parses and sends. Command strings hold
 * comma-separated decimal byte values. Both classes serialize to JSON under camelCase property
 * names, and equality between items is decided by comparing those serializations.
 */
using Newtonsoft.Json;
using System;

namespace Cashier.Device.CustomerShow 
{
    /// <summary>
    /// 客显显示设备参数
    /// </summary>
    [Serializable]
    public class CustomerShowItem : IEquatable<CustomerShowItem>
    {
        /// <summary>
        /// CustomerShowUtils treats any Name that contains this text as the generic protocol. A
        /// Name of "None", in any letter case, turns the display off.
        /// </summary>
        public const string Led8nName = "通用";
        /// <summary>
        /// 设备名称
        /// </summary>
        [JsonProperty(PropertyName = "name")]
        public string Name { get; set; }

        /// <summary>
        /// 设备参数
        /// </summary>
        [JsonProperty(PropertyName = "parameter")]
        public GuestShowParameter Parameter { get; set; }
        /// <summary>
        /// Two items are equal only when their JSON text matches exactly, so every serialized
        /// Parameter field counts, each command string included. A null other is never equal.
        /// </summary>
        public bool Equals(CustomerShowItem other)
        {
            if (other == null)
                return false;
            return JsonConvert.SerializeObject(this).Equals(JsonConvert.SerializeObject(other)); ;
        }
    }

    /// <summary>
    /// 客显参数
    /// </summary>
    [Serializable]
    public class GuestShowParameter
    {
        /// <summary>
        /// 串口号
        /// </summary>
        [JsonProperty(PropertyName = "serialPort")]
        public string serialPort { get; set; }
        /// <summary>
        /// 波特率
        /// </summary>
        [JsonProperty(PropertyName = "baundRate")]
        public int baundRate { get; set; }
        /// <summary>
        /// 数据位
        /// </summary>
        [JsonProperty(PropertyName = "dataBits")]
        public int dataBits { get; set; } =8;
        /// <summary>
        /// 停止位
        /// </summary>
        [JsonProperty(PropertyName = "stopBits")]
        public int stopBits { get; set; } = 1;
        [JsonProperty(PropertyName = "initCmd")]
        public string InitCmd { get; set; } 
        /// <summary>
        /// 显示方式 （彩屏显示，数字客显，LED点阵 ...）
        /// </summary>
        [JsonProperty(PropertyName = "displayType")]
        public string DisplayType { get; set; } = "数字客显";
        [JsonProperty(PropertyName = "columnNum")]
        public int ColumnNum { get; set; } = 12;
        [JsonProperty(PropertyName = "rowNum")]
        public int RowNum { get; set; } = 1;
        [JsonProperty(PropertyName = "r1ReadyCmd")]
        public string R1ReadyCmd { get; set; }
        /// <summary>
        /// The 'd' marks where the display text goes. The default splits into "27,81,65," and
        /// ",13", so CustomerShowUtils sends bytes 27, 81 and 65, then the text, then 13. A string
        /// without exactly one 'd' sends no text.
        /// </summary>
        [JsonProperty(PropertyName = "r1DisplayCmd")]
        public string R1DisplayCmd { get; set; } = "27,81,65,d,13";
        [JsonProperty(PropertyName = "r1EndCmd")]
        public string R1EndCmd { get; set; }
        [JsonProperty(PropertyName = "r2ReadyCmd")]
        public string R2ReadyCmd { get; set; }
        [JsonProperty(PropertyName = "r2DisplayCmd")]
        public string R2DisplayCmd { get; set; }
        [JsonProperty(PropertyName = "r2EndCmd")]
        public string R2EndCmd { get; set; }


        [JsonProperty(PropertyName = "oneRowExistLight")]
        public bool OneRowExistLight { get; set; } = true;
        /// <summary>
        /// One light command is chosen per CustomerDisplayType. Once parsed, these defaults give
        /// the same bytes that DisplayDatas writes from its fixed table: 0x1B, 's', then a code
        /// from 48 to 52.
        /// </summary>
        [JsonProperty(PropertyName = "offLightCmd")]
        public string OffLightCmd { get; set; } = "27,115,48";
        [JsonProperty(PropertyName = "priceLightCmd")]
        public string PriceLightCmd { get; set; } = "27,115,49";
        [JsonProperty(PropertyName = "totalLightCmd")]
        public string TotalLightCmd { get; set; } = "27,115,50";
        [JsonProperty(PropertyName = "paidLightCmd")]
        public string PaidLightCmd { get; set; } = "27,115,51";
        [JsonProperty(PropertyName = "changeLightCmd")]
        public string ChangeLightCmd { get; set; } = "27,115,52";
    }
}
