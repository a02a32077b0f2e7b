namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// Pair that represents a WHEN THEN block. Used to get value in the <see cref="CaseExpression"/> class.
    /// </summary>
    public class WhenThenPair
    {
        #region Constructors

        /// <summary>
        /// WHEN is compared with the CASE operand, and THEN is evaluated only if it matches.
        /// </summary>
        public WhenThenPair(Expression whenExpression, Expression thenExpression)
        {
            this.whenExpression = whenExpression;
            this.thenExpression = thenExpression;
        }

        #endregion

        #region Properties

        public Expression WhenExpression
        {
            get { return whenExpression; }
        }

        public Expression ThenExpression
        {
            get { return thenExpression; }
        }

        #endregion

        #region Fields

        private readonly Expression whenExpression;
        private readonly Expression thenExpression;

        #endregion
    }
}
