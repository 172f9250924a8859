/*
 * Internal attribute storing a single nullability flag byte for a class, interface, delegate,
 * method or struct. It is allowed once per target and not inherited.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Interface | 
        AttributeTargets.Delegate | AttributeTargets.Method | 
        AttributeTargets.Struct,
        AllowMultiple = false, 
        Inherited = false)]
    internal sealed partial class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        public NullableContextAttribute(byte e) => Flag = e;
    }
}
