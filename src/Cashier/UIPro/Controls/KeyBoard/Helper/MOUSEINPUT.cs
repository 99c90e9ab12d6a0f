namespace Cashier.UIPro.Controls.KeyBoard.Helper;

/// <summary>
/// Win32 MOUSEINPUT, the largest member of the INPUT union, so it sets the size SendInput expects.
/// </summary>
internal struct MOUSEINPUT
{
    public int dx;
    public int dy;
    public uint mouseData;
    public uint dwFlags;
    public uint time;
    public nint dwExtraInfo;
}
