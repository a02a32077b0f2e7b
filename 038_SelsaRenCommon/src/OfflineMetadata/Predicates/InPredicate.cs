/*
 * Matches rows whose test value equals any entry in a list of expressions, or, when inverted,
 * equals none of them. Before the equality test, the test value and each entry are brought to a
 * common column type, so values of different types can still match.
 */
using System.Collections.Generic;

using SelsaRen.Common.OfflineMetadata.Expressions;
using SelsaRen.Common.Scripting.Types;


namespace SelsaRen.Common.OfflineMetadata.Predicates
{
    public class InPredicate : Predicate
    {
        /// <summary>
        /// This stays false unless it is set by the three-argument constructor, which turns the
        /// predicate into a NOT IN test.
        /// </summary>
        private readonly bool inverted;
        private readonly List<Expression> list;
        private readonly Expression testExpression;

        public InPredicate(Expression testExpression, IEnumerable<Expression> listValues)
        {
            this.testExpression = testExpression;
            list = new List<Expression>(listValues);
            inverted = false;
        }

        public InPredicate(Expression testExpression, params Expression[] listValues)
            : this(testExpression, (IEnumerable<Expression>)listValues)
        {
        }

        public InPredicate(Expression testExpression, IEnumerable<Expression> listValues, bool inverted)
        {
            this.testExpression = testExpression;
            list = new List<Expression>(listValues);
            this.inverted = inverted;
        }

        public override bool IsTrue(SimpleDataRow sourceRow)
        {
            object testValue = testExpression.Evaluate(sourceRow);
            ColumnType testType = TypeHelper.GetColumnTypeByValue(testValue);

            // Entries are evaluated in list order on every call, and the loop stops at the first
            // match, so later entries are not evaluated. An empty list never matches and returns
            // inverted.
            foreach (Expression valueExpression in list)
            {
                object entryValue = valueExpression.Evaluate(sourceRow);
                ColumnType entryType = TypeHelper.GetColumnTypeByValue(entryValue);

                ColumnType commonType = TypeHelper.GetCommonType(testType, entryType);

                if (TypeHelper.EqualsValues(commonType, testType, testValue, entryType, entryValue))
                {
                    return !inverted;
                }
            }

            return inverted;
        }
    }
}
