/*
 * Holds two mutable values and orders pairs by the first value, looking at the second only when
 * the first values compare equal, so a pair works as a two-part sort key.
 */
using System;
using System.Globalization;

namespace SelsaRen.Common.Documenter.Internal
{
    internal class Pair<TFirst, TSecond> : IComparable<Pair<TFirst, TSecond>> where TFirst : IComparable where TSecond : IComparable
    {
        public Pair(TFirst first, TSecond second)
        {
            m_first = first;
            m_second = second;
        }

        public TFirst First
        {
            get { return m_first; }
            set { m_first = value; }
        }

        public TSecond Second
        {
            get { return m_second; }
            set { m_second = value; }
        }

        #region IComparable<Pair<TFirst,TSecond>> Members

        /// <summary>
        /// Compares lexicographically. For (2, 5) against (2, 9), the first values tie on 2, so the
        /// result is 5.CompareTo(9), which is negative. A null other throws ArgumentNullException,
        /// and a null m_first throws when TFirst is a reference type.
        /// </summary>
        public int CompareTo(Pair<TFirst, TSecond> other)
        {
            if (other == null)
            {
                throw new ArgumentNullException("other");
            }

            int result = m_first.CompareTo(other.m_first);
            if (result == 0)
            {
                result = m_second.CompareTo(other.m_second);
            }

            return result;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Invariant culture keeps the text the same on every machine, so (2, 5) prints as "[2,
            // 5]".
            return string.Format(CultureInfo.InvariantCulture, "[{0}, {1}]", m_first, m_second);
        }

        private TFirst m_first;
        private TSecond m_second;
        #endregion
    }
}
