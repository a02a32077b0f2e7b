/*
 * Wraps an autocomplete hint as a sort and equality key made of its hint type, its parent's hint
 * type and its parent's display name, so that hint lists can be ordered and grouped. Ordering
 * first ranks hint types by a table chosen from a static parser context. It then falls back to the
 * enum value, the parent type, the wrapped hint itself for host variables, and finally the parent
 * name. The context is static and shared by every instance: the constructor that takes a
 * ParserContext overwrites it, so that constructor must run before a sort for the sort to use the
 * new table. ToString gives the label shown for the group, taken from a special description, the
 * parent name or a readable form of the hint type name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SelsaRen.Common.Formatting.Autocomplete.Helpers;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using HintType = SelsaRen.Common.Formatting.Autocomplete.Types.HintType;
using ParserContext = SelsaRen.Common.Formatting.Autocomplete.Helpers.ParserContextAnalyzer.ParserContext;

namespace SelsaRen.Complete
{
    /// <summary>
    /// Class used for comparisions when hint list are being sorted
    /// </summary>
    class DisplayHintType : IComparable<DisplayHintType>, IComparable, IEquatable<DisplayHintType>
    {
        /// <summary>
        /// Returned for hint types that the current context does not rank; CompareSortIndexes
        /// places such entries after every ranked entry, whatever their numeric value.
        /// </summary>
        private const int UNDEFINED_INDEX = -1;

        /// <summary>
        /// Active parser context, used to determine sort indexes
        /// </summary>
        private static ParserContext s_activeContext;

        /// <summary>
        /// Contains hint type string representation
        /// </summary>
        private static Dictionary<HintType, string> s_hintTypeStrings;

        #region Class variables

        /// <summary>
        /// The wrapped hint, read only for the host-variable tie-break in CompareTo and for the
        /// special description in ToString; the public parameterless constructor leaves it null.
        /// </summary>
        private readonly IHint m_hint;

        /// <summary>
        /// Contains hint type value
        /// </summary>
        private readonly HintType m_hintType;

        /// <summary>
        /// Contains paernt type value
        /// </summary>
        private readonly HintType m_parentType;

        /// <summary>
        /// Contains class name
        /// </summary>
        private readonly string m_parentName;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DisplayHintType()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal DisplayHintType(IHint hint)
            : this(hint, null)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal DisplayHintType(IHint hint, IHint parent)
            : this(hint.HintType, parent)
        {
            // Assigned after the chained constructor has stored the type fields; a null hint
            // already fails there when hint.HintType is read.
            m_hint = hint;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        internal DisplayHintType(IHint hint, ParserContext activeContext)
            : this(hint, null)
        {
            // Overwrites the context shared by all instances, including ones already in a list, so
            // the next sort ranks every entry by this context's table.
            s_activeContext = activeContext;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        private DisplayHintType(HintType hintType, IHint parent)
        {
            m_hintType = hintType;

            // A missing parent is stored as type 0 with an empty name, and CompareTo and ToString
            // treat parent type 0 as meaning no parent.
            if (parent == null)
            {
                m_parentType = 0;
                m_parentName = string.Empty;
            }
            else
            {
                m_parentType = parent.HintType;
                m_parentName = parent.DisplayName;
            }
        }
        #endregion

        /// <summary>
        /// Gets hint type
        /// </summary>
        public HintType HintType
        {
            get { return m_hintType; }
        }

        /// <summary>
        /// Gets hint type
        /// </summary>
        public HintType ParentType
        {
            get { return m_parentType; }
        }

        /// <summary>
        /// Gets parent class name
        /// </summary>
        public string ParentName
        {
            get { return m_parentName; }
        }

        /// <summary>
        /// Overrides base operator eqals
        /// </summary>
        public static bool operator ==(DisplayHintType hintType, DisplayHintType otherHintType)
        {
            // Covers the same instance and also the case where both sides are null.
            if (ReferenceEquals(hintType, otherHintType))
            {
                return true;
            }

            // This comparison re-enters the operator with the arguments swapped and stops at
            // ReferenceEquals, so the result is false only when the left side alone is null.
            if (null == hintType)
            {
                return false;
            }

            // The left side is known non-null here, so Equals can be called safely even when the
            // right side is null.
            return hintType.Equals(otherHintType);
        }

        /// <summary>
        /// Overrides base operator not equals
        /// </summary>
        public static bool operator !=(DisplayHintType hintType, DisplayHintType otherHintType)
        {
            return !(hintType == otherHintType);
        }

        /// <summary>
        /// Overrides base operator greater than
        /// </summary>
        public static bool operator >(DisplayHintType hintType, DisplayHintType otherHintType)
        {
            // Uses the overloaded == above, which is true only for an actual null reference.
            if (hintType == null)
            {
                throw new ArgumentNullException(nameof(hintType));
            }

            if (otherHintType == null)
            {
                throw new ArgumentNullException(nameof(otherHintType));
            }

            return hintType.CompareTo(otherHintType) > 0;
        }

        /// <summary>
        /// Overrides base operator less than
        /// </summary>
        public static bool operator <(DisplayHintType hintType, DisplayHintType otherHintType)
        {
            if (hintType == null)
            {
                throw new ArgumentNullException(nameof(hintType));
            }

            if (otherHintType == null)
            {
                throw new ArgumentNullException(nameof(otherHintType));
            }

            return hintType.CompareTo(otherHintType) < 0;
        }

        /// <summary>
        /// Compare hint items
        /// </summary>
        public int CompareTo(DisplayHintType other)
        {
            if (other == null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            //thisSortIndex and otherSortIndex, indicates priority while sorting hint list (-1 is least priority)
            int compareResult = CompareSortIndexes(GetHintTypeSortIndex(HintType), GetHintTypeSortIndex(other.HintType));

            // Context rank decides first; for example, in the Alter context Keyword (2) against
            // Table (-1) returns a negative result, so Keyword comes first.
            if (compareResult != 0)
            {
                return compareResult;
            }

            // When the ranks tie, for example when both are -1, the numeric order of the enum
            // decides.
            compareResult = HintType.CompareTo(other.HintType);

            if (compareResult != 0)
            {
                return compareResult;
            }

            // With equal hint types, a parentless entry (type 0) is set against a parented one by
            // parent type value alone, and two parentless entries return 0 here without reaching
            // the name comparison.
            if (ParentType == 0 || other.ParentType == 0)
            {
                return ParentType.CompareTo(other.ParentType);
            }

            if (HintType == HintType.HostVariable && other.HintType == HintType.HostVariable)
            {
                // Host variables that both have parents are ordered by the wrapped hints' own
                // comparison; the cast throws InvalidCastException if the hint does not implement
                // IComparable.
                compareResult = ((IComparable)m_hint).CompareTo(other.m_hint);
                if (compareResult != 0)
                {
                    return compareResult;
                }
            }

            // Culture-sensitive comparison, so the order of parent names can change with the
            // current culture.
            return string.Compare(ParentName, other.ParentName, StringComparison.CurrentCulture);
        }

        /// <summary>
        /// Object compare to method
        /// </summary>
        /// <param name="obj">object used in equal comparison</param>
        public int CompareTo(object obj)
        {
            // Any argument that is not a DisplayHintType becomes null and so throws
            // ArgumentNullException from the typed overload.
            return CompareTo(obj as DisplayHintType);
        }

        /// <summary>
        /// Returns if hint type is equal with other hint type
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Equals(DisplayHintType other)
        {
            // Uses the same three fields as GetHashCode but not the wrapped hint, so two host
            // variables with the same parent are equal even when CompareTo orders them apart.
            return other != null &&
                   HintType == other.HintType &&
                   ParentType == other.ParentType &&
                   ParentName == other.ParentName;
        }

        /// <summary>
        /// Object equals method
        /// </summary>
        /// <param name="obj">object used in equal comparison</param>
        public override bool Equals(object obj)
        {
            // The as cast gives null both for null and for other types, and either way the method
            // returns false.
            var displayOther = obj as DisplayHintType;
            if (null == displayOther)
            {
                return false;
            }

            return Equals(displayOther);
        }

        /// <summary>
        /// Gets hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // XORs the two enum values with the hash of the name, which is cast to HintType so the
            // operator works on one type; equal instances share all three fields and so share the
            // hash.
            return (int) (HintType ^ ParentType ^ (HintType) ParentName.GetHashCode());
        }

        /// <summary>
        /// Overrride ToString method
        /// </summary>
        public override string ToString()
        {
            // if hint is special (Temporary tables and shared variables types) show custom type descrition
            var customDescription = m_hint as ISpecialTypeDescription;
            // Special hints give their own label ahead of any parent or type label.
            if (customDescription != null)
            {
                return customDescription.TypeDescription;
            }

            // A hint that has a parent is labelled by the parent's display name, grouping it under
            // that parent.
            if (m_parentType != 0)
            {
                return m_parentName;
            }

            // Parentless hints are labelled by a readable form of their hint type.
            return ConvertHintTypeToString(HintType);
        }

        /// <summary>
        /// Converts hint type to string representation
        /// </summary>
        /// <param name="hintType">Hint type</param>
        /// <returns>String representation of hint type</returns>
        private static string ConvertHintTypeToString(HintType hintType)
        {
            // The lookup is built on the first call and then reused for all later calls and all
            // instances.
            if (s_hintTypeStrings == null)
            {
                s_hintTypeStrings = new Dictionary<HintType, string>();
                foreach (HintType type in Enum.GetValues(typeof(HintType)))
                {
                    // Inserts a space at each lowercase-to-uppercase boundary, lowercases
                    // everything, then capitalizes the first letter; for example,
                    // HostVariableTable becomes "Host Variable Table", then "host variable table",
                    // then "Host variable table", while HostVariable2 becomes "Host variable2".
                    var str = Regex.Replace(Regex.Replace(type.ToString(), "([a-z])([A-Z])", "$1 $2").ToLower(), "^[a-z]",
                        m => m.Value.ToUpper());
                    s_hintTypeStrings.Add(type, str);
                }
            }

            // Throws KeyNotFoundException for a value that is not among the enum's named values.
            return s_hintTypeStrings[hintType];
        }

        /// <summary>
        /// Determines hint type sort index for specific contexts
        /// 1,2,3 ... indicates higher priority, -1 lowest priority
        /// </summary>
        /// <param name="hintType">Hint type</param>
        /// <returns>Sort index</returns>
        private static int GetHintTypeSortIndex(HintType hintType)
        {
            // If no context has been stored yet, s_activeContext holds the enum's default value
            // and selects whichever case matches it.
            switch (s_activeContext)
            {
                case ParserContext.Alter:
                    switch (hintType)
                    {
                        case HintType.Keyword:
                            return 2;
                        case HintType.Snippet:
                            return 1;
                    }

                    break;
                case ParserContext.AlterIndex:
                    switch (hintType)
                    {
                        case HintType.Keyword:
                            return 1;
                        case HintType.Snippet:
                            return 2;
                    }

                    // 0 is still a ranked index, so ScalarFunction sorts ahead of Keyword (1) and
                    // Snippet (2) in this context.
                    if (hintType == HintType.ScalarFunction)
                    {
                        return 0;
                    }

                    break;
                case ParserContext.CreateView:
                case ParserContext.AlterView:
                    switch (hintType)
                    {
                        case HintType.Table:
                            return 1;
                        case HintType.View:
                            return 2;
                        case HintType.Snippet:
                            return 3;
                        case HintType.Column:
                        case HintType.TemporaryTable:
                            return 4;
                    }

                    // HostVariable gets 0 and so sorts before Table (1) in view definitions.
                    if (hintType == HintType.HostVariable)
                    {
                        return 0;
                    }

                    break;
                case ParserContext.DeleteDestination:
                case ParserContext.InsertTable:
                case ParserContext.SelectList:
                case ParserContext.UpdateDestination:
                case ParserContext.TopAutotemplate:
                    switch (hintType)
                    {
                        // Local aliases, defaults and parameters share rank 1 here, so the enum
                        // order separates them.
                        case HintType.LocalAlias:
                        case HintType.Default:
                        case HintType.Parameter:
                            return 1;
                        case HintType.TableHint:
                            return 2;
                        case HintType.Keyword:
                            return 3;
                        case HintType.Snippet:
                            return 4;
                    }

                    break;
                case ParserContext.ExecuteModuleName:
                    if (hintType == HintType.Procedure)
                    {
                        return 1;
                    }

                    break;
                case ParserContext.Declare:
                    if (hintType == HintType.LocalAlias)
                    {
                        return 1;
                    }

                    break;
                case ParserContext.UseDb:
                    switch (hintType)
                    {
                        case HintType.Database:
                            return 1;
                        case HintType.ServerAlias:
                            return 2;
                        case HintType.Snippet:
                            return 3;
                    }

                    break;
                case ParserContext.Merge:
                case ParserContext.MergeTargetObject:
                case ParserContext.When:
                case ParserContext.Then:
                    switch (hintType)
                    {
                        case HintType.DataType:
                        case HintType.SystemAggregate:
                        case HintType.Sequence:
                            return 1;
                        case HintType.Alias:
                            return 2;
                        case HintType.Snippet:
                            return 3;
                    }

                    break;
                case ParserContext.TransactionState:
                case ParserContext.IndexKeyword:
                case ParserContext.CreateIndexOnObject:
                case ParserContext.Statistics:
                case ParserContext.CreateStatisticsObject:
                case ParserContext.CreateStatisticsColumn:
                    switch (hintType)
                    {
                        // Six types share rank 1 in these contexts, so the fallbacks in CompareTo
                        // decide their order.
                        case HintType.TableHint:
                        case HintType.Join:
                        case HintType.Union:
                        case HintType.SystemAggregate:
                        case HintType.Column:
                        case HintType.Schema:
                            return 1;
                        case HintType.Keyword:
                            return 2;
                        case HintType.Snippet:
                            return 3;
                    }
                    break;
                case ParserContext.CreateIndexColumn:
                    switch (hintType)
                    {
                        case HintType.Keyword:
                            return 2;
                        case HintType.LocalAlias:
                            return 1;
                    }

                    break;
                case ParserContext.Over:
                case ParserContext.OrderByColumn:
                    switch (hintType)
                    {
                        case HintType.Procedure:
                        case HintType.Parameter:
                            return 1;
                        case HintType.Keyword:
                            return 2;
                        case HintType.Alias:
                            return 3;
                    }

                    break;
                case ParserContext.BackupDatabase:
                case ParserContext.BackupLog:
                    switch (hintType)
                    {
                        // Column and TemporaryTable get 0, which puts them ahead of backup and
                        // restore types (1) in backup statements.
                        case HintType.Column:
                        case HintType.TemporaryTable:
                            return 0;
                        case HintType.BackupRestoreType:
                            return 1;
                        case HintType.BackupDevice:
                            return 2;
                        case HintType.Keyword:
                            return 3;
                        case HintType.Alias:
                            return 4;
                    }

                    break;
                // Any context without its own table uses this ranking, running from HostVariable2
                // (0) through Keyword (9).
                default:
                    switch (hintType)
                    {
                        case HintType.HostVariable2:
                            return 0;
                        case HintType.HostVariableTable:
                            return 1;
                        case HintType.HostVariable:
                            return 2;
                        case HintType.HostVariableTable2:
                            return 3;
                        case HintType.HostVariableColumn2:
                            return 4;
                        case HintType.Table:
                            return 5;
                        case HintType.View:
                            return 6;
                        case HintType.Column:
                        case HintType.TemporaryTable:
                            return 7;
                        case HintType.ScalarFunction:
                            return 8;
                        case HintType.Keyword:
                            return 9;
                    }

                    break;
            }

            // Reached for every type that a context does not list, including the break paths
            // above.
            return UNDEFINED_INDEX;
        }

        /// <summary>
        /// Determines sort index on two hit objects used for sorting
        /// </summary>
        /// <param name="thisSortIndex">Sort index of this object</param>
        /// <param name="otherSortIndex">Sort index of other object</param>
        /// <returns>Hint sort index</returns>
        private static int CompareSortIndexes(int thisSortIndex, int otherSortIndex)
        {
            // Booleans compare false before true, so a ranked index sorts before -1; for example,
            // 2 against -1 compares false with true and gives -1, putting the 2 first.
            var compareResult = (thisSortIndex == UNDEFINED_INDEX).CompareTo(otherSortIndex == UNDEFINED_INDEX);
            if (compareResult == 0)
            {
                // Both indexes are ranked or both are -1, so plain numeric order applies; for
                // example, 0 against 3 gives -1.
                return thisSortIndex.CompareTo(otherSortIndex);
            }

            return compareResult;
        }
    }
}
