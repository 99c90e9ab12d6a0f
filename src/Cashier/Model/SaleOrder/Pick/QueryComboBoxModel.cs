/*
 * Combo-box option whose display text is derived from its fields.
 */
namespace Cashier.Model.SaleOrder.Pick
{
    public class QueryComboBoxModel
    {
        public string Name { get; set; }
        public long ID { get; set; }
        public string Uno { get; set; }
        public int Index { get; set; }

        public string ShowText
        {
            get
            {
                // ID 0 shows only Name, or an empty string when Name is null. For example, ID 5,
                // Uno "A1" and Name "X" show "A1-X".
                if (ID == 0) return Name ?? "";
                return $"{Uno}-{Name}";
            }
        }
    }
}
