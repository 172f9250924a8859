#pragma warning disable

#if !NETCOREAPP3_0
namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates that compiler support for nullable reference types is enabled or disabled in a region of source.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Delegate |
        AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Struct,
        AllowMultiple = false, Inherited = false)]
    sealed partial class NullableContextAttribute : Attribute
    {
        public readonly byte Flag;

        /// <summary>
        /// Initializes a new instance of <see cref="NullableContextAttribute"/>.
        /// </summary>
        /// <param name="c">Specifies whether the annotations are enabled or disabled.</param>
        public NullableContextAttribute(byte c)
        {
            Flag = c;
        }
    }

    /// <summary>
    /// Specifies the annotation for a type or type member's nullability.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field |
        AttributeTargets.GenericParameter | AttributeTargets.Parameter |
        AttributeTargets.Property | AttributeTargets.ReturnValue,
        AllowMultiple = false, Inherited = false)]
    sealed partial class NullableAttribute : Attribute
    {
        public readonly byte[] NullableFlags;

        /// <summary>
        /// Initializes a new instance of <see cref="NullableAttribute"/>.
        /// </summary>
        /// <param name="c">Specifies the annotation.</param>
        public NullableAttribute(byte c)
        {
            NullableFlags = new byte[] { c};
        }

        /// <summary>
        /// Initializes a new instance of <see cref="NullableAttribute"/>.
        /// </summary>
        /// <param name="c">Specifies the annotation for each type parameter.</param>
        public NullableAttribute(byte[] c)
        {
            NullableFlags = c;
        }        
    }
}
#endif

#if !CODE_ANALYSIS
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute { }
}
#endif
