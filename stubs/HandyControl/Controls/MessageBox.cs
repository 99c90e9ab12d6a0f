// Stand-in for HandyControl.Controls.MessageBox: a part names it in a using alias and calls none of its members.
namespace HandyControl.Controls;

public static class MessageBox
{
}
