/*
 * Decides whether an autocomplete hint passes a set of filter conditions kept in two lists, where
 * false conditions act as vetoes and true conditions as matches. IsFiltered and IsFilteredTypes
 * both consult the false list first, so anything a veto matches is rejected even if a true
 * condition also matches. Otherwise one matching true condition is enough, and no match means
 * false. Adds and both checks lock the list they touch. ReplaceEmptyNames fills blank parts of
 * FilterCondition object names with the current server, database and schema.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Represents a Filter class with the necessary
    /// functionality for filtering objects in autocomplete
    /// </summary>
    internal class Filter
    {
        #region Local Variable

        /// <summary>
        /// Conditions whose match makes IsFiltered return true.
        /// </summary>
        readonly List<IFilterCondition> m_trueConditions;
        /// <summary>
        /// Veto conditions: a match here makes IsFiltered and IsFilteredTypes return false before
        /// the true list is looked at.
        /// </summary>
        readonly List<IFilterCondition> m_falseConditions;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the Filter class
        /// </summary>
        public Filter()
        {
            m_trueConditions = new List<IFilterCondition>();
            m_falseConditions = new List<IFilterCondition>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces empty names if any exists
        /// </summary>
        /// <param name="serverName"></param>
        /// <param name="dbName"></param>
        /// <param name="schemaName"></param>
        public void ReplaceEmptyNames(string serverName, string dbName, string schemaName)
        {
            // Only FilterCondition entries whose ObjectName has empty parts are touched; other
            // IFilterCondition kinds fall out at the as-cast.
            foreach (var filter in m_trueConditions)
            {
                var condition = filter as FilterCondition;

                if (condition != null && condition.ObjectName != null && condition.ObjectName.HasEmpty)
                {
                    // Inputed gates which parts may be replaced: above 0 the server, above 1 also
                    // the database, above 2 also the schema. A part counts as blank when it is
                    // null, empty or '.'. Example: Inputed 2 with ServerName '.' and DatabaseName
                    // '' gets both replaced, and SchemaName is left as is.
                    if (condition.ObjectName.Inputed > 0)
                    {
                        if (string.IsNullOrEmpty(condition.ObjectName.ServerName) ||
                            condition.ObjectName.ServerName.Equals("."))
                            condition.ObjectName.ServerName = serverName;
                    }
                    if (condition.ObjectName.Inputed > 1)
                    {
                        if (string.IsNullOrEmpty(condition.ObjectName.DatabaseName) ||
                            condition.ObjectName.DatabaseName.Equals("."))
                            condition.ObjectName.DatabaseName = dbName;
                    }
                    if (condition.ObjectName.Inputed > 2)
                    {
                        if (string.IsNullOrEmpty(condition.ObjectName.SchemaName) ||
                            condition.ObjectName.SchemaName.Equals("."))
                            condition.ObjectName.SchemaName = schemaName;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the false condition to the list.
        /// </summary>
        /// <param name="typeFilter">The type filter.</param>
        public void AddFalseCondition(IFilterCondition typeFilter)
        {
            // Each list is locked on its own instance, so adding a veto does not wait on users of
            // the true list.
            lock (m_falseConditions)
            {
                m_falseConditions.Add(typeFilter);
            }
        }

        /// <summary>
        /// Adds filter condition to the list
        /// </summary>
        /// <param name="typeFilter">The filter condition</param>
        public void Add(IFilterCondition typeFilter)
        {
            lock (m_trueConditions)
            {
                m_trueConditions.Add(typeFilter);
            }
        }
        
        /// <summary>
        /// Adds filter conditions to the list
        /// </summary>
        /// <param name="typeFilter">The collection of filter condition</param>
        public void AddRange(IEnumerable<IFilterCondition> typeFilter)
        {
            lock (m_trueConditions)
            {
                m_trueConditions.AddRange(typeFilter);
            }
        }

        /// <summary>
        /// Clears filter list
        /// </summary>
        public void Clear()
        {
            // Empties only the true list; false conditions added earlier remain in effect.
            lock (m_trueConditions)
            {
                m_trueConditions.Clear();
            }
        }

        /// <summary>
        /// Filter hint by type
        /// </summary>
        /// <param name="hint">An autocomplete hint</param>
        /// <returns>True if it is contained in filter types else false</returns>
        public bool IsFiltered(IHint hint)
        {
            // Hints that are not BaseHint cannot be handed to IFilterCondition.IsFiltered and are
            // never filtered.
            var autocompleteHint = hint as BaseHint;
            if (autocompleteHint == null) return false;

            // false conditions has priority
            lock (m_falseConditions)
            {
                foreach (var filter in m_falseConditions)
                    if (filter.IsFiltered(autocompleteHint))
                        return false;
            }

            lock (m_trueConditions)
            {
                foreach (var filter in m_trueConditions)
                    if (filter.IsFiltered(autocompleteHint))
                        return true;
            }
            // No veto and no true match means the hint is not filtered; with an empty true list
            // this is always the result.
            return false;
        }

        /// <summary>
        /// Builds one type-only condition from the autocomplete options, since a FilterCondition
        /// with a null object name matches any hint whose type bit is set. Example:
        /// ShowTableMemberLists false and ShowProcedureAndFunctionsMemberLists true gives Table and
        /// View. With both options true the result is null, so callers must handle null.
        /// </summary>
        internal static IFilterCondition GetFilterConditionForSuppressHintByTypes(Autocomplete autoComplete)
        {
            var suppressHintTypes = new List<HintType>();

            if (!autoComplete.Options.ShowTableMemberLists)
            {
                suppressHintTypes.Add(HintType.Table);
                suppressHintTypes.Add(HintType.View);
            }

            if (!autoComplete.Options.ShowProcedureAndFunctionsMemberLists)
            {
                suppressHintTypes.Add(HintType.ScalarFunction);
                suppressHintTypes.Add(HintType.TableValuedFunction);
                suppressHintTypes.Add(HintType.Procedure);
                suppressHintTypes.Add(HintType.Method);
            }

            return suppressHintTypes.Count > 0 ? new FilterCondition(null, suppressHintTypes) : null;
        }

        /// <summary>
        /// Type-level variant of IsFiltered that asks whether any of the given hint types is
        /// covered, with the same veto-first order. Only conditions that are FilterCondition or
        /// derive from it take part; other IFilterCondition implementations are ignored.
        /// </summary>
        internal bool IsFilteredTypes(IEnumerable<HintType> hintTypes)
        {
            // false conditions has priority
            lock (m_falseConditions)
            {
                foreach (var filter in m_falseConditions)
                {
                    var condition = filter as FilterCondition;
                    if (condition != null && condition.IsFilteredTypes(hintTypes))
                        return false;
                }
            }

            lock (m_trueConditions)
            {
                foreach (var filter in m_trueConditions)
                {
                    var condition = filter as FilterCondition;
                    if (condition != null && condition.IsFilteredTypes(hintTypes))
                        return true;
                }
            }
            return false;
        }

        #endregion
    }
}
