// Stand-in for HandyControl.Tools.ResourceHelper: the parts import its namespace and call none of its members.
namespace HandyControl.Tools;

public static class ResourceHelper
{
}
