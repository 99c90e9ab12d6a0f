using System.ComponentModel;

namespace Cashier.UIPro.Controls.Carousel
{
    /// <summary>
    /// 轮播项：IsVisible 变化时轮播重建分页
    /// </summary>
    public interface IPageCarouselItem : INotifyPropertyChanged
    {
        bool IsVisible { get; }
    }
}
