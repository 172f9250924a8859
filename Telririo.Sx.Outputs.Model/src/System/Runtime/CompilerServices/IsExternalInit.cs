/*
 * Compiler marker type that enables init accessors and records, hidden from editor completion.
 */
using System.ComponentModel;

namespace System.Runtime.CompilerServices;

[EditorBrowsable(EditorBrowsableState.Never)]
class IsExternalInit;
