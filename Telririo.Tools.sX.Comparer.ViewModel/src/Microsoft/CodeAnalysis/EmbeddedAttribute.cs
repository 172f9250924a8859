/*
 * Empty internal sealed marker attribute with no members.
 */
using System;

namespace Microsoft.CodeAnalysis;

internal sealed class EmbeddedAttribute : Attribute
{
}
