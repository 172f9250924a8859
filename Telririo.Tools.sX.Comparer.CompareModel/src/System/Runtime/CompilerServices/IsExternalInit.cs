/*
 * Declares the marker type that init-only setters need where the framework lacks it.
 */
#nullable disable

using System.ComponentModel;

namespace System.Runtime.CompilerServices;

[EditorBrowsable(EditorBrowsableState.Never)]
internal class IsExternalInit
{
}
