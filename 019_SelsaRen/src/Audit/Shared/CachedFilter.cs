/*
 * Compiles a set of conditions into one delegate that tests an AuditEvent. BuildExpression walks
 * the conditions and their nested NextConditions, reads each named event property, and joins the
 * per-condition tests with And/Or. A condition with up to five values becomes inline constant
 * comparisons. A larger one is copied into a hash set stored in m_generalList under a unique key,
 * and the compiled code fetches it from there at run time, so the delegate is always invoked
 * together with that dictionary. The constructor builds everything once; PassesFilter only invokes
 * the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Audit.Shared.Alerts;
using SelsaRen.Audit.Shared.Packages;
using System.Reflection;
using System.ComponentModel;

namespace SelsaRen.Audit.Shared
{
    public class CachedFilter
    {
        /// <summary>
        /// A condition with more values than this is tested through a hash set instead of a chain
        /// of OR-ed comparisons; with exactly five values the inline chain is still used.
        /// </summary>
        private const int MAX_VALUES_COUNT_FOR_DIRECT_CHECK = 5;
        /// <summary>
        /// Holds the hash sets created for large conditions, keyed by property name plus a GUID;
        /// the compiled delegate reads them through its second parameter.
        /// </summary>
        private CustomDictionary<string, object> m_generalList = new CustomDictionary<string, object>();
        /// <summary>
        /// Compiled once in Build; takes the event and m_generalList and returns whether the event
        /// passes.
        /// </summary>
        private Func<AuditEvent, CustomDictionary<string, object>, bool> m_resultFunction;

        /// <summary>
        /// When no condition has any values, treatEmptyConditionsAsBlocker chooses between
        /// rejecting every event (true, the default) and accepting every event (false).
        /// </summary>
        public CachedFilter(IEnumerable<Condition> conditions, bool treatEmptyConditionsAsBlocker = true)
        {
            Conditions = conditions;
            Build(treatEmptyConditionsAsBlocker);
        }

        public IEnumerable<Condition> Conditions { get; private set; }

        public bool PassesFilter(AuditEvent auditEvent)
        {
            // Passes the shared dictionary so the hash-set lookups compiled into the expression
            // can find their sets.
            return m_resultFunction(auditEvent, m_generalList);
        }

        public override string ToString()
        {
            // Rebuilding the expression here also adds fresh hash sets under new keys to
            // m_generalList and replaces m_resultFunction; when no expression results, the
            // function is left unchanged and an empty string is returned.
            ParameterExpression auditEventParameter = Expression.Parameter(typeof(AuditEvent), "auditEvent");
            ParameterExpression listParameter = Expression.Parameter(typeof(CustomDictionary<string, object>), "generalList");

            Expression expression = BuildExpression(auditEventParameter, listParameter, Conditions, m_generalList);

            if (expression != null)
            {
                var filter = Expression.Lambda<Func<AuditEvent, CustomDictionary<string, object>, bool>>(expression, auditEventParameter, listParameter);
                m_resultFunction = filter.Compile();
            }

            return expression != null ? expression.ToString() : string.Empty;
        }

        /// <summary>
        /// Returns null when no condition is non-null with at least one value, which Build treats
        /// as the empty case. Siblings are combined left to right with no precedence: A, then B
        /// with Or, then C with And gives ((A Or B) And C). A condition's own LogicalOperator
        /// describes how it joins the previous result, so the first one's operator is ignored.
        /// </summary>
        private static Expression BuildExpression(Expression auditEventParameter, Expression listParameterExpression, IEnumerable<Condition> conditions, CustomDictionary<string, object> generalList)
        {
            Expression resultExpression = null;

            foreach (Condition condition in conditions.Where(c => c != null && c.Values.Count > 0))
            {
                // Expression.Property throws if AuditEvent has no property with this name.
                Expression eventPropertyExpression = Expression.Property(auditEventParameter, condition.PropertyName);
                Expression compareExpression = null;

                if (condition.Values.Count > MAX_VALUES_COUNT_FOR_DIRECT_CHECK)
                    compareExpression = BuildHashSetMatchExpression(eventPropertyExpression, listParameterExpression, condition, generalList);
                else
                    compareExpression = BuildSingleValueMatchExpression(eventPropertyExpression, condition);

                // The nested group is built recursively and joined to this condition using the
                // operator of the first child.
                if (condition.HasChildren)
                {
                    var innerResult = BuildExpression(auditEventParameter, listParameterExpression, condition.NextConditions, generalList);
                    if (innerResult != null)
                    {
                        if (condition.NextConditions.First().LogicalOperator == LogicalOperator.And)
                            compareExpression = Expression.AndAlso(compareExpression, innerResult);
                        else compareExpression = Expression.Or(compareExpression, innerResult);
                    }
                }
                if (resultExpression == null)
                    resultExpression = compareExpression;
                else if (condition.LogicalOperator == LogicalOperator.And)
                    resultExpression = Expression.And(resultExpression, compareExpression);
                else resultExpression = Expression.Or(resultExpression, compareExpression);
            }

            return resultExpression;
        }

        private static Expression BuildHashSetMatchExpression(Expression propertyExpression, Expression listParameterExpression, Condition condition, CustomDictionary<string, object> generalList)
        {
            // A new GUID per call keeps keys unique, so two large conditions on the same property
            // do not collide when added to the dictionary.
            string key = GetKey(condition.PropertyName);
            var param = CreateParameters(condition);
            generalList.Add(key, param);

            Type genericHash = GetGenericHashSetType(condition.AuditEventProperty.PropertyType);

            MethodInfo mi1 = typeof(CustomDictionary<string, object>).GetMethod("GetValue", new[] { typeof(string) });

            ConstantExpression keyExpression = Expression.Constant(key, typeof(string));
            // At run time the set is fetched by key and cast back to CustomHashSet of the property
            // type, so the type given here must match the one used in CreateParameters.
            var inputExpression = Expression.Convert(Expression.Call(listParameterExpression, mi1, keyExpression), genericHash);

            if (condition.MatchingOperation == MatchingOperation.Equals)
            {
                MethodInfo mi2 = genericHash.GetMethod("Contains", new[] { condition.AuditEventProperty.PropertyType });
                return Expression.Call(inputExpression, mi2, propertyExpression);
            }
            else if (condition.MatchingOperation == MatchingOperation.NotEquals)
            {
                MethodInfo mi3 = genericHash.GetMethod("Contains", new[] { condition.AuditEventProperty.PropertyType });
                return Expression.Not(Expression.Call(inputExpression, mi3, propertyExpression));
            }
            else if (condition.MatchingOperation == MatchingOperation.Contains)
            {
                MethodInfo mi4 = genericHash.GetMethod("ContainsString", new[] { condition.AuditEventProperty.PropertyType });
                return Expression.Call(inputExpression, mi4, propertyExpression);
            }
            else if (condition.MatchingOperation == MatchingOperation.NotContains)
            {
                MethodInfo mi5 = genericHash.GetMethod("ContainsString", new[] { condition.AuditEventProperty.PropertyType });
                return Expression.Not(Expression.Call(inputExpression, mi5, propertyExpression));
            }
            else if (condition.MatchingOperation == MatchingOperation.LessThan)
            {
                // LessThan is true when some stored value is greater than the event value; with
                // values 1 through 6 and an event value of 3, element 4 compares greater, so the
                // test passes.
                MethodInfo mi6 = genericHash.GetMethod("GreaterThan", new[] { condition.AuditEventProperty.PropertyType });
                return Expression.Call(inputExpression, mi6, propertyExpression);
            }
            else if (condition.MatchingOperation == MatchingOperation.GreaterThan)
            {
                // Mirror of the case above: true when some stored value is smaller than the event
                // value.
                MethodInfo mi7 = genericHash.GetMethod("LessThan", new[] { condition.AuditEventProperty.PropertyType });
                return Expression.Call(inputExpression, mi7, propertyExpression);
            }

            throw new Exception("BuildHashSetMatchExpression: Not supported matching operation");
        }

        /// <summary>
        /// Builds one comparison per value and ORs them together; for the negated operations the
        /// whole OR is then inverted, so NotEquals on "a" and "b" becomes Not(p equals "a" OrElse p
        /// equals "b") and passes only when the property differs from both.
        /// </summary>
        private static Expression BuildSingleValueMatchExpression(Expression propertyExpression, Condition condition)
        {
            Expression result = null;

            foreach (var item in condition.Values)
            {
                // Each value is converted to the property type first so the constant and the
                // property expression have matching types for Equal, GreaterThan and LessThan.
                var inputExpression = Expression.Constant(ChangeType(item, typeof(AuditEvent).GetProperty(condition.PropertyName).PropertyType), condition.AuditEventProperty.PropertyType);
                Expression expr = null;

                if (condition.MatchingOperation == MatchingOperation.Equals || condition.MatchingOperation == MatchingOperation.NotEquals)
                {
                    if (condition.AuditEventProperty.PropertyType == typeof(string))
                    {
                        // The null check comes first with AndAlso, so a null string yields false
                        // for Equals (and true after negation for NotEquals) instead of calling
                        // Equals on null.
                        BinaryExpression notNullEx = Expression.NotEqual(propertyExpression, Expression.Constant(null, condition.AuditEventProperty.PropertyType));
                        ConstantExpression comparerexpr = Expression.Constant(StringComparison.CurrentCultureIgnoreCase, typeof(StringComparison));
                        // Strings are compared ignoring case under the current culture, matching
                        // the comparer used for string hash sets.
                        MethodInfo mi = typeof(string).GetMethod("Equals", new[] { typeof(string), typeof(System.StringComparison) });
                        expr = Expression.AndAlso(notNullEx, Expression.Call(propertyExpression, mi, inputExpression, comparerexpr));
                    }
                    else
                        expr = Expression.Equal(propertyExpression, inputExpression);
                }
                else if (condition.MatchingOperation == MatchingOperation.Contains || condition.MatchingOperation == MatchingOperation.NotContains)
                {
                    BinaryExpression notNullEx = Expression.NotEqual(propertyExpression, Expression.Constant(null, condition.AuditEventProperty.PropertyType));
                    ConstantExpression comparerexpr = Expression.Constant(StringComparison.CurrentCultureIgnoreCase, typeof(StringComparison));
                    // Calls StringHelper.Contains, which checks that the property value contains
                    // the condition value.
                    MethodInfo mi = typeof(CachedFilter.StringHelper).GetMethod("Contains", new[] { typeof(string), typeof(string), typeof(System.StringComparison) });
                    expr = Expression.AndAlso(notNullEx, Expression.Call(mi, propertyExpression, inputExpression, comparerexpr));
                }
                else if (condition.MatchingOperation == MatchingOperation.GreaterThan)
                    expr = Expression.GreaterThan(propertyExpression, inputExpression);
                else if (condition.MatchingOperation == MatchingOperation.LessThan)
                    expr = Expression.LessThan(propertyExpression, inputExpression);

                if (result == null)
                    result = expr;
                else
                    result = Expression.OrElse(result, expr);
            }

            //NotEquals and NotContains
            if (condition.MatchingOperation == MatchingOperation.NotEquals || condition.MatchingOperation == MatchingOperation.NotContains)
                result = Expression.Not(result);

            return result;
        }

        /// <summary>
        /// Enum targets go through Enum.ToObject; a null value for a Nullable target returns null,
        /// and other values are converted to the underlying type, so "5" with int? yields the int
        /// 5. Everything else goes to Convert.ChangeType, which throws on incompatible values.
        /// </summary>
        private static object ChangeType(object value, Type conversionType)
        {
            if (conversionType == null)
                throw new ArgumentNullException("conversionType");

            if (conversionType.IsEnum)
                return Enum.ToObject(conversionType, value);

            if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof(Nullable<>)))
            {
                if (value == null) return null;
                NullableConverter nullableConverter = new NullableConverter(conversionType);
                conversionType = nullableConverter.UnderlyingType;
            }

            return Convert.ChangeType(value, conversionType);
        }

        private static object CreateGenericHashSet(Type genericType)
        {
            // String sets use a case-insensitive current-culture comparer so membership matches
            // the inline string Equals path.
            if (genericType == typeof(string))
                return Activator.CreateInstance(GetGenericHashSetType(genericType), StringComparer.CurrentCultureIgnoreCase);

            return Activator.CreateInstance(GetGenericHashSetType(genericType));
        }

        private static object CreateParameters(Condition condition)
        {
            // dynamic lets Contains and Add be called on a set whose element type is known only at
            // run time; duplicate values are skipped.
            dynamic hashSet = CreateGenericHashSet(condition.AuditEventProperty.PropertyType);
            condition.Values.ForEach(a =>
                {
                    if (!hashSet.Contains(a))
                        hashSet.Add(a);
                });

            return hashSet;
        }

        private static Type GetGenericHashSetType(Type genericType)
        {
            return typeof(CustomHashSet<>).MakeGenericType(genericType);
        }

        private static string GetKey(string propertyName)
        {
            return string.Format("{0}.{1}", propertyName, Guid.NewGuid());
        }

        private void Build(bool treatEmptyConditionsAsBlocker)
        {
            ParameterExpression auditEventParameter = Expression.Parameter(typeof(AuditEvent), "auditEvent");
            ParameterExpression listParameter = Expression.Parameter(typeof(CustomDictionary<string, object>), "generalList");

            Expression expression = BuildExpression(auditEventParameter, listParameter, Conditions, m_generalList);

            // A compiled lambda is used when any condition produced a test; otherwise a constant
            // delegate is chosen by the flag.
            if (expression != null)
            {
                var filter = Expression.Lambda<Func<AuditEvent, CustomDictionary<string, object>, bool>>(expression, auditEventParameter, listParameter);
                m_resultFunction = filter.Compile();
            }
            else if (treatEmptyConditionsAsBlocker)
            {
                m_resultFunction = (AuditEvent a, CustomDictionary<string, object> b) => { return false; };
            }
            else
            {
                m_resultFunction = (AuditEvent a, CustomDictionary<string, object> b) => { return true; };
            }
        }

        public class StringHelper
        {
            public static bool Contains(string source, string toCheck, StringComparison comp)
            {
                // A null on either side counts as no match rather than throwing.
                if (source == null || toCheck == null)
                    return false;

                return source.IndexOf(toCheck, comp) >= 0;
            }
        }

        private class CustomDictionary<K, V> : Dictionary<K, V>
        {
#pragma warning disable
            /// <summary>
            /// Exposes the indexer as a named method so the expression tree can call it by
            /// reflection; an absent key throws KeyNotFoundException.
            /// </summary>
            public V GetValue(K key)
            {
                return base[key];
            }
        }

        /// <summary>
        /// The IComparable constraint supports the GreaterThan and LessThan scans; the object
        /// overloads cast to V and throw InvalidCastException if the value has another type.
        /// </summary>
        private class CustomHashSet<V> : HashSet<V> where V : IComparable
        {
            public CustomHashSet() : base() { }
            public CustomHashSet(IEqualityComparer<V> comparer) : base(comparer) { }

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
                // True when any stored element contains the given value as a substring, ignoring
                // case; elements that are not strings count as no match.
                return this.Any(s => StringHelper.Contains(s as string, (string)value, StringComparison.CurrentCultureIgnoreCase));
            }

            public bool GreaterThan(object value)
            {
                // A linear scan: true when at least one element compares greater than the value,
                // false for an empty set.
                return this.Any(s => s.CompareTo(value) > 0);
            }

            public bool LessThan(object value)
            {
                return this.Any(s => s.CompareTo(value) < 0);
            }
#pragma warning restore
        }
    }
}
