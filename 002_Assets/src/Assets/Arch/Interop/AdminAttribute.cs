/*
 * Marks structs with an attribute that has no members or data.
 */
using System;

namespace Assets.Arch.Interop
{
    [AttributeUsage(AttributeTargets.Struct)]
    public class AdminAttribute : Attribute
    {
    }
}
