using Cashier.Main.Models;
using Infrastructure.DTO.Product;
using Infrastructure.Product;
using Product.Main.ViewModel.Pack;
using Shared.Services.Service;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Box/unit links: the goods picker the link screen opens.</summary>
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
    }
}
