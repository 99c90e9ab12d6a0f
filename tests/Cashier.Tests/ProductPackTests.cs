using Cashier.Main.Models;
using Infrastructure.DTO.Product;
using Infrastructure.Product;
using Prism.Events;
using Product.Core.Interfaces;
using Product.Model.Pack;
using Product.Main.ViewModel.Pack;
using Shared.Services.Service;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Box/unit links: the link list and the goods picker the link screen opens.</summary>
    public class ProductPackTests
    {
        /// <summary>The product lookup: every page it returns names the query and page asked for.</summary>
        public class Products : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args)
            {
                args[0] = 100; // out totalCount; pageSize and pageIndex follow it in both lookups
                var query = method.Name == nameof(IProductService.QueryProductByCategory) ? "category" : "all";
                return new List<SelectProductModelDto> { new SelectProductModelDto { pName = $"{query} page {args[2]}" } };
            }
        }

        [Fact]
        public void ScrollingAChosenCategoryLoadsItsNextPage()
        {
            var picker = new SelectedGoodsViewModel(null, null, null, null, DispatchProxy.Create<IProductService, Products>(), new LsLogger());

            picker.QueryProductByCategory(2, new ProductCategory { Id = "5" });
            picker.LoadMoreCommand.Execute(null);

            Assert.Equal(new[] { "category page 1", "category page 2" }, picker.ProductDatas.Select(p => p.pName));
        }

        /// <summary>The link lookup when its request fails: no rows, only null.</summary>
        public class FailingPacks : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) => Task.FromResult((0, (List<PackProductInfo>)null));
        }

        [Fact]
        public void AFailedNextPageOfLinksKeepsTheList()
        {
            var links = new ProductPackListViewModel(null, new EventAggregator(), DispatchProxy.Create<IProductPackService, FailingPacks>(), null)
            {
                ProductSource = new ObservableCollection<PackProductInfo> { new PackProductInfo() }
            };

            links.NextPage();

            Assert.Single(links.ProductSource);
        }
    }
}
