using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Alerts;

namespace SelsaRen.Comply.Gui
{
    public static class ItemConditionPropertyFactory
    {
        /// <summary>
        /// Text can also be matched in part; enums (operations, object types...) only as equal or not;
        /// dates and numbers also as greater or less than.
        /// </summary>
        public static IEnumerable<MatchingOperation> GetMatchingOperationsFromPropertyType(Type propertyType)
        {
            if (propertyType == typeof(string))
                return new[] { MatchingOperation.Equals, MatchingOperation.NotEquals, MatchingOperation.Contains, MatchingOperation.NotContains };
            if (propertyType.IsEnum || propertyType == typeof(bool))
                return new[] { MatchingOperation.Equals, MatchingOperation.NotEquals };
            return new[] { MatchingOperation.Equals, MatchingOperation.NotEquals, MatchingOperation.GreaterThan, MatchingOperation.LessThan };
        }

        /// <summary>
        /// A field whose values are the enum's, picked from a list.
        /// </summary>
        public static ItemConditionProperty CreateFromEnum(Type enumType, string propertyName, string description)
        {
            return new ItemConditionProperty(propertyName, typeof(ConditionValueComboBox), description: description,
                items: Enum.GetValues(enumType), matchingOperations: GetMatchingOperationsFromPropertyType(enumType));
        }
    }
}
