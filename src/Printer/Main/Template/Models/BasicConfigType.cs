using Newtonsoft.Json;
using System.Collections.Generic;

namespace Printer.Main.Template.Models
{
    /// <summary>
    /// 模板基本配置类
    /// </summary>
    public class ConfigType
    {
        /// <summary>
        /// 键
        /// </summary>
        [JsonProperty("key")]
        public string Key { get; set; }
        /// <summary>
        /// 块名
        /// </summary>
        [JsonProperty("BlockName")]
        public string blockName { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
        /// <summary>
        /// 选项
        /// </summary>
        [JsonProperty("options")]
        public List<Option> Options { get; set; }
    }

    /// <summary>
    /// 选项
    /// </summary>
    public class Option
    {
        /// <summary>
        /// 键
        /// </summary>
        [JsonProperty("key")]
        public int Key { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        [JsonProperty("content")]
        public string Content { get; set; }
        /// <summary>
        /// 选项
        /// </summary>
        [JsonProperty("options")]
        public List<ConfigType> Options { get; set; }

    }

    /// <summary>
    /// 尺寸类型
    /// </summary>
    public class SizeType
    {
        /// <summary>
        /// 宽度
        /// </summary>
        [JsonProperty("width")]
        public int Width { get; set; }
        /// <summary>
        /// 高度
        /// </summary>
        [JsonProperty("height")]
        public int Height { get; set; }
    }

    /// <summary>
    /// 位置类型
    /// </summary>
    public class PositionType
    {
        /// <summary>
        /// X坐标
        /// </summary>
        [JsonProperty("x")]
        public int X { get; set; }
        /// <summary>
        /// Y坐标
        /// </summary>
        [JsonProperty("y")]
        public int Y { get; set; }
    }

    /// <summary>
    /// 字体样式类型
    /// </summary>
    public class FontStyleType
    {
        /// <summary>
        /// 字体大小
        /// </summary>
        [JsonProperty("fontSize")]
        public int FontSize { get; set; }
        /// <summary>
        /// 字体粗细
        /// </summary>
        [JsonProperty("fontWeight")]
        public string FontWeight { get; set; }
        /// <summary>
        /// 文本对齐方式
        /// </summary>
        [JsonProperty("textAlign")]
        public string TextAlign { get; set; }
    }
}
