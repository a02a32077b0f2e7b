using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared
{
    [Obfuscation(ApplyToMembers = true, Exclude = true)]
    public class CachedFilter
    {
        /// <summary>
        /// Takes object arguments so compiled expressions can call into a set whose element type is
        /// only known at run time.
        /// </summary>
        [Obfuscation(ApplyToMembers = true, Exclude = true)]
        private class CustomHashSet<V> : HashSet<V> where V : IComparable

        {
            public CustomHashSet()
                : base()
            {
            }

            public CustomHashSet(IEqualityComparer<V> comparer)
                : base(comparer)
            {
            }

            public void Add(object value)
            {
                base.Add((V)value);
            }

            public bool Contains(object value)
            {
                return base.Contains((V)value);
            }

            public bool ContainsString(object value)
            {
                // Only meaningful for string sets; s as string yields null for other types, and
                // IndexOf on null then throws.
                return value != null && this.Any(s => StringHelper.Contains(s as string, (string)value, StringComparison.CurrentCultureIgnoreCase));
            }

            public bool LessThan(object value)
            {
                // True when any stored value sorts before the argument, e.g. set {3, 9} with value
                // 5 gives true because 3 < 5.
                return this.Any(s => s.CompareTo(value) < 0);
            }

            public bool GreaterThan(object value)
            {
                return this.Any(s => s.CompareTo(value) > 0);
            }
        }

        public class StringHelper
        {
            public static bool Contains(string source, string toCheck, StringComparison comp)
            {
                // Case-insensitive substring test; a null source throws, so callers test the
                // property for null first.
                return source.IndexOf(toCheck, comp) >= 0;
            }
        }

        [Obfuscation(ApplyToMembers = true, Exclude = true)]
        private class CustomDictionary<K, V> : Dictionary<K, V>
        {
            public V GetValue(K key)
            {
                return this[key];
            }
        }

        /// <summary>
        /// Max number of values to do inline check 
        /// </summary>
        private const int MAX_VALUES_COUNT_FOR_DIRECT_CHECK = 5;

        /// <summary>
        /// Return Conditions
        /// </summary>
        public IEnumerable<Condition> Conditions { get; private set; }

        /// <summary>
        /// Contains full result function
        /// </summary>
        private Func<AuditEvent, CustomDictionary<string, object>, bool> m_resultFunction;

        /// <summary>
        /// Contains static lookups which are faster 
        /// </summary>
        private CustomDictionary<string, object> m_generalList = new CustomDictionary<string, object>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conditions">conditions of the filter</param>
        public CachedFilter(IEnumerable<Condition> conditions)
            : this(conditions, true)
        {
        }

        /// <param name="conditions">conditions of the filter</param>
        /// <param name="treatEmptyConditionsAsBlocker">With no usable conditions: true rejects every event, false lets every event pass.</param>
        public CachedFilter(IEnumerable<Condition> conditions, bool treatEmptyConditionsAsBlocker)
        {
            this.Conditions = conditions;

            this.Build(treatEmptyConditionsAsBlocker);
        }

        /// <summary>
        /// Contains whether filter passes required auditevent
        /// </summary>
        /// <param name="auditEvent">Audit event to check</param>
        public bool PassesFilter(AuditEvent auditEvent)
        {
            // Both the compiled function and the lookup dictionary are fixed after construction,
            // so each call only reads them.
            return this.m_resultFunction(auditEvent, this.m_generalList);
        }

        /// <summary>
        /// Build filter function
        /// </summary>
        private void Build(bool treatEmptyConditionsAsBlocker)
        {
            var auditEventParameter = Expression.Parameter(typeof(AuditEvent), "auditEvent");
            var listParameterExpression = Expression.Parameter(typeof(CustomDictionary<string, object>), "generalList");

            // Ids number conditions across the whole tree so each hash set gets its own dictionary
            // key.
            var id = 0;

            /*finally we need to convert into final result expression tree*/
            Expression resultExpression = CachedFilter.BuildExpression(auditEventParameter, listParameterExpression,
                this.Conditions, this.m_generalList,
                ref id);

            /*set our result function*/
            if (resultExpression != null)
            {
                var lambda = Expression.Lambda<Func<AuditEvent, CustomDictionary<string, object>, bool>>(resultExpression, new[]
                                                                                                                                  {
                                                                                                                                      auditEventParameter,
                                                                                                                                      listParameterExpression

                                                                                                                                  });
                this.m_resultFunction = lambda.Compile();
            }
            else
            {
                // With no usable conditions, for example all have empty Values, every event is
                // rejected, or every event passes when treatEmptyConditionsAsBlocker is false.
                this.m_resultFunction = (a, b) => !treatEmptyConditionsAsBlocker;
            }
        }

        /// <summary>
        /// Build expression tree for specified list of conditions, 
        /// it calls itself recursively in case when conditions having child conditions
        /// </summary>
        /// <param name="auditEventParameter">audit event parameter</param>
        /// <param name="listParameterExpression">dictionary parameter</param>
        /// <param name="conditions">conditions to iterate</param>
        /// <param name="generalList">general list</param>
        /// <param name="id">next condition id to use</param>
        private static Expression BuildExpression(Expression auditEventParameter, Expression listParameterExpression,
            IEnumerable<Condition> conditions, CustomDictionary<string, object> generalList, ref int id)
        {
            // Conditions with no values are skipped entirely, so they neither match nor reject.
            Expression propertyResultExpression = null;

            /*we are iterating over condition list and creating individual related expression*/
            foreach (var condition in conditions.Where(c => c.Values.Count > 0))
            {
                /*create relative audit event property access expressions*/
                var auditEventPropertyExpression = Expression.Property(auditEventParameter, condition.PropertyName);

                Expression conditionMatchingExpression = null;

                /*if we have large amount of possible values we must go with hashset, otherwise we can do direct match*/
                if (condition.Values.Count > MAX_VALUES_COUNT_FOR_DIRECT_CHECK)
                {
                    // More than 5 values go into a hash set held in the dictionary; 5 or fewer are
                    // compared inline.
                    conditionMatchingExpression = BuildHashSetMatchExpression(auditEventPropertyExpression,
                        listParameterExpression, condition, generalList, id++);
                }
                else
                {
                    conditionMatchingExpression = BuildSingleValueMatchExpression(auditEventPropertyExpression, condition);
                }

                /*if condition contains some deeper tree, going into it and correctly binding conditions*/
                if (condition.HasChildren)
                {
                    var nextConditionResultExpression = BuildExpression(auditEventParameter, listParameterExpression, condition.NextConditions,
                        generalList, ref id);

                    if (nextConditionResultExpression != null)
                    {
                        // A child group only narrows its parent: the parent must match and then
                        // its children must match.
                        conditionMatchingExpression = Expression.AndAlso(conditionMatchingExpression, nextConditionResultExpression);
                    }
                }

                if (propertyResultExpression == null)
                {
                    // The first condition's LogicalOperator is never used; each later condition's
                    // operator joins it to everything before it.
                    propertyResultExpression = conditionMatchingExpression;
                }
                else
                {
                    /*update our result expression*/
                    propertyResultExpression = (condition.LogicalOperator == LogicalOperator.And)
                        ? Expression.And(propertyResultExpression, conditionMatchingExpression)
                        : Expression.Or(propertyResultExpression, conditionMatchingExpression);
                }

                // Incremented after the recursive call so children take ids before this level's
                // next sibling.
                id++;
            }

            return propertyResultExpression;
        }

        #region Matching operation

        /// <summary>
        /// Build direct property match logic expression,
        /// this relevant only when conditions has small amount of possible values 
        /// </summary>
        private static Expression BuildSingleValueMatchExpression(Expression propertyExpression, Condition condition)
        {
            Expression baseExpession = null;

            foreach (var conditionValue in condition.Values)
            {
                // Each condition value is converted to the property's type so the constant can be
                // compared with it directly.
                var conditionValueExpression = Expression.Constant(
                    ChangeType(conditionValue, _<AuditEvent>.Property(condition.PropertyName).PropertyType),
                    condition.AuditEventProperty.PropertyType);

                Expression expressionOfValue = null;

                if (condition.MatchingOperation == MatchingOperation.Equals ||
                    condition.MatchingOperation == MatchingOperation.NotEquals)
                {
                    /*special case for strings, when using special ==, it's case sensitive and that's not we want*/
                    if (condition.AuditEventProperty.PropertyType == typeof(string))
                    {
                        var propertyNotNullTest = Expression.NotEqual(propertyExpression,
                                                Expression.Constant(null, condition.AuditEventProperty.PropertyType));

                        var comparisonExpression = Expression.Constant(StringComparison.CurrentCultureIgnoreCase, typeof(StringComparison));
                        var equalsMethodInfo = typeof(string).GetMethod("Equals", new Type[] { typeof(string), typeof(StringComparison) });

                        // The null test comes first so the instance Equals call never runs on a
                        // null property.
                        expressionOfValue = Expression.AndAlso(propertyNotNullTest,
                            Expression.Call(propertyExpression, equalsMethodInfo, conditionValueExpression, comparisonExpression));
                    }
                    else
                    {
                        // Non-string equality uses the type's own equality operator.
                        expressionOfValue = Expression.Equal(propertyExpression, conditionValueExpression);
                    }
                }
                else if (condition.MatchingOperation == MatchingOperation.Contains ||
                    condition.MatchingOperation == MatchingOperation.NotContains)
                {
                    var propertyNotNullTest1 = Expression.NotEqual(propertyExpression,
                        Expression.Constant(null, condition.AuditEventProperty.PropertyType));

                    var comparisonExpression1 = Expression.Constant(StringComparison.CurrentCultureIgnoreCase, typeof(StringComparison));
                    var containsMethodInfo = typeof(StringHelper).GetMethod("Contains", new Type[] { typeof(string), typeof(string), typeof(StringComparison) });

                    expressionOfValue = Expression.AndAlso(propertyNotNullTest1,
                        Expression.Call(containsMethodInfo, propertyExpression, conditionValueExpression, comparisonExpression1));
                }
                else if (condition.MatchingOperation == MatchingOperation.GreaterThan)
                {
                    expressionOfValue = Expression.GreaterThan(propertyExpression, conditionValueExpression);
                }
                else if (condition.MatchingOperation == MatchingOperation.LessThan)
                {
                    expressionOfValue = Expression.LessThan(propertyExpression, conditionValueExpression);
                }

                // Values are ORed, so the condition matches when any single value matches.
                baseExpession = baseExpession == null
                                    ? expressionOfValue
                                    : Expression.OrElse(baseExpession, expressionOfValue);
            }

            if (condition.MatchingOperation == MatchingOperation.NotEquals ||
                condition.MatchingOperation == MatchingOperation.NotContains)
            {
                // Negation is applied to the whole OR, so NotEquals means none of the values
                // match.
                baseExpession = Expression.Not(baseExpession);
            }

            return baseExpession;
        }

        /// <summary>
        /// Build hashset based logic expression, 
        /// this useful when we have large amount of possible option we wish to check
        /// </summary>
        private static Expression BuildHashSetMatchExpression(Expression propertyExpression, Expression listParameterExpression,
            Condition condition, CustomDictionary<string, object> generalList, int id)
        {
            // The key joins id and property name, e.g. id 3 on a property named Login gives
            // "id_3_prop_Login".
            var key = GetKey(id, condition.PropertyName);
            var hashSet = CreateParameters(condition);

            /*save our hash set in our general settings*/
            generalList.Add(key, hashSet);
            var genericHashSetType = GetGenericHashSetType(condition.AuditEventProperty.PropertyType);

            MethodInfo lookupMethodInfo = typeof(CustomDictionary<string, object>).GetMethod("GetValue", new Type[] { typeof(string) });
            var methodNameExpression = Expression.Constant(key, typeof(string));

            // The dictionary stores objects, so the looked-up set is cast back to its typed hash
            // set before the call.
            var methodExpression2 = Expression.Convert(
            Expression.Call(listParameterExpression, lookupMethodInfo, methodNameExpression), genericHashSetType);

            /*if we require full match then we call contains method on hashset*/
            if (condition.MatchingOperation == MatchingOperation.Equals)
            {
                var containsMethodInfo = genericHashSetType.GetMethod("Contains", new Type[] { condition.AuditEventProperty.PropertyType });

                return Expression.Call(methodExpression2, containsMethodInfo, propertyExpression);
            }
            else if (condition.MatchingOperation == MatchingOperation.NotEquals)
            {
                var containsMethodInfo = genericHashSetType.GetMethod("Contains", new Type[] { condition.AuditEventProperty.PropertyType });

                return (Expression.Not(Expression.Call(methodExpression2, containsMethodInfo, propertyExpression)));
            }
            /*otherwise we call special contains method*/
            else if (condition.MatchingOperation == MatchingOperation.Contains)
            {
                var containsMethodInfo = genericHashSetType.GetMethod("ContainsString", new Type[] { condition.AuditEventProperty.PropertyType });

                return Expression.Call(methodExpression2, containsMethodInfo, propertyExpression);
            }
            else if (condition.MatchingOperation == MatchingOperation.NotContains)
            {
                var containsMethodInfo = genericHashSetType.GetMethod("ContainsString", new Type[] { condition.AuditEventProperty.PropertyType });

                return Expression.Not(Expression.Call(methodExpression2, containsMethodInfo, propertyExpression));
            }
            else if (condition.MatchingOperation == MatchingOperation.LessThan)
            {
                var ltMethodInfo = genericHashSetType.GetMethod("GreaterThan", new Type[] { condition.AuditEventProperty.PropertyType });

                return Expression.Call(methodExpression2, ltMethodInfo, propertyExpression);
            }
            else if (condition.MatchingOperation == MatchingOperation.GreaterThan)
            {
                var gtMethodInfo = genericHashSetType.GetMethod("LessThan", new Type[] { condition.AuditEventProperty.PropertyType });

                return Expression.Call(methodExpression2, gtMethodInfo, propertyExpression);
            }

            // Any other matching operation fails the whole filter build.
            throw new Exception("BuildHashSetMatchExpression: Not supported matching operation");
        }

        /// <summary>
        /// Create hash set from condition specified values
        /// </summary>
        /// <param name="condition">condition</param>
        private static object CreateParameters(Condition condition)
        {
            // dynamic binds Contains and Add at run time, because the element type is only known
            // from the property.
            dynamic hashSet = CreateGenericHashSet(condition.AuditEventProperty.PropertyType);

            condition.Values.ForEach(a =>
            {
                // Checked first so duplicate condition values are simply skipped.
                if (!hashSet.Contains(a))
                {
                    hashSet.Add(a);
                }
            });

            return hashSet;
        }

        /// <summary>
        /// Get generic hashset type
        /// </summary>
        /// <param name="genericType">type</param>
        private static Type GetGenericHashSetType(Type genericType)
        {
            var hashSetType = typeof(CustomHashSet<>);

            return hashSetType.MakeGenericType(genericType);
        }

        /// <summary>
        /// Create generic hashset instance
        /// </summary>
        /// <param name="genericType">instance</param>
        private static object CreateGenericHashSet(Type genericType)
        {
            /*we are gonna make exception on string and setup comparer to ignore case*/
            if (genericType == typeof(string))
            {
                // The string set ignores case so Equals and NotEquals match the case-insensitive
                // inline comparison.
                return Activator.CreateInstance(GetGenericHashSetType(genericType), StringComparer.CurrentCultureIgnoreCase);
            }
            else
            {
                return Activator.CreateInstance(GetGenericHashSetType(genericType));
            }
        }

        /// <summary>
        /// Create unique key for general dictionary
        /// </summary>
        /// <param name="id">        id of condition</param>
        /// <param name="propertyName">property name</param>
        /// <returns>unique key for list</returns>
        private static string GetKey(int id, string propertyName)
        {
            return string.Format("id_{0}_prop_{1}", id, propertyName);
        }

        #endregion

        /// <summary>
        /// Conversion method
        /// </summary>
        /// <param name="value">         value</param>
        /// <param name="conversionType">conversion type</param>
        /// <returns>converted value</returns>
        private static object ChangeType(object value, Type conversionType)
        {
            if (conversionType == null)
            {
                throw new ArgumentNullException("conversionType");
            }

            if (conversionType.IsEnum)
            {
                // Enums need Enum.ToObject because Convert.ChangeType cannot produce enum values.
                return Enum.ToObject(conversionType, value);
            }

            if (conversionType.IsGenericType &&
                conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null)
                {
                    // A null value for a nullable property stays null instead of being converted.
                    return null;
                }

                var nullableConverter = new NullableConverter(conversionType);
                // Conversion targets the underlying type, e.g. int for int?, because
                // Convert.ChangeType cannot produce Nullable types.
                conversionType = nullableConverter.UnderlyingType;
            }

            return Convert.ChangeType(value, conversionType);
        }
    }
}
