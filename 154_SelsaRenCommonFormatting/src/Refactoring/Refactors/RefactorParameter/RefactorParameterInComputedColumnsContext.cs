/*
 * Context for computed-column refactoring: handlers append each rewritten column definition as a
 * name/definition pair, and the parameter helper then reads the pairs and writes them back to the
 * matching columns.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    #region Refactor In Computed columns

    /// <summary>
    /// Used for input information when processing computed columns definitions
    /// </summary>
    internal class RefactorParameterInComputedColumnsContext:RefactorContext
    {
        #region Constructors

        internal RefactorParameterInComputedColumnsContext()
        {
            // The list is created empty, so callers can test Count without checking for null.
            ColumnsDefinition = new List<KeyValuePair<string, string>>();
        }

        #endregion Constructors

        #region Properties
        /// <summary>
        /// A list rather than a dictionary keeps insertion order and allows the same column name
        /// more than once; each pair is applied in turn.
        /// </summary>
        internal List<KeyValuePair<string, string>> ColumnsDefinition { get; }
        #endregion Properties

        #region Public Methods

        internal void AddComputedColumnDefinition(string columnName, string columnDefinition)
        {
            ColumnsDefinition.Add(new KeyValuePair<string, string>(columnName, columnDefinition));
        }

        #endregion Public Methods

    }

    #endregion Refactor In Computed columns
}
