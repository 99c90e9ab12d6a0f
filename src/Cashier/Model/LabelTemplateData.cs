using System.Collections.Generic;
using Cashier.Common;
using Cashier.Common.Enums;

namespace Cashier.Model
{
    //标签模板数据
    public class LabelTemplateData
    {
        /// <summary>
        /// 标签模板的标签类型
        /// </summary>
        public int LabelType { get; set; }

        /// <summary>
        /// 标签控件集合
        /// </summary>
        public List<LabelTemplateElement> LabelTemplateDatas { get; set; }


    }
}
