using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Jobs for management and creating of alter script by the corresponding collection of alter expressions
    /// </summary>
    /// <typeparam name="K">Type of keys wich used to identify current value</typeparam>
    /// <typeparam name="V">Type of values</typeparam>
    internal interface IValuesHandler<K, V>
    {
        /// <summary>
        /// Returnss key value for the value entry
        /// </summary>
        /// <param name="value">Entryvalue</param>
        /// <returns>Value key</returns>
        K GetKey(ValueEntry<V> value);

        /// <summary>
        /// Returns value from current collection that represent current difference element
        /// </summary>
        /// <param name="values">Collection of values</param>
        /// <param name="searchedValue">Difference expression key</param>
        /// <returns>Matching value from current collection</returns>
        V GetMatchingValue(IList<ValueEntry<V>> values, ValueEntry<V> searchedValue);

        /// <summary>
        /// Indicates that current value changed
        /// </summary>
        /// <param name="oldValue">Original value</param>
        /// <param name="newValue">Changed value</param>
        /// <returns>Result</returns>
        bool IsValueChanged(V oldValue, V newValue);

        /// <summary>
        /// Adds create expressions to the original collection for the new value
        /// </summary>
        /// <param name="newValue">New value</param>
        void AddNewValue(V newValue);

        /// <summary>
        /// Adds alter expression to the original collection for the new value
        /// </summary>
        /// <param name="oldValue">Original value</param>
        /// <param name="newValue">New value</param>
        void AddValueChange(V oldValue, V newValue);

        /// <summary>
        /// Adds drop expression to the original collection of expressions for removed value
        /// </summary>
        /// <param name="oldValue">Removed value</param>
        void AddDropValues(V oldValue);
    }
}
