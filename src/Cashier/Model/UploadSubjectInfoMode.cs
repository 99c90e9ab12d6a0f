/*
 * A plain data carrier for one dictionary-style record, with an id, parent, base key, name and
 * value, display number and mark type. It uses auto-properties, so unlike the BaseModel classes it
 * raises no change notifications.
 */
namespace Cashier.Model;

public class UploadSubjectInfoMode
{
    public string id { get; set; }

    public string tenantId { get; set; }

    public string memo { get; set; }

    public string createUser { get; set; }

    public string createDate { get; set; }

    public string modifyUser { get; set; }

    // 1000013
    public string markId { get; set; }

    public string parentId { get; set; }

    public int sysType { get; set; }

    public string baseName { get; set; }

    public string baseKey { get; set; }

    public string baseValue { get; set; }

    public int showNumber { get; set; }

    //1000-2000   三位数字  标签类型 1000-1999 表示零售  2000-2999表示批发
    public int markType { get; set; }
}
