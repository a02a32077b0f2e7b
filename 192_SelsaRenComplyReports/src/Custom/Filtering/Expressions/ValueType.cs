/*
 * Lists, for each kind of filter value, which operators a filter on it may use. String allows six
 * operators: every one except Between. DateTime allows five: Between but neither Like nor NotLike.
 * AccessedObjectsList allows only Equal and NotEqual. Enum gets an empty list. Operators are held
 * as OperatorTypes values; each one matches the OperatorDefinition entry that has the same Type.
 */
using System.Collections.Generic;

namespace SelsaRen.Comply.Reports.Custom.Filtering.Expressions
{
    /// <summary>
    /// Inside this namespace the simple name ValueType binds to this class ahead of
    /// System.ValueType, because members of the enclosing namespace are found before types imported
    /// with using.
    /// </summary>
    public class ValueType
    {
        public ValueTypes Type { get; set; }

        /// <summary>
        /// The order of the entries is the order in which they are listed. The list is a plain
        /// settable List, so callers can replace or change it.
        /// </summary>
        public List<OperatorTypes> Operators { get; set; }

        /// <summary>
        /// Four entries, one per value type shown. A value type with no entry here has no operator
        /// list of its own.
        /// </summary>
        public static List<ValueType> List = new List<ValueType>
                                                 {
                                                     new ValueType
                                                         {
                                                             Type = ValueTypes.String,
                                                             Operators =
                                                                 new List<OperatorTypes>
                                                                     {
                                                                         OperatorTypes.Equal,
                                                                         OperatorTypes.NotEqual,
                                                                         OperatorTypes.GreaterThan,
                                                                         OperatorTypes.LessThan,
                                                                         OperatorTypes.Like,
                                                                         OperatorTypes.NotLike,
                                                                     }
                                                         },
                                                     new ValueType
                                                         {
                                                             Type = ValueTypes.DateTime,
                                                             Operators =
                                                                 new List<OperatorTypes>
                                                                     {
                                                                         OperatorTypes.Equal,
                                                                         OperatorTypes.NotEqual,
                                                                         OperatorTypes.GreaterThan,
                                                                         OperatorTypes.LessThan,
                                                                         OperatorTypes.Between,
                                                                     }
                                                         },
                                                     new ValueType
                                                         {
                                                             Type = ValueTypes.Enum,
                                                             Operators = new List<OperatorTypes>()
                                                         },
                                                     new ValueType
                                                         {
                                                             Type = ValueTypes.AccessedObjectsList,
                                                             Operators =
                                                                 new List<OperatorTypes>
                                                                     {
                                                                         OperatorTypes.Equal,
                                                                         OperatorTypes.NotEqual,
                                                                     }
                                                         },
                                                 };
    }
}
