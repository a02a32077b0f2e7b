using System;
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Equality uses the supplied string comparer on Name. Null arguments throw.
    /// </summary>
    internal class VariableComparer : IEqualityComparer<Variable>
    {
        private readonly IEqualityComparer<string> m_comparer;

        public VariableComparer(IEqualityComparer<string> comparer)
        {
            m_comparer = comparer;
        }

        public bool Equals(Variable x, Variable y)
        {
            if (x == null) throw new ArgumentNullException(nameof(x));
            if (y == null) throw new ArgumentNullException(nameof(y));
            return m_comparer.Equals(x.Name, y.Name);
        }

        /// <summary>
        /// The hash comes from m_comparer on Name, so names that the comparer calls equal
        /// hash the same.
        /// </summary>
        public int GetHashCode(Variable obj)
        {
            if (obj == null) throw new ArgumentNullException(nameof(obj));
            return m_comparer.GetHashCode(obj.Name);
        }
    }
}
