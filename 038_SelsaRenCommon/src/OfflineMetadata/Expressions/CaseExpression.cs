/*
 * Evaluates a simple CASE. The case operand is evaluated once per row, then each WHEN is evaluated
 * and compared with it in list order until one matches, and that pair's THEN is returned. With no
 * match it falls back to the ELSE expression or, without one, to DBNull.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting.Types;

namespace SelsaRen.Common.OfflineMetadata.Expressions
{
    /// <summary>
    /// CASE expression
    /// </summary>
    public class CaseExpression : UnaryExpression
    {
        #region Constructors

        public CaseExpression(Expression caseExpression, IEnumerable<WhenThenPair> cases)
        {
            caseOperand = caseExpression;
            // The pairs are copied into a new list, so later changes to the caller's collection do
            // not affect evaluation.
            this.cases = new List<WhenThenPair>(cases);
            defaultValue = null;
        }

        /// <summary>
        /// The cast makes this call the IEnumerable constructor instead of this one.
        /// </summary>
        public CaseExpression(Expression caseExpression, params WhenThenPair[] cases)
            : this(caseExpression, (IEnumerable<WhenThenPair>)cases)
        {
        }

        public CaseExpression(Expression caseExpression, IEnumerable<WhenThenPair> cases, Expression defaultExpression)
        {
            caseOperand = caseExpression;
            this.cases = new List<WhenThenPair>(cases);
            defaultValue = defaultExpression;
        }

        #endregion

        public override object Evaluate(SimpleDataRow sourceRow)
        {
            object caseValue = caseOperand.Evaluate(sourceRow);
            ColumnType caseValueType = TypeHelper.GetColumnTypeByValue(caseValue);

            foreach (WhenThenPair p in cases)
            {
                object pairWhenValue = p.WhenExpression.Evaluate(sourceRow);
                ColumnType pairWhenValueType = TypeHelper.GetColumnTypeByValue(pairWhenValue);

                // Both values are compared after settling on the common type of the two, so
                // operands of different numeric types are compared in one type.
                ColumnType valueCommonType = TypeHelper.GetCommonType(caseValueType, pairWhenValueType);

                // The first match wins, and later WHEN expressions are not evaluated.
                if (TypeHelper.EqualsValues(valueCommonType, caseValueType, caseValue, pairWhenValueType, pairWhenValue))
                    return p.ThenExpression.Evaluate(sourceRow);
            }

            if (defaultValue != null)
                return defaultValue.Evaluate(sourceRow);

            /**
             * if no operarand hit the CASE expression and 
             * the ELSE operand is not specified return DBNull.Value
             **/
            return DBNull.Value;
        }

        public override ColumnType GetExpressionType(SimpleDataRow sourceRow)
        {
            // The type comes from the first THEN only. At least one pair is needed, or the list
            // indexer throws ArgumentOutOfRangeException.
            return cases[0].ThenExpression.GetExpressionType(sourceRow);
        }

        #region Constants and Fields

        private readonly Expression caseOperand;
        private readonly List<WhenThenPair> cases;
        private readonly Expression defaultValue;

        #endregion
    }
}
