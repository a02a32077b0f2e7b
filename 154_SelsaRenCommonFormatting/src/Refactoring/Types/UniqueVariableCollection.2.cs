using System;
using System.Collections.Generic;
using SelsaRen.Common.Refactoring.Types;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    /// <summary>
    /// Compares variables by their names
    /// </summary>
    internal class VariableComparer : IEqualityComparer<Variable>
    {
        private readonly IEqualityComparer<string> m_comparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableComparer"/> class
        /// with specified variables comparer
        /// </summary>
        /// <param name="comparer">
        /// Specified comparer
        /// </param>
        public VariableComparer(IEqualityComparer<string> comparer)
        {
            m_comparer = comparer;
        }

        /// <summary>
        /// Check if objects are equals
        /// </summary>
        /// <param name="x">This is the first object that needs to be compared</param>
        /// <param name="y">This is the second object that needs to be compared</param>
        /// <returns>
        /// True if object x is comparer with object y
        /// </returns>
        public bool Equals(Variable x, Variable y)
        {
            if (x == null)
                throw new ArgumentNullException("x");

            if (y == null)
                throw new ArgumentNullException("y");

            // Equality uses only the name, with the comparer that was passed in.
            return m_comparer.Equals(x.Name, y.Name);
        }

        /// <summary>
        /// Gets a hash for specified object
        /// </summary>
        /// <param name="obj">
        /// Specified object
        /// </param>
        /// <returns>
        /// Hash value for the specified object
        /// </returns>
        public int GetHashCode(Variable obj)
        {
            if (obj == null)
                throw new ArgumentNullException("obj");

            return m_comparer.GetHashCode(obj.Name);
        }
    }

    /// <summary>
    /// Represents an unique collection of variables
    /// </summary>
    internal class UniqueVariableCollection : SortedCollection<Variable>
    {
        private readonly IEqualityComparer<Variable> m_comparer;

        /// <summary>
        /// Initializes a new instance of the <see cref="UniqueVariableCollection"/> class
        /// with specified variables comparer
        /// </summary>
        /// <param name="comparer">
        /// Specified comparer
        /// </param>
        internal UniqueVariableCollection(IEqualityComparer<Variable> comparer)
        {
            m_comparer = comparer;
        }

        /// <summary>
        /// Adds the specified variable to the collection.
        /// </summary>
        /// <param name="variable">A variable.</param>
        internal void Add(Variable variable)
        {
            if (variable == null)
                return;

            // Duplicates by the comparer are silently skipped, and the first variable added is
            // kept.
            if (FindItem(variable, m_comparer) == null)
                AddWithSort(variable);
        }

        /// <summary>
        /// Determines whether a variable is in the current unique collection by the specified variable name.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <returns>
        ///   <c>true</c> if user variable was found
        /// </returns>
        internal bool Contains(string variableName)
        {
            // This builds a temporary Variable with only a name, so the comparer must not depend
            // on a token.
            return FindItem(new Variable(variableName), m_comparer) != null;
        }

        /// <summary>
        /// Determines whether a variable is in the current unique collection by the specified variable.
        /// </summary>
        /// <param name="variable">A variable.</param>
        /// <returns>
        ///   <c>true</c> if user variable was found
        /// </returns>
        internal bool Contains(Variable variable)
        {
            return FindItem(variable, m_comparer) != null;
        }

        internal new Variable FindItem(Variable variable)
        {
            return FindItem(variable, m_comparer);
        }

        internal void Remove(Variable variable)
        {
            // The stored instance is removed, not the argument. An equal variable by name removes
            // the stored one.
            Variable foundVariable = FindItem(variable, m_comparer);

            if (foundVariable != null)
                base.Remove(foundVariable);
        }
    }
}
