/*
 * Internal attribute holding an array of nullability flag bytes. The single-byte constructor wraps
 * its value in a one-element array. It can be applied to the listed target kinds, at most once per
 * target, and is not inherited.
 */
using System;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Parameter | 
        AttributeTargets.Property | AttributeTargets.Field | 
        AttributeTargets.Event | AttributeTargets.ReturnValue | 
        AttributeTargets.GenericParameter,
        AllowMultiple = false, 
        Inherited = false)]
    internal sealed partial class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        public NullableAttribute(byte e) => NullableFlags = new[] { e };
        public NullableAttribute(byte[] e) => NullableFlags = e;
    }
}
