/*
 * Turns a sort key into a sort clause. Setting key stores it and rewrites feild: "0" gives barcode
 * ascending, "1" gives sale price ascending, and any other value, null included, gives creation
 * date descending.
 */
using Cashier.Infrastructure.Model;
using Newtonsoft.Json;
using Shared.Language;

namespace Cashier.Model
{
    /// <summary>
    /// 商品排序model
    /// </summary>
    public class ProductSortModel
    {
        /// <summary>
        /// 排序条件
        /// </summary>
        public string feild { get; set; }

        /// <summary>
        /// The initializer bypasses the setter, so feild stays null until key is first assigned.
        /// </summary>
        string _key = "";

        /// <summary>
        /// 排序key
        /// </summary>
        public string key
        {
            get
            {
                return _key;
            }
            set
            {
                _key = value;

                switch (value)
                {
                    case "0":
                        feild = "p.barCode asc";
                        break;
                    case "1":
                        feild = "sp.salePrice asc";
                        break;
                    default:
                        feild = "p.createDate desc";
                        break;
                }
            }
        }
    }
}
