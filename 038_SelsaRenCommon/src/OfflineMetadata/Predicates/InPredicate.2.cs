using System.Collections.Generic;
using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.OfflineMetadata.Helpers;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Predicates
{
    /// <summary>
    /// representation of InPredicate
    /// </summary>
    public class InPredicate : Predicate
    {
        /// <summary>
        /// testExpression 
        /// </summary>
        private readonly Expression testExpression;
        /// <summary>
        /// list whith expressions
        /// </summary>
        private readonly List<Expression> list;
        /// <summary>
        /// Flag witch indicate if predicate is inverted
        /// </summary>
        private readonly bool inverted;

        /// <summary>
        /// Constructor for InPredicate
        /// </summary>
        /// <param name="testExpression">test Expression</param>
        /// <param name="listValues">list of values</param>
        public InPredicate(Expression testExpression, IEnumerable<Expression> listValues)
        {
            this.testExpression = testExpression;
            this.list = new List<Expression>(listValues);
            inverted = false;
        }

        /// <summary>
        /// Constructor for InPredicate
        /// </summary>
        /// <param name="testExpression">test Expression</param>
        /// <param name="listValues">list of values</param>
        /// <param name="inverted">flag formating inverted predicate</param>
        public InPredicate(Expression testExpression, IEnumerable<Expression> listValues, bool inverted)
        {
            this.testExpression = testExpression;
            this.list = new List<Expression>(listValues);
            this.inverted = inverted;
        }

        /// <summary>
        /// Evaluation of comparison predicate
        /// </summary>
        /// <param name="sourceRow">row for evaluation</param>
        /// <returns>true if evaluation success</returns>
        public override bool IsTrue(SimpleDataRow sourceRow)
        {
            // Types are taken from each runtime value, not from column metadata, so every list
            // item can be of a different type.
            object value = testExpression.Evaluate(sourceRow);
            ColumnType leftType = TypeHelper.GetColumnTypeByValue(value);

            foreach (Expression expr in list)
            {
                object valueFromList = expr.Evaluate(sourceRow);
                ColumnType rightType = TypeHelper.GetColumnTypeByValue(valueFromList);

                // Stops at the first match; an empty list returns the inverted flag, so NOT IN
                // over no values is true.
                if (TypeHelper.EqualsValues(TypeHelper.GetCommonType(leftType, rightType), leftType, value, rightType,
                    valueFromList))
                    return  !inverted;
            }

            return inverted;
        }
    }
}
