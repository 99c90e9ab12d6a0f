/*
 * Reports whether an id is exactly "9" or contains the name of OperateTypeEnum.QTYY or PDQTYY. The
 * id must not be null.
 */
using Infrastructure.Enums;
using Product.Stock.Model;
using System;
using System.Linq;

namespace Product.Stock.Business
{
    public class BusinessHelper
    {
        /// <summary>
        /// 是否为 其它业务
        /// </summary>
        public static bool OrtherType(string id)
        {
            return id == "9" || id.Contains(OperateTypeEnum.QTYY.ToString()) || id.Contains(OperateTypeEnum.PDQTYY.ToString());
        }
    }
}
