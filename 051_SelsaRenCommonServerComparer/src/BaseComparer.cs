using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using SelsaRen.Common.ServerComparer.Interfaces;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Generic comparer for objects of type T
    /// <para>This comparer uses reflection to perform a property-wise compare</para>
    /// </summary>
    /// <typeparam name="T">Type to be compared</typeparam>
    public abstract class BaseComparer<T> : IBaseComparer<T>, IBaseComparer
    {
        #region Public methods

        /// <summary>
        /// Performs a compare of two objects
        /// </summary>
        /// <param name="master">The object setting the expectation of the other for a successful compare of the results is equal or target</param>
        /// <param name="target">The object that needs to meet the expectations set by the master for a successful compare of the results</param>
        /// <param name="options">Comparer options such as ignore text case and ignore certain types of objects</param>
        /// <returns>The comparison result. See the <see cref="SelsaRen.Common.ServerComparer.ComparisonResult"/> enum for possible values</returns>
        public ComparedObject CompareObjects(object master, object target, ComparisonOptions options)
        {
            // The casts throw InvalidCastException when either argument is a non-null object of
            // another type; nulls pass through to the typed overload.
            return CompareObjects((T)master, (T)target, options);
        }

        /// <summary>
        /// Performs a compare of two objects
        /// </summary>
        /// <param name="master">The object setting the expectation of the other for a successful compare of the results is equal or target</param>
        /// <param name="target">The object that needs to meet the expectations set by the master for a successful compare of the results</param>
        /// <param name="options">Comparer options such as ignore text case and ignore certain types of objects</param>
        /// <returns>The comparison result. See the <see cref="SelsaRen.Common.ServerComparer.ComparisonResult"/> enum for possible values</returns>
        public virtual ComparedObject CompareObjects(T master, T target, ComparisonOptions options)
        {
            // Master and target are recorded before the null checks, so the result carries
            // whichever side exists.
            ComparedObject res = new ComparedObject();
            res.MasterObject = master;
            res.TargetObject = target;

            // Returning null rather than a result object means callers adding this to a result set
            // must cope with null entries.
            if (master == null && target == null)
            {
                // Nothing to report when neither side exists.
                return null;
            }
            
            // Only the target exists, so the item is reported as target-only.
            if (master == null)
            {
                res.Result = ComparisonResult.Target;
            }
            else if (target == null)
            {
                res.Result = ComparisonResult.Master;
            }
            else
            {
                // Both exist; derived comparers start from Equal and downgrade to Different as
                // property checks fail.
                res.Result = ComparisonResult.Equal;
            }

            return res;
        }
        #endregion 

        #region Protected and internal methods

        /// <summary>
        /// Compares properties of type byte[]
        /// </summary>
        /// <param name="name">The name of the property being compared</param>
        /// <param name="res">The comparison result object</param>
        public static void CompareBytes(string name, ComparedObject res)
        {
            // Both objects are read back from the result, so the result must already hold master
            // and target from CompareObjects.
            T master = (T)res.MasterObject;
            T target = (T)res.TargetObject;
            // The getter is built outside the try, so an unknown property name or two null objects
            // throw straight to the caller instead of going through ExceptionHandler.
            Func<T, byte[]> getter = ReflectionHelper.GetGetterDelegate<T, byte[]>(master, target, name);

            try
            {
                // If one side is null the getter call throws, and the exception is routed to
                // ExceptionHandler with no difference recorded.
                byte[] masterValue = getter(master);
                byte[] targetValue = getter(target);

                // Compares element by element; a reference compare would call two equal arrays
                // different. Two null arrays count as equal.
                if (!StructuralComparisons.StructuralEqualityComparer.Equals(masterValue, targetValue))
                {
                    res.Result = ComparisonResult.Different;
                    // The difference keeps the getter, not the values, so the values are read
                    // again when the difference is displayed.
                    res.Differences.Add(new PropertyDifference<T, byte[]>(name, master, target, getter));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex);
            }
        }

        public static void CompareProps(string name, ComparedObject res)
        {
            object owner = res.MasterObject ?? res.TargetObject;
            Type propertyType = owner.GetType().GetProperty(name).PropertyType;
            foreach (System.Reflection.MethodInfo mi in typeof(BaseComparer<T>).GetMethods())
            {
                if (mi.Name == nameof(CompareProps) && mi.IsGenericMethodDefinition)
                {
                    mi.MakeGenericMethod(propertyType).Invoke(null, new object[] { name, res });
                    return;
                }
            }
        }

        /// <summary>
        /// Compares properties of type PropertyType
        /// </summary>
        /// <typeparam name="PropertyType">The type of the property being compared</typeparam>
        /// <param name="name">The name of the property being compared</param>
        /// <param name="res">The comparison result object</param>
        public static void CompareProps<PropertyType>(string name, ComparedObject res)
        {
            // Requires res to hold the master and target set by CompareObjects; the getter
            // creation below throws outside the try when both are null.
            T master = (T)res.MasterObject;
            T target = (T)res.TargetObject;
            Func<T, PropertyType> getter = ReflectionHelper.GetGetterDelegate<T, PropertyType>(master, target, name);

            try
            {
                PropertyType masterValue = getter(master);
                PropertyType targetValue = getter(target);

                // A property typed as object is compared by its ToString text, so boxed values of
                // different types with the same text, such as 1 and 1L, count as equal.
                if (typeof(PropertyType) == typeof(object))
                {
                    string o1 = (masterValue != null) ? masterValue.ToString() : null;
                    string o2 = (targetValue != null) ? targetValue.ToString() : null;

                    if (!Object.Equals(o1, o2))
                    {
                        res.Result = ComparisonResult.Different;
                        // The display getter repeats the text conversion and returns null for a
                        // missing object instead of calling the getter on it.
                        res.Differences.Add(new PropertyDifference<T, string>(name, master, target, delegate (T obj) {
                            if (obj == null)
                            {
                                return null;
                            }
                            object value = getter(obj);
                            return (value != null) ? value.ToString() : null;
                        }));
                    }
                }
                else if (typeof(PropertyType) == typeof(object[]))
                {
                    // Each array is joined one element per line, so order matters: {"a","b"} and
                    // {"b","a"} differ. A null array is treated as empty, so null and an empty
                    // array compare equal.
                    Func<T, string> joinLines = delegate (T obj) {
                        return String.Join("\n",
                            (((object)getter(obj) as object[]) ?? new object[0]).ToList().ConvertAll<String>(delegate (object el) {
                                if (el == null)
                                {
                                    return null;
                                }
                                return el.ToString();
                            }));
                    };
                    string o1 = joinLines(master);
                    string o2 = joinLines(target);

                    if (!Object.Equals(o1, o2))
                    {
                        res.Result = ComparisonResult.Different;
                        res.Differences.Add(new PropertyDifference<T, string>(name, master, target, joinLines));
                    }
                }
                else
                {
                    // Plain equality; for reference types without an Equals override this is a
                    // reference compare.
                    if (!Object.Equals(masterValue, targetValue))
                    {
                        res.Result = ComparisonResult.Different;
                        res.Differences.Add(new PropertyDifference<T, PropertyType>(name, master, target, getter));
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Compares collection's of T objects if the object class is SqlObject type of instances
        /// </summary>
        /// <typeparam name="SqlOb"></typeparam>
        /// <typeparam name="Col"></typeparam>
        /// <param name="name">Property name of collection to be compared</param>
        /// <param name="res">The logger for found differences.</param>
        /// <param name="options">Comparer options such as ignore text case and ignore certain types of objects</param>
        public static void CompareSqlObjectLinksCollection<SqlOb, Col>(string name, ComparedObject res, ComparisonOptions options) where SqlOb : Common.ServerLoader.ISqlObject where Col : Common.ServerLoader.ISqlObjectCollection, SelsaRen.Common.ServerLoader.ISqlObjectCollection<SqlOb>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<SqlOb>
        {
            // Only member names are compared, joined one per line in collection order, so the same
            // members in another order are reported as different.
            T master = (T)res.MasterObject;
            T target = (T)res.TargetObject;
            Func<T, Col> getter = ReflectionHelper.GetGetterDelegate<T, Col>(master, target, name);

            try
            {
                string o1 = String.Join("\n",
                    getter(master).ToList().ConvertAll<String>(delegate (SqlOb el) {
                        return el.Name;
                    }));
                string o2 = String.Join("\n",
                    getter(target).ToList().ConvertAll<String>(delegate (SqlOb el) {
                        return el.Name;
                    }));

                // Name comparison uses IgnoreTexCaseInName, not IgnoreTextCase.
                if (!String.Equals(o1, o2, options.IgnoreTexCaseInName ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    res.Result = ComparisonResult.Different;
                    res.Differences.Add(new PropertyDifference<T, string>(name, master, target, delegate (T obj) {
                        return String.Join("\n",
                            getter(obj).ToList().ConvertAll<String>(delegate (SqlOb el) {
                                return el.Name;
                            }));
                    }));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Compares propertie of type System.String
        /// </summary>
        /// <param name="name">Property name of String type to be compared</param>
        /// <param name="res">The logger for found differences.</param>
        /// <param name="options">Comparer options such as ignore text case and ignore certain types of objects</param>
        public static void CompareString(string name, ComparedObject res, ComparisonOptions options)
        {
            // Null and empty strings are treated as different by String.Equals.
            T master = (T)res.MasterObject;
            T target = (T)res.TargetObject;
            Func<T, string> getter = ReflectionHelper.GetGetterDelegate<T, string>(master, target, name);

            try
            {
                string masterValue = getter(master);
                string targetValue = getter(target);

                // With IgnoreTextCase, "ABC" and "abc" compare equal by ordinal case folding;
                // culture rules do not apply.
                if (!String.Equals(masterValue, targetValue, options.IgnoreTextCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    res.Result = ComparisonResult.Different;
                    res.Differences.Add(new PropertyDifference<T, string>(name, master, target, getter));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex);
            }
        }

        /// <summary>
        /// Compares objects of type StringCollection
        /// </summary>
        /// <param name="name">Property name of StringCollection type to be compared</param>
        /// <param name="res">The logger for found differences.</param>
        /// <param name="options">Comparer options such as ignore text case and ignore certain types of objects</param>
        public static void CompareStringCollection(string name, ComparedObject res, ComparisonOptions options)
        {
            T master = (T)res.MasterObject;
            T target = (T)res.TargetObject;
            Func<T, StringCollection> getter = ReflectionHelper.GetGetterDelegate<T, StringCollection>(master, target, name);

            try
            {
                // A null collection is treated as empty, so null and an empty collection compare
                // equal.
                string o1 = String.Join("\n", (getter(master) ?? new StringCollection()).Cast<string>());
                string o2 = String.Join("\n", (getter(target) ?? new StringCollection()).Cast<string>());

                if (!String.Equals(o1, o2, options.IgnoreTextCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
                {
                    res.Result = ComparisonResult.Different;
                    res.Differences.Add(new PropertyDifference<T, string>(name, master, target, delegate (T obj) {
                        return String.Join("\n", (getter(obj) ?? new StringCollection()).Cast<string>());
                    }));
                }
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex);
            }
        }

        #endregion
    }
}
