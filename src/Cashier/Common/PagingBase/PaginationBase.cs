/*
 * Provides bindable paging state for list view models: a 1-based page index, a page size and a
 * flag for whether more items remain. It also gives access to a dispatcher service that is
 * resolved from the Prism container on every read, so ContainerLocator must be set up before that
 * property is used.
 */
using System.Runtime.CompilerServices;
using Prism.Ioc;

namespace Cashier.Common.PagingBase
{
    /// <summary>
    /// Paging Count and Status Management Base Class
    /// </summary>
    public abstract class PaginationBase : Prism.Mvvm.BindableBase
    {
        /// <summary>
        /// 界面线程调度（从容器取）
        /// </summary>
        protected Cashier.Interfaces.IDispatcherService DispatcherService => ContainerLocator.Container.Resolve<Cashier.Interfaces.IDispatcherService>();

        /// <summary>
        /// The defaults start on page 1 with 60 items per page, and assume more items exist until a
        /// load says otherwise.
        /// </summary>
        private int _pageIndex = 1;
        private int _pageSize = 60;
        private bool _hasMoreItems = true;

        public int PageIndex
        {
            get => _pageIndex;
            set
            {
                // Both this check and SetProperty skip equal values, so assigning 1 while already
                // on page 1 raises no event.
                if (_pageIndex == value) return;
                SetProperty(ref _pageIndex, value);
            }
        }

        public int PageSize
        {
            get => _pageSize;
            set
            {
                if (_pageSize == value) return;
                SetProperty(ref _pageSize, value);
            }
        }

        public bool HasMoreItems
        {
            get => _hasMoreItems;
            set
            {
                if (_hasMoreItems == value) return;
                SetProperty(ref _hasMoreItems, value);
            }
        }

        /// <summary>
        /// Paging reset
        /// </summary>
        public void ResetPagination()
        {
            // PageSize is left as it is, so a custom size such as 30 survives a reset.
            PageIndex = 1;
            HasMoreItems = true;
        }
    }
}
