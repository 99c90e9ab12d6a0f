namespace Cashier.UIPro.Controls.KeyBoard.Helper;

/// <summary>
/// Win32 HARDWAREINPUT, a member of the INPUT union.
/// </summary>
internal struct HARDWAREINPUT
{
    public uint uMsg;
    public ushort wParamL;
    public ushort wParamH;
}
