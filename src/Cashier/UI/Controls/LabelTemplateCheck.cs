/*
 * Extends CheckBox so that a mouse press on the template's addLog grid calls the addLogAction
 * delegate. Assigning remarkContent passes the new text to the addRemark delegate.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 控件内部自带的checkbox控件
    /// </summary>
    public class LabelTemplateCheck : CheckBox
    {
        public LabelTemplateCheck()
        {
            Loaded += LabelTemplateCheck_Loaded;
        }

        /// <summary>
        /// Loaded fires again whenever the control re-enters the visual tree. The grid is looked up
        /// until it is found, and removing the handler before adding it keeps exactly one
        /// subscription.
        /// </summary>
        private void LabelTemplateCheck_Loaded(object sender, RoutedEventArgs e)
        {
            if (grid == null)
            {
                grid = GetTemplateChild("addLog") as Grid;
            }
            if (grid != null)
            {
                grid.MouseDown -= Grid_MouseDown;
                grid.MouseDown += Grid_MouseDown;
            }
        }

        
        private void Grid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            addLogAction?.Invoke();
        }

        /// <summary>
        /// 写小票日志
        /// </summary>
        public string logPath { get; set; }

        //传递写小票日志委托
        public System.Action addLogAction;

        //传递备注内容
        public System.Action<string> addRemark;

        private string _remarkContent;
        /// <summary>
        /// 备注信息
        /// </summary>
        public string remarkContent
        {
            get { return _remarkContent; }
            set
            {
                // addRemark is called on every set, even when the value is unchanged or null.
                _remarkContent = value;
                addRemark?.Invoke(_remarkContent);
            }
        }

        private Grid grid;
    }
}
