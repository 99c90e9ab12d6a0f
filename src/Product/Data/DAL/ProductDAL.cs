/*
 * Data access for PosProduct entities; all behaviour comes from EntityBaseDAL, and the constructor
 * only passes the DBHelper to it.
 */
using Cashier.Common.Interface;
using Cashier.Data.DAL;
using Product.Data.Helper;
using Dapper;
using DapperExtensions;
using DapperExtensions.Predicate;
using Product.Model.Product;

namespace Product.Data.DAL
{
    public class ProductDAL : EntityBaseDAL<PosProduct>
    {
        public ProductDAL(DBHelper db) : base(db)
        {
        }
    }
}
