/*
 * Attribute that carries one GetDataType value, fixed in the constructor and read back through
 * Type.
 */
using HardwareDevice.Common.Enums;
using System;

namespace HardwareDevice.Common.Attr
{
    public class ClassTypeAttribute : Attribute
    {
        public ClassTypeAttribute(GetDataType type)
        {
            Type = type;
        }

        public GetDataType Type { get; }
    }
}
