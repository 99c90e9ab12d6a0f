/*
 * Plain data for one selectable list entry: Id, Name, IsCheck flag, DbNo and Tag.
 */
namespace Printer.Main.Models;

public class ComboBoxInfo
{
    public string Id { get; set; }

    public string Name { get; set; }

    public bool IsCheck { get; set; }

    public int DbNo { get; set; }

    public object Tag { get; set; }
}
