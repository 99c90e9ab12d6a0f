/*
 * Marker attribute with no data, usable only on properties.
 */
using System;

namespace Cashier.Infrastructure.Attr
{
    [AttributeUsage(AttributeTargets.Property)]
    public class TrackChangesAttribute : Attribute
    {

    }
}
