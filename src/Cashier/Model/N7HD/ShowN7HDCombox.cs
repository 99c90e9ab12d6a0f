/*
 * Has the same three string fields as RecordsItem in PascalCase, with no conversion between them.
 */
namespace Cashier.Model.N7HD;

public class ShowN7HDCombox
{
	public string TerminalModel { get; set; }

	public string TerminalNo { get; set; }

	public string TerminalMac { get; set; }
}
