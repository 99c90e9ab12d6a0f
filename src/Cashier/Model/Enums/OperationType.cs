/*
 * Record operation kinds: Create 0, Update 1, Save 2 and Delete 3.
 */
namespace Cashier.Model.Enums;

public enum OperationType
{
	Create, 
	Update, 
	Save, 
	Delete
}
