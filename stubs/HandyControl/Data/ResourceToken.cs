// Stand-in for HandyControl.Data.ResourceToken: the parts import its namespace and use none of its keys.
namespace HandyControl.Data;

public static class ResourceToken
{
}
