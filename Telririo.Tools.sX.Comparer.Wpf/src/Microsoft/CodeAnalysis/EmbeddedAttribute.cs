#pragma warning disable

namespace Microsoft.CodeAnalysis
{
    using System;

    /// <summary>
    /// Indicates that the compiler can emit attributes necessary to represent support types inside the containing assembly. This attribute is not intended to be used by user code.
    /// </summary>
    internal sealed class EmbeddedAttribute : Attribute
    {
        public EmbeddedAttribute() { }
    }
}
