using Cashier.Main.ViewModels.Promotion;
using Cashier.Model.Promotion;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace Cashier.Tests
{
    /// <summary>Promotions: the gift dialog works on its own copies of the cart's selections.</summary>
    public class PromotionTests
    {
        /// <summary>Adding one more of an earlier gift leaves the cart's selection as it was until confirm.</summary>
        [Fact]
        public void AddingToAnEarlierGiftLeavesTheCartSelectionAlone()
        {
            var inCart = new GiftProductItem { ProductId = 5, RuleIndex = "0", SelectedNum = 1 };
            var dialog = new PromotionGiveSelectViewModel(null, null, null);
            dialog.ActivityItem = new PromotionActivityItem { SelectGiveProducts = new List<GiftProductItem> { inCart } };
            typeof(PromotionGiveSelectViewModel).GetMethod("InitData", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, null);
            dialog.RuleItems.Add(new PromotionGiveRuleItem { RuleIndex = "0", MaxSelectNum = 3 });

            dialog.AddGiveProductCmd.Execute(new GiftProductItem { ProductId = 5, RuleIndex = "0", SelectedNum = 1 });

            Assert.Equal(2, dialog.SelectedProductItems[0].SelectedNum);
            Assert.Equal(1, inCart.SelectedNum);
        }
    }
}
