/*
 * Keeps variables sorted and unique under the comparer given to the constructor; every lookup goes
 * through the base class's FindItem with that comparer.
 */
using System.Collections.Generic;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    internal class UniqueVariableCollection : SortedCollection<Variable>
    {

        private readonly IEqualityComparer<Variable> m_comparer;

        internal UniqueVariableCollection(IEqualityComparer<Variable> comparer)
        {
            m_comparer = comparer;
        }

        /// <summary>
        /// Null and any variable the comparer already finds are ignored, so the first-added
        /// instance is the one kept.
        /// </summary>
        internal void Add(Variable variable)
        {
            if (variable == null)
            {
                return;
            }

            if (FindItem(variable, m_comparer) == null)
            {
                AddWithSort(variable);
            }
        }

        internal bool Contains(string variableName)
        {
            // Builds a throwaway Variable from the name so the comparer can match it.
            return FindItem(new Variable(variableName), m_comparer) != null;
        }

        internal bool Contains(Variable variable)
        {
            return FindItem(variable, m_comparer) != null;
        }

        internal Variable FindItem(Variable variable)
        {
            return FindItem(variable, m_comparer);
        }

        internal void Remove(Variable variable)
        {
            // Removes the stored instance found by the comparer, which need not be the argument
            // itself.
            Variable item = FindItem(variable, m_comparer);
            if (item != null)
            {
                base.Remove(item);
            }
        }
    }
}
