/*
 * Decides whether a type is simple: primitives, enums, string, decimal, DateTime and Guid,
 * including their Nullable forms. Null is not simple.
 */
using System;
using System.Reflection;

namespace Telririo.Tools.sX.Comparer.Comparison
{
    internal static class TypeHelper
    {
        internal static bool IsSimpleType(Type type)
        {
            if (type == null)
            {
                return false;
            }

            if (type.GetTypeInfo().IsGenericType && type.GetTypeInfo().GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                // Nullable<int> becomes int, which is primitive and therefore simple.
                type = Nullable.GetUnderlyingType(type);
            }

            return type.GetTypeInfo().IsPrimitive || type == typeof(DateTime) || type == typeof(string) || type == typeof(Guid) ||
                   type == typeof(decimal) || type.GetTypeInfo().IsEnum;
        }
    }
}
