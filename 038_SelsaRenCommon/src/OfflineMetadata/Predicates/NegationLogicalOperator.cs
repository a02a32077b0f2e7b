using System;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Predicates
{
    /// <summary>
    /// NOT operator predicate
    /// </summary>
    public class NegationLogicalOperator : Predicate
    {
        #region Data For Evaluator
        /// <summary>
        /// Operand for expression
        /// </summary>
        private readonly Predicate predicate;
        /// <summary>
        /// Operator type
        /// </summary>
        internal Predicate Predicate => predicate;
        #endregion

        /// <summary>
        /// Constructor for T-SQL not predicate expression
        /// </summary>
        /// <param name="predicate">predicate that need to be inverted</param>
        public NegationLogicalOperator(Predicate predicate)
        {
            this.predicate = predicate;
        }

        /// <summary>
        /// Inverts the inner result only; the null check here happens before the wrapped predicate
        /// is evaluated.
        /// </summary>
        public override bool IsTrue(SimpleDataRow sourceRow)
        {
            if (sourceRow == null)
            {
                throw new ArgumentNullException(nameof(sourceRow), Properties.Resources.CouldntEvaluateOnNullRow);
            }

            return !predicate.IsTrue(sourceRow);
        }
    }
}
