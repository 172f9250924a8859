// ReSharper disable once CheckNamespace

using System.ComponentModel;

namespace System.Runtime.CompilerServices
{
  /// <summary>
  /// Declaring this type lets init-only setters and records compile on .NET Standard 2.0, which
  /// does not define it.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  internal class IsExternalInit
  {
  }
}
