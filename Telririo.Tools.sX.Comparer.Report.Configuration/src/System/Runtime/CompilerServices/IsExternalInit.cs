#pragma warning disable CA1050 // Declare types in namespaces

#if NETSTANDARD2_0 || NET472

using System.ComponentModel;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Class <see cref="IsExternalInit"/>.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class IsExternalInit
    {
        // Embedded into compiler generated code
    }
}
#endif
