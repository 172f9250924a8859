/*
 * A marker attribute with no members, allowed only on properties; IFileInfo applies it to FileName
 * and FileHash.
 */
#nullable disable

using System;

namespace Telririo.Tools.sX.Comparer.CompareModel.Attributes;

[AttributeUsage(AttributeTargets.Property)]
public class ComparableAttribute : Attribute
{
    
}
