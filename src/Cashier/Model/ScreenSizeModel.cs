/*
 * Holds a screen's width and height as a bindable pair whose setters ignore an equal value and
 * notify otherwise.
 */
using Cashier.Infrastructure.Model;

namespace Cashier.Model
{
    public class ScreenSizeModel : BaseModel
    {
        /// <summary>
        /// The constructor goes through the setters, not the fields, so a 0 argument leaves the
        /// field at its default and raises nothing, while any other value is stored and notified.
        /// </summary>
        public ScreenSizeModel(double width, double height)
        {
            this.ActualWidth = width;
            this.ActualHeght = height;
        }

        private double actualWidth;
        /// <summary>
        /// 分辨率宽度
        /// </summary>
        public double ActualWidth
        {
            get => actualWidth;
            set
            {
                if (actualWidth == value)
                {
                    return;
                }
                actualWidth = value;
                OnPropertyChanged(nameof(ActualWidth));
            }
        }
        private double actualHeght;
        /// <summary>
        /// 分辨率高度
        /// </summary>
        public double ActualHeght
        {
            get => actualHeght;
            set
            {
                if (actualHeght == value)
                {
                    return;
                }
                actualHeght = value;
                OnPropertyChanged(nameof(ActualHeght));
            }
        }

    }
}
