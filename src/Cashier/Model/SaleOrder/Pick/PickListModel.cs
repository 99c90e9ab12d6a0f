/*
 * Row of a picking-task list with no logic; statuses, user and date are strings, PickingRate is
 * decimal, and Index and ProductCount are ints.
 */
namespace Cashier.Model.SaleOrder.Pick
{
    public class PickListModel
    {
        public long Id { get; set; }
        public int Index { get; set; }
        public string TaskNo { get; set; }
        public string PickingGroup { get; set; }
        public string PickingUser { get; set; }
        public string ConfirmStatus { get; set; }
        public string TaskStatus { get; set; }
        /// <summary>
        /// PickingRate is a decimal; whether it is a fraction or a percent is not fixed here.
        /// </summary>
        public decimal PickingRate { get; set; }
        public string TaskType { get; set; }

        public string WarehouseName { get; set; }
        public int ProductCount { get; set; }
        public string CreateUser { get; set; }
        public string CreateDate { get; set; }
    }
}
