/*
 * Describes one element placed on a label template as a bindable model: its kind, key, content and
 * caption text, position, font, barcode height, rotation, size and alignment. Every setter skips a
 * value equal to the current one and otherwise stores it and notifies through OnPropertyChanged.
 * FromKeyContent is the factory: it reads the caption for a label key from an attribute on the
 * enum member, then fills Key, Text, Content and type in one object initializer.
 */
using Cashier.Common.Enums;
using Cashier.Infrastructure;
using Cashier.Infrastructure.Attr;
using Cashier.Infrastructure.Model;
using HardwareDevice;
using System.ComponentModel.DataAnnotations;

namespace Cashier.Model
{
    /// <summary>
    /// 模板标签 - 元素 
    /// </summary>
    public class LabelTemplateElement : BaseModel
    {
        private string? imgPath;
        private ElementType elementType;

        private bool isChecked;
        private EnumLabelTemplateElement key;
        private string? content;
        private string? text;
        private int x;
        private int y;
        private string? fontName;
        /// <summary>
        /// Defaults that every new element starts with: font size 12, weight string "正常" and
        /// barcode height 7. Position, angle, rotation centre, width and height start at 0.
        /// </summary>
        private int fontsize = 12;
        private string fontWeight = "正常";
        private int barCodeHeight = 7;
        private int angle;
        private double centerX;
        private double centetY;
        private string? middleText;
        private int width;
        private int height;
        private AlignStyle alignStyle;

        public string? ImgPath
        {
            get => imgPath;
            set
            {
                if (string.Equals(imgPath, value, StringComparison.Ordinal))
                {
                    return;
                }

                imgPath = value;
                OnPropertyChanged(nameof(ImgPath));
            }
        }

        /// <summary>
        /// The property is named type in lower case and notifies under that exact name, so a
        /// binding path must use "type", not the field name elementType.
        /// </summary>
        public ElementType type
        {
            get => elementType;
            set
            {
                if (elementType == value)
                {
                    return;
                }

                elementType = value;
                OnPropertyChanged(nameof(type));
            }
        }

        public bool IsChecked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }

                isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// 标签元素的key
        /// </summary>
        public EnumLabelTemplateElement Key
        {
            get => key;
            set
            {
                if (key == value)
                {
                    return;
                }

                key = value;
                OnPropertyChanged(nameof(Key));
            }
        }

        /// <summary>
        /// 标签元素的内容
        /// </summary>
        public string? Content
        {
            get => content;
            set
            {
                // Ordinal comparison means null and an empty string are different values, so
                // switching between them raises a notification.
                if (string.Equals(content, value, StringComparison.Ordinal))
                {
                    return;
                }

                content = value;
                OnPropertyChanged(nameof(Content));
            }
        }


        /// <summary>
        /// 标签元素文本
        /// </summary>
        public string? Text
        {
            get => text;
            set
            {
                if (string.Equals(text, value, StringComparison.Ordinal))
                {
                    return;
                }

                text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// x坐标
        /// </summary>
        public int X
        {
            get => x;
            set
            {
                if (x == value)
                {
                    return;
                }

                x = value;
                OnPropertyChanged(nameof(X));
            }
        }

        public int Y
        {
            get => y;
            set
            {
                if (y == value)
                {
                    return;
                }

                y = value;
                OnPropertyChanged(nameof(Y));
            }
        }

        /// <summary>
        /// Starts null; unlike size and weight, no default font name is set here.
        /// </summary>
        public string? FontName
        {
            get => fontName;
            set
            {
                if (string.Equals(fontName, value, StringComparison.Ordinal))
                {
                    return;
                }

                fontName = value;
                OnPropertyChanged(nameof(FontName));
            }
        }

        /// <summary>
        /// Zero or negative sizes are stored without any check.
        /// </summary>
        public int Fontsize
        {
            get => fontsize;
            set
            {
                if (fontsize == value)
                {
                    return;
                }

                fontsize = value;
                OnPropertyChanged(nameof(Fontsize));
            }
        }

        /// <summary>
        /// Declared nullable even though the field starts with a value; assigning null is accepted
        /// and stored.
        /// </summary>
        public string? FontWeight
        {
            get => fontWeight;
            set
            {
                if (string.Equals(fontWeight, value, StringComparison.Ordinal))
                {
                    return;
                }

                fontWeight = value;
                OnPropertyChanged(nameof(FontWeight));
            }
        }

        public int BarCodeHeight
        {
            get => barCodeHeight;
            set
            {
                if (barCodeHeight == value)
                {
                    return;
                }

                barCodeHeight = value;
                OnPropertyChanged(nameof(BarCodeHeight));
            }
        }

        /// <summary>
        /// 顺时针旋转角度
        /// </summary>
        public int Angle
        {
            get => angle;
            set
            {
                // The value is stored as given and never wrapped into 0 to 359, so 0 and 360 count
                // as different values and switching between them notifies.
                if (angle == value)
                {
                    return;
                }

                angle = value;
                OnPropertyChanged(nameof(Angle));
            }
        }

        /// <summary>
        /// 旋转中心X坐标
        /// </summary>
        public double CenterX
        {
            get => centerX;
            set
            {
                // Plain double equality: NaN never equals itself, so assigning NaN notifies every
                // time, while 0.0 and -0.0 compare equal and a switch between them is ignored.
                if (centerX == value)
                {
                    return;
                }

                centerX = value;
                OnPropertyChanged(nameof(CenterX));
            }
        }

        /// <summary>
        /// 旋转中心Y坐标
        /// </summary>
        public double CentetY
        {
            get => centetY;
            set
            {
                if (centetY == value)
                {
                    return;
                }

                centetY = value;
                OnPropertyChanged(nameof(CentetY));
            }
        }

        public string? MiddleText
        {
            get => middleText;
            set
            {
                if (string.Equals(middleText, value, StringComparison.Ordinal))
                {
                    return;
                }

                middleText = value;
                OnPropertyChanged(nameof(MiddleText));
            }
        }

        /// <summary>
        /// 文本宽度
        /// </summary>
        public int Width
        {
            get => width;
            set
            {
                if (width == value)
                {
                    return;
                }

                width = value;
                OnPropertyChanged(nameof(Width));
            }
        }

        /// <summary>
        /// 文本高度
        /// </summary>
        public int Height
        {
            get => height;
            set
            {
                if (height == value)
                {
                    return;
                }

                height = value;
                OnPropertyChanged(nameof(Height));
            }
        }

        /// <summary>
        /// 文本对齐样式
        /// </summary>
        public AlignStyle AlignStyle
        {
            get=> alignStyle;
            set
            {
                if (alignStyle == value)
                {
                    return;
                }

                alignStyle = value;
                OnPropertyChanged(nameof(AlignStyle));
            }
        }

        /// <summary>
        /// 通过key获取初始化模板标签
        /// </summary>
        /// <param name="key"></param>
        /// <param name="content"></param>
        /// <param name="elementType"></param>
        /// <returns></returns>
        public static LabelTemplateElement FromKeyContent(EnumLabelTemplateElement key, string content,
            ElementType elementType = ElementType.Text)
        {
            // Reads the Text property of the LabelShowTextAttribute on this enum member through
            // the GetAttributeProperty extension. That caption becomes the element's Text, while
            // the caller's string goes to Content.
            var text = key.GetAttributeProperty<string>(typeof(LabelShowTextAttribute), nameof(LabelShowTextAttribute.Text));
            // The initializer runs the setters in the written order, so each assignment that
            // differs from the field's default raises its own notification; an assignment equal to
            // the default raises nothing.
            LabelTemplateElement element = new LabelTemplateElement
            {
                Key = key,
                Text = text,
                Content = content,
                type = elementType
            };
            return element;
        }
    }
}
