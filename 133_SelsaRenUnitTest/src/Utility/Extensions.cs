/*
 * Small extension helpers: reading a property name from a lambda, swapping matching items in a
 * sequence, and a null-or-empty test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.UnitTest.Interfaces;
using MemberExpression = System.Linq.Expressions.MemberExpression;

namespace SelsaRen.UnitTest.Utility
{
    public static class Extensions
    {
        /// <summary>
        /// The lambda body must be a member access; for example, () =&gt; x.Count gives "Count".
        /// Any other body makes the as-cast null and the call throws.
        /// </summary>
        public static string GetPropertyName<T>(this Expression<Func<T>> property)
        {
            return (property.Body as MemberExpression).Member.Name;
        }

        /// <summary>
        /// Builds a new list in the same order and replaces every element equal to oldChild; the
        /// source sequence is not changed.
        /// </summary>
        public static IEnumerable<T> Replace<T>(this IEnumerable<T> objects, T oldChild, T newChild) where T : IObject
        {
            var newList = new List<T>();
            foreach (var obj in objects)
            {
                if (obj.Equals(oldChild))
                {
                    newList.Add(newChild);
                    continue;
                }

                newList.Add(obj);
            }

            return newList;
        }

        public static bool NullOrEmpty<T>(this IEnumerable<T> enumerable)
        {
            return enumerable == null || !enumerable.Any();
        }
    }
}
