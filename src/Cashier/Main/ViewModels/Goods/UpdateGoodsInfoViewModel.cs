/*
 * Declares an empty bindable view model with only a parameterless constructor and no members.
 */
using Cashier.Model.Context;
using Prism.Mvvm;
using Prism.Services.Dialogs;

namespace Cashier.Main.ViewModels.Goods
{
    public class UpdateGoodsInfoViewModel:BindableBase
    {
        /// <summary>
        /// 编辑弹窗
        /// </summary>
        public UpdateGoodsInfoViewModel()
        {

        }
    }
}
