/*
 * Gives subclasses helpers for comparing the child parts of an object into a ComparedObject the
 * caller already owns. A subclass implements CompareSubObjects and calls CompareProps or
 * CompareString, which mark the result Different and append a PropertyDifference on a mismatch.
 */
using System;
using SelsaRen.Common.ServerComparer.Interfaces;

namespace SelsaRen.Common.ServerComparer
{
    /// <summary>
    /// Sub-object comparer
    /// </summary>
    /// <typeparam name="T">The sub-object type</typeparam>
    public abstract class SubObjectComparer<T> : ISubObjectComparer<T>
    {
        #region Protected and internal methods

        public abstract void CompareSubObjects(T master, T target, ComparisonOptions options, ComparedObject res);
        
        /// <summary>
        /// Unlike the BaseComparer helper, this has no try/catch and no special string handling for
        /// object or object[] values, so getter exceptions reach the caller and values go straight
        /// to Object.Equals.
        /// </summary>
        public void CompareProps<PropertyType>(string name, T master, T target, ComparedObject res)
        {
            Func<T, PropertyType> getter = ReflectionHelper.GetGetterDelegate<T, PropertyType>(master, target, name);
            PropertyType masterValue = getter(master);
            PropertyType targetValue = getter(target);

            if (!Object.Equals(masterValue, targetValue))
            {
                res.Result = ComparisonResult.Different;
                res.Differences.Add(new PropertyDifference<T, PropertyType>(name, master, target, getter));
            }
        }

        public void CompareString(T master, T target, string name, ComparedObject res, ComparisonOptions options)
        {
            Func<T, string> getter = ReflectionHelper.GetGetterDelegate<T, string>(master, target, name);
            string masterValue = getter(master);
            string targetValue = getter(target);

            // With IgnoreTextCase set, "Abc" and "abc" match; two nulls match, but null and "" do
            // not.
            if (!String.Equals(masterValue, targetValue, options.IgnoreTextCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
            {
                res.Result = ComparisonResult.Different;
                res.Differences.Add(new PropertyDifference<T, string>(name, master, target, getter));
            }
        }

        #endregion
    }
}
