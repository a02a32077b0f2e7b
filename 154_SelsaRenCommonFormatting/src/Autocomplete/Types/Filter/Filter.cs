/*
 * Decides whether an autocomplete hint passes a set of conditions, and exclusion conditions win
 * over inclusion conditions. Conditions go into two separate lists, each guarded by its own lock.
 * IsFiltered and IsFilteredTypes both scan the false list first and return false on its first
 * match, then return true on the first match in the true list, and false otherwise.
 * ReplaceEmptyNames fills blank or "." name parts of inclusion conditions with the current server,
 * database and schema. A static helper builds a type-only condition from the options that hide
 * table and routine member lists.
 */
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Filter
{
    /// <summary>
    /// Stores a set of filter conditions.
    /// </summary>
    internal class Filter
    {
        #region Fields

        /// <summary>
        /// Exclusion conditions: a match here makes IsFiltered and IsFilteredTypes return false,
        /// whatever the true list holds.
        /// </summary>
        private readonly List<IFilterCondition> m_falseConditions;
        /// <summary>
        /// Inclusion conditions: a hint is filtered only if it matches one of these and none of the
        /// false conditions.
        /// </summary>
        private readonly List<IFilterCondition> m_trueConditions;

        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Filter()
        {
            m_trueConditions = new List<IFilterCondition>();
            m_falseConditions = new List<IFilterCondition>();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the <see cref="FilterCondition"/> as true condition.
        /// </summary>
        public void Add(IFilterCondition typeFilter)
        {
            // Each list is locked on itself, so an add here and a scan of the same list in
            // IsFiltered on another thread do not overlap.
            lock (m_trueConditions)
            {
                m_trueConditions.Add(typeFilter);
            }
        }

        /// <summary>
        /// Adds the <see cref="FilterCondition"/> as false condition.
        /// </summary>
        public void AddFalseCondition(IFilterCondition typeFilter)
        {
            lock (m_falseConditions)
            {
                m_falseConditions.Add(typeFilter);
            }
        }

        /// <summary>
        /// Appends several inclusion conditions under the same lock as Add.
        /// </summary>
        public void AddRange(IEnumerable<IFilterCondition> typeFilter)
        {
            lock (m_trueConditions)
            {
                m_trueConditions.AddRange(typeFilter);
            }
        }

        /// <summary>
        /// Remove all of the filter conditions from the <see cref="Filter"/>.
        /// </summary>
        public void Clear()
        {
            // Only the true-condition list is emptied; conditions added with AddFalseCondition
            // remain.
            lock (m_trueConditions)
            {
                m_trueConditions.Clear();
            }
        }

        /// <summary>
        /// Checks whether the <see cref="Filter"/> conditions contain the given object.
        /// </summary>
        /// <param name="hint">The hint object.</param>
        /// <returns>True, if the filter contains the given object.</returns>
        public bool IsFiltered(IHint hint)
        {
            // Conditions test BaseHint members, so null and any other IHint implementation count
            // as not filtered.
            BaseHint baseHint = hint as BaseHint;
            if (baseHint == null)
                return false;

            //check false conditions.
            lock (m_falseConditions)
            {
                // Exclusions are checked before inclusions, so a hint that matches both lists is
                // rejected. For example, a Table hint matched by a false condition on Table and by
                // a true condition on Table and View yields false.
                foreach (IFilterCondition typeFilter in m_falseConditions)
                {
                    if (typeFilter.IsFiltered(baseHint))
                        return false;
                }
            }

            //check true conditions.
            lock (m_trueConditions)
            {
                //check the new conditions
                foreach (IFilterCondition typeFilter in m_trueConditions)
                {
                    if (typeFilter.IsFiltered(baseHint))
                        return true;
                }
            }
            // Reached when no inclusion condition matches, which includes the case of an empty
            // true list.
            return false;
        }

        /// <summary>
        /// Replaces empty names by new names.
        /// </summary>
        public void ReplaceEmptyNames(string serverName, string dbName, string schemaName)
        {
            //only check true conditions, because false conditions don't define current object
            foreach (IFilterCondition typeFilter in m_trueConditions)
            {
                // Only FilterCondition instances, including subclasses, carry an ObjectName to
                // fill; other IFilterCondition types are skipped.
                FilterCondition condition = typeFilter as FilterCondition;
                if (condition != null)
                {
                    if (condition.ObjectName?.HasEmpty == true)
                    {
                        // Inputed sets how many parts may be filled: above 0 the server, above 1
                        // also the database, above 2 also the schema. For example, with Inputed 2,
                        // ServerName "." and an empty DatabaseName, these become serverName and
                        // dbName, and the schema is left as it is.
                        if (condition.ObjectName.Inputed > 0)
                        {
                            if (string.IsNullOrEmpty(condition.ObjectName.ServerName) || condition.ObjectName.ServerName.Equals("."))
                                condition.ObjectName.ServerName = serverName;
                        }
                        if (condition.ObjectName.Inputed > 1)
                        {
                            if (string.IsNullOrEmpty(condition.ObjectName.DatabaseName) || condition.ObjectName.DatabaseName.Equals("."))
                                condition.ObjectName.DatabaseName = dbName;
                        }
                        if (condition.ObjectName.Inputed > 2)
                        {
                            if (string.IsNullOrEmpty(condition.ObjectName.SchemaName) || condition.ObjectName.SchemaName.Equals("."))
                                condition.ObjectName.SchemaName = schemaName;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the filter condition which suppressed hint by its type.
        /// </summary>
        /// <param name="autoComplete"></param>
        /// <returns></returns>
        internal static IFilterCondition GetFilterConditionForSuppressHintByTypes(Autocomplete autoComplete)
        {
            // Collects the hint types whose member lists the options hide: Table and View when
            // table member lists are off, and the four routine types when procedure and function
            // member lists are off.
            List<HintType> hintTypes = new List<HintType>();
            if (!autoComplete.Options.ShowTableMemberLists)
            {
                hintTypes.Add(HintType.Table);
                hintTypes.Add(HintType.View);
            }
            if (!autoComplete.Options.ShowProcedureAndFunctionsMemberLists)
            {
                hintTypes.Add(HintType.ScalarFunction);
                hintTypes.Add(HintType.TableValuedFunction);
                hintTypes.Add(HintType.Procedure);
                hintTypes.Add(HintType.Method);
            }
            // A null ObjectName makes the condition match on type alone. When both options are on
            // there is nothing to suppress and null is returned, so callers must check the result
            // before adding it.
            return hintTypes.Count > 0 ? new FilterCondition(null, hintTypes) : null;
        }

        /// <summary>
        /// Convenience overload that forwards the argument array to the enumerable version.
        /// </summary>
        internal bool IsFilteredTypes(params HintType[] hintTypes)
        {
            return IsFilteredTypes((IEnumerable<HintType>)hintTypes);
        }

        /// <summary>
        /// Same exclusion-first order as IsFiltered, but only hint types are compared and names are
        /// ignored; conditions that are not FilterCondition are skipped. Returns true when some
        /// true condition has a bit set for any of the given types and no false condition has one.
        /// </summary>
        internal bool IsFilteredTypes(IEnumerable<HintType> hintTypes)
        {
            lock (m_falseConditions)
            {
                foreach (IFilterCondition typeFilter in m_falseConditions)
                {
                    FilterCondition filterCondition = typeFilter as FilterCondition;
                    if (filterCondition != null && filterCondition.IsFilteredTypes(hintTypes))
                    {
                        return false;
                    }
                }
            }
            
            lock (m_trueConditions)
            {
                foreach (IFilterCondition typeFilter in m_trueConditions)
                {
                    FilterCondition filterCondition = typeFilter as FilterCondition;
                    if (filterCondition != null && filterCondition.IsFilteredTypes(hintTypes))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
