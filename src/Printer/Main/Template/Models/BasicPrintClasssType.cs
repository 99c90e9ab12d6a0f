/*
 * Holds one node of a print template as a bindable object. Each property setter compares the new
 * value with its backing field, stores it only when it differs, and then raises PropertyChanged
 * with the property's name, so listeners such as a UI hear only real changes. Blocks nests further
 * TemplateData nodes, giving a tree of template items. The Json attributes fix the key names
 * Newtonsoft.Json uses when reading or writing the tree. PrintFontStyle is a plain settings bag
 * with an integer TextAlign, unlike the string TextAlign of FontStyleType.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using PropertyChanged;

namespace Printer.Main.Template.Models
{
    /// <inheritdoc />
    /// <summary>
    /// 模板数据类
    /// </summary>
    public class TemplateData : INotifyPropertyChanged
    {
        /// <summary>
        /// 尺寸
        /// </summary>
        private SizeType _size = new SizeType();
        /// <summary>
        /// 位置信息
        /// </summary>
        private PositionType _position = new PositionType();
        /// <summary>
        /// 标签创建的时候生成的唯一标识符
        /// </summary>
        private string _key;

        /// <summary>
        /// 键
        /// </summary>
        [JsonProperty("key")]
        public string Key
        {
            get { return _key; }
            set
            {
                // Ordinal comparison is case-sensitive and treats two nulls as equal. Assigning
                // null over null, or the same text, raises no event, while a change in letter case
                // alone does.
                if (string.Equals(_key, value, StringComparison.Ordinal)) return;
                this._key = value;
                // The name passed here is a plain string, so renaming the property means updating
                // this literal too, or listeners bound by name stop updating.
                OnPropertyChanged(new PropertyChangedEventArgs("Key"));
            }
        }

        /// <summary>
        /// 项目名称
        /// </summary>
        private string _name;

        /// <summary>
        /// 项目名称
        /// </summary>
        [JsonProperty("name")]
        public string Name
        {
            get { return _name; }
            set
            {
                if (string.Equals(_name, value, StringComparison.Ordinal)) return;
                this._name = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Name"));
            }
        }

        /// <summary>
        /// 项目类型
        /// </summary>
        private string _type;

        /// <summary>
        /// 项目类型
        /// </summary>
        [JsonProperty("type")]
        public string Type
        {
            get { return _type; }
            set
            {
                if (string.Equals(_type, value, StringComparison.Ordinal)) return;
                this._type = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Type"));
            }
        }

        /// <summary>
        /// 块
        /// </summary>
        private List<TemplateData> _blocks;

        /// <summary>
        /// 块
        /// </summary>
        [JsonProperty("blocks")]
        public List<TemplateData> Blocks
        {
            get { return _blocks; }
            set
            {
                // List<T> does not override Equals, so this is a reference check. Assigning the
                // same list instance raises nothing, and adding or removing items in the current
                // list never raises Blocks either. Blocks starts as null, unlike Size, Position
                // and FontStyle.
                if (Equals(_blocks, value)) return;
                this._blocks = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Blocks"));
            }
        }

        /// <summary>
        /// 尺寸
        /// </summary>
        [JsonProperty("size")]
        public SizeType Size
        {
            get { return _size; }
            set
            {
                // SizeType has no Equals override, so only a different instance counts as a
                // change. Setting Size.Width on the current object changes the value without any
                // event. The field is preset to a new SizeType, so Size stays non-null unless null
                // is assigned, for example from a JSON null.
                if (Equals(_size, value)) return;
                this._size = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Size"));
            }
        }

        /// <summary>
        /// 位置
        /// </summary>
        [JsonProperty("position")]
        public PositionType Position
        {
            get { return _position; }
            set
            {
                // This is the same reference check as Size. Moving an item by writing Position.X =
                // 10 leaves listeners unaware, whereas assigning new PositionType { X = 10, Y = 0
                // } raises Position.
                if (Equals(_position, value)) return;
                this._position = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Position"));
            }
        }

        /// <summary>
        /// 字体样式
        /// </summary>
        private FontStyleType _fontStyle = new FontStyleType();

        /// <summary>
        /// 字体样式
        /// </summary>
        [JsonProperty("fontStyle")]
        public FontStyleType FontStyle
        {
            get { return _fontStyle; }
            set
            {
                // This is a reference comparison again. FontStyle is preset to an empty
                // FontStyleType whose FontSize is 0 and whose strings are null.
                if (Equals(_fontStyle, value)) return;
                this._fontStyle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("FontStyle"));
            }
        }

        /// <summary>
        /// 是否必填
        /// </summary>
        private bool _required = true;

        /// <summary>
        /// 是否必填
        /// </summary>
        [JsonProperty("required")]
        public bool Required
        {
            // Required defaults to true through its field initializer, so a JSON object without a
            // required key still deserializes as required; only an explicit false clears it.
            get { return _required; }
            set
            {
                if (_required == value) return;
                this._required = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Required"));
            }
        }

        /// <summary>
        /// 是否有尺寸
        /// </summary>
        private bool _hasSize;

        /// <summary>
        /// 是否有尺寸
        /// </summary>
        [JsonProperty("hasSize")]
        public bool HasSize
        {
            get { return _hasSize; }
            set
            {
                if (_hasSize == value) return;
                this._hasSize = value;
                OnPropertyChanged(new PropertyChangedEventArgs("HasSize"));
            }
        }

        /// <summary>
        /// 是否被选中
        /// </summary>
        private bool _selected;

        /// <summary>
        /// 是否被选中
        /// </summary>
        [JsonProperty("selected")]
        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (_selected == value) return;
                this._selected = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Selected"));
            }
        }

        /// <summary>
        /// 是否被选中
        /// </summary>
        private bool _checked;

        /// <summary>
        /// 是否被选中
        /// </summary>
        [JsonProperty("checked")]
        public bool Checked
        {
            get { return _checked; }
            set
            {
                // Checked is stored apart from Selected and from IsChecked, and setting one of
                // these three flags never changes the others.
                if (_checked == value) return;
                this._checked = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Checked"));
            }
        }

        /// <summary>
        /// 是否显示标签
        /// </summary>
        private bool _isShowLabel;

        /// <summary>
        /// 是否显示标签
        /// </summary>
        [JsonProperty("isShowLabel")]
        public bool IsShowLabel
        {
            get { return _isShowLabel; }
            set
            {
                if (_isShowLabel == value) return;
                this._isShowLabel = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsShowLabel"));
            }
        }

        /// <summary>
        /// 布局
        /// </summary>
        private bool _layout;

        /// <summary>
        /// 布局
        /// </summary>
        [JsonProperty("layout")]
        public bool Layout
        {
            get { return _layout; }
            set
            {
                if (_layout == value) return;
                this._layout = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Layout"));
            }
        }

        /// <summary>
        /// 内容
        /// </summary>
        private string _content;

        /// <summary>
        /// 内容
        /// </summary>
        [JsonProperty("content")]
        public string Content
        {
            get { return _content; }
            set
            {
                if (string.Equals(_content, value, StringComparison.Ordinal)) return;
                this._content = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Content"));
            }
        }

        /// <summary>
        /// 条码高度
        /// </summary>
        private int _barCodeHeight;

        /// <summary>
        /// 条码高度
        /// </summary>
        [JsonProperty("barCodeHeight")]
        public int BarCodeHeight
        {
            get { return _barCodeHeight; }
            set
            {
                if (_barCodeHeight == value) return;
                this._barCodeHeight = value;
                OnPropertyChanged(new PropertyChangedEventArgs("BarCodeHeight"));
            }
        }

        /// <summary>
        /// 角度
        /// </summary>
        private int _angle;

        /// <summary>
        /// 角度
        /// </summary>
        [JsonProperty("angle")]
        public int Angle
        {
            get { return _angle; }
            // The setter is internal, so code outside this assembly can read Angle but not set it.
            // Newtonsoft.Json still fills it from the angle key, because the JsonProperty
            // attribute lets it use non-public setters.
            internal set
            {
                if (_angle == value) return;
                this._angle = value;
                OnPropertyChanged(new PropertyChangedEventArgs("Angle"));

            }
        }
        /// <summary>
        /// IsChecked carries no JsonProperty attribute, so the default serializer, if used, writes
        /// it under its C# name IsChecked rather than a lower-case key.
        /// </summary>
        private bool _ischecked;
        /// <summary>
        /// 是否选中
        /// </summary>
        public bool IsChecked
        {
            get { return _ischecked; }
            set
            {
                if (_ischecked == value) return;
                this._ischecked = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsChecked"));

            }
        }

        /// <summary>
        /// 属性变更事件
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 触发属性变更事件
        /// </summary>
        /// <param name="eventArgs"></param>
        protected void OnPropertyChanged(PropertyChangedEventArgs eventArgs)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Handlers run synchronously on the setter's thread after the backing field
                // already holds the new value, so a handler that reads the property sees the
                // updated value.
                handler.Invoke(this, eventArgs);
            }
        }
    }
    /// <summary>
    /// 打印机字体样式
    /// </summary>
    public class PrintFontStyle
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
        public int TextAlign { get; set; }
        /// <summary>
        /// 字体样式
        /// </summary>
        [JsonProperty("fontStyle")]
        public string FontStyleType { get; set; }
        /// <summary>
        /// 文本装饰线
        /// </summary>
        [JsonProperty("textDecorationLine")]
        public string TextDecorationLine { get; set; }
    }
}
