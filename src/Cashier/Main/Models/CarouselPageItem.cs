/*
 * Describes one page of the carousel control: its display name, its position index and whether it
 * is shown.
 */
using System.ComponentModel;
using Cashier.UIPro.Controls.Carousel;
using PropertyChanged;

namespace Cashier.Main.Models
{

    public class CarouselPageItem : IPageCarouselItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Pages start out visible until this is set to false.
        /// </summary>
        public bool IsVisible { get; set; } = true;
        public string Name { get; set; }
        public int Index { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
