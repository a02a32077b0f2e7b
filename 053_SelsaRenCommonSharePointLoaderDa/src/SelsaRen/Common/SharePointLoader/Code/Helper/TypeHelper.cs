/*
 * Decides whether a type counts as a scalar value rather than an object with properties, looking
 * once through Nullable<T>.
 */
using System;
using System.Linq;

namespace SelsaRen.Common.SharePointLoader.Code.Helper
{
    public static class TypeHelper
    {
        public static bool IsSimpleType(Type type)
        {
            // Guid, TimeSpan and DateTimeOffset have TypeCode.Object, so the explicit array is
            // what admits them, while enums and string already pass the TypeCode test. Example:
            // int? unwraps to int, which is primitive, so it counts as simple.
            return
                type.IsPrimitive ||
                new Type[] {
                    typeof(Enum),
                    typeof(String),
                    typeof(Decimal),
                    typeof(DateTime),
                    typeof(DateTimeOffset),
                    typeof(TimeSpan),
                    typeof(Guid)
                }.Contains(type) ||
                Type.GetTypeCode(type) != TypeCode.Object ||
                (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>) && IsSimpleType(type.GetGenericArguments()[0]));
        }
    }
}
