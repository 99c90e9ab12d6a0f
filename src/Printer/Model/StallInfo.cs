/*
 * A plain stall record whose properties raise no change notifications.
 */
namespace Printer.Model;

public class StallInfo
{
    public long? StallType { get; set; }

    public string Name { get; set; }

    public string Id { get; set; }
}
