/*
 * Pairs an image for display with a name, raising change notifications when either changes.
 */
using Prism.Mvvm;
using System;
using System.Windows.Media;

namespace Cashier.Model.Product
{
    /// <summary>
    /// 既要展示图片，又要传参的，所以专门定义一个类
    /// </summary>
    public class PhotographInfo : BindableBase
    {
        public ImageSource Img
        {
            get
            {
                return img;
            }

            set
            {
                // SetProperty also compares, so this check only skips the call when the value is
                // equal.
                if (object.Equals(img, value))
                {
                    return;
                }
                SetProperty(ref img, value);
            }
        }
        private ImageSource img;

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                // string.Equals with no comparison argument is ordinal, as in the other models.
                if (string.Equals(name, value))
                {
                    return;
                }
                name = value;
                OnPropertyChanged(nameof(Name));
            }
        }
        private string name;
    }
}
