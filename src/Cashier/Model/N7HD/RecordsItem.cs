/*
 * Element type of N7HDResponse.records, with three string fields per entry.
 */
namespace Cashier.Model.N7HD;

public class RecordsItem
{
	public string terminalModel { get; set; }

	public string terminalNo { get; set; }

	public string terminalMac { get; set; }
}
