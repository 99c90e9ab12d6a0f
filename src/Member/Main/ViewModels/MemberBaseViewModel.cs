/*
 * Base view model for member screens. It exposes load and unload commands that call the
 * overridable LoadCmdMthod and UnloadCmdMthod hooks, which do nothing here, and one static NLog
 * logger that every subclass shares.
 */
using NLog;
using Prism.Commands;
using Prism.Mvvm;
using System.Windows.Input;

namespace Member.Main.ViewModels
{
    public class MemberBaseViewModel : BindableBase
    {
        /// <summary>
        /// 日志
        /// </summary>
        public static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #region loaded和unload方法
        public ICommand LoadCmd
        {
            // Created on first read and then cached, so every binding gets the same command
            // instance. UnloadCmd follows the same pattern.
            get { return loadCmd ?? (loadCmd = new DelegateCommand(LoadCmdMthod)); }
        }

        public ICommand UnloadCmd
        {
            get { return unloadCmd ?? (unloadCmd = new DelegateCommand(UnloadCmdMthod)); }
        }

        private DelegateCommand loadCmd;
        private DelegateCommand unloadCmd;


        public virtual void UnloadCmdMthod()
        {
        }

        public virtual void LoadCmdMthod()
        {
        }
        #endregion

        /// <summary>
        /// 会员查询的处理首页BaseViewModel
        /// </summary>
        public MemberBaseViewModel()
        {
        }
    }
}
