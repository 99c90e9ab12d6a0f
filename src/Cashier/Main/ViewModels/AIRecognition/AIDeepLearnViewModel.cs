/*
 * Navigation-only view model with no state or commands. It accepts every navigation and does
 * nothing on arrival or departure.
 */
using Prism.Regions;

namespace Cashier.Main.ViewModels.AIRecognition
{
    public class AIDeepLearnViewModel : MiveDorViewModelBase, INavigationAware
    {

        #region NavigationInvoke
        /// <summary>
        /// 判定实例化的对象是否为目标页面
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns>False，则不实例化需要显示的页面</returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true makes Prism reuse the existing instance on each navigation here.
            return true;
        }

        /// <summary>
        /// 导航离开时执行
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// 导航到页面时执行
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {

        }
        #endregion
    }
}
