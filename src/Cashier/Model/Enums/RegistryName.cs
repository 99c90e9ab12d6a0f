/*
 * Holds a single member, GenerateDeviceId, whose value is 0.
 */
namespace Cashier.Model.Enums;

public enum RegistryName
{
    GenerateDeviceId
}
