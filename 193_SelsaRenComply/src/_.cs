using System;
using System.Linq.Expressions;
using System.Reflection;

namespace SelsaRen.Comply
{
    /// <summary>
    /// Property metadata of T, named by an expression or by name.
    /// </summary>
    public static class _<T>
    {
        public static PropertyInfo Property(Expression<Func<T, object>> expression)
        {
            return typeof(T).GetProperty(Meta.GetName(expression));
        }

        public static string GetName(Expression<Func<T, object>> expression)
        {
            return Meta.GetName(expression);
        }

        public static PropertyInfo Property(string name)
        {
            return typeof(T).GetProperty(name);
        }
    }
}
