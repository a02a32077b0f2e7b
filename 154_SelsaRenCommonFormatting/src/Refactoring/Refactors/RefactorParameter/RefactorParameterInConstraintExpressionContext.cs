namespace SelsaRen.Common.Formatting.Refactoring.Refactors.RefactorParameter
{
    #region Refactor In Constraint of table

    /// <summary>
    /// Used for input information when processing constraint expressions
    /// </summary>
    internal class RefactorParameterInConstraintExpressionContext:RefactorContext
    {
        #region Constructors

        /// <summary>
        /// Holds the rewritten constraint expression; null or empty means no new body is set.
        /// </summary>
        internal RefactorParameterInConstraintExpressionContext()
        {
            Expression = null;
        }
        #endregion Constructors

        #region Properties


        /// <summary>
        /// Expression definition
        /// </summary>
        internal string Expression { get; set; }
        #endregion Properties
    }

    #endregion Refactor In Constraint of table
}
