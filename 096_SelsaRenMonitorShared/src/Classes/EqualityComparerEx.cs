/*
 * Adapts delegates into an IEqualityComparer. Equality always comes from the supplied function.
 * Hashing comes from the optional hash function, or otherwise from the object's own GetHashCode.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Monitor.Shared.Classes
{
    public class EqualityComparerEx<T> : IEqualityComparer<T>
    {
        private Func<T, T, bool> equalsFunction;
        private Func<T, int> getHashCodeFunction;

        public EqualityComparerEx(Func<T, T, bool> equalsFunction)
        {
            this.equalsFunction = equalsFunction;
        }

        public EqualityComparerEx(Func<T, T, bool> equalsFunction, Func<T, int> getHashCodeFunction) : this(
            equalsFunction)
        {
            this.getHashCodeFunction = getHashCodeFunction;
        }

        public bool Equals(T a, T b)
        {
            return equalsFunction.Invoke(a, b);
        }

        /// <summary>
        /// Hash-based collections need items that compare equal to have equal hashes. Pass a hash
        /// delegate when equalsFunction is looser than the type's own equality.
        /// </summary>
        public int GetHashCode(T obj)
        {
            return getHashCodeFunction == null
                ? obj.GetHashCode()
                : getHashCodeFunction.Invoke(obj);
        }
    }
}
