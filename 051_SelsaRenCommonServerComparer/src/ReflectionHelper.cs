using System;
using System.Reflection;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Reflection helper utility class
    /// </summary>
    internal class ReflectionHelper
    {
        /// <summary>
        /// Gets the function delegate for getting a property value
        /// </summary>
        /// <typeparam name="T">The class hosting the property</typeparam>
        /// <typeparam name="RetType">The type of the property</typeparam>
        /// <param name="master">The master object</param>
        /// <param name="target">The target object</param>
        /// <param name="propName">The property name</param>
        /// <returns></returns>
        public static Func<T, RetType> GetGetterDelegate<T, RetType>(T master, T target, string propName)
        {
            // Uses the runtime type of whichever side is non-null; both null throws
            // NullReferenceException. An unknown propName makes GetProperty return null and the
            // next call throw.
            T owner = master == null ? target : master;
            MethodInfo mi = owner.GetType().GetProperty(propName).GetGetMethod();

            // The "as" cast cannot fail after CreateDelegate has succeeded; a mismatch between
            // property and return type throws ArgumentException from CreateDelegate.
            return (Delegate.CreateDelegate(typeof(Func<T, RetType>), mi) as Func<T, RetType>);
        }
    }
}
