/*
 * Accepts one scanned payment code string for handling.
 */
namespace Cashier.Interfaces;

public interface IScanPayCode
{
    void ScanCode(string code);
}
