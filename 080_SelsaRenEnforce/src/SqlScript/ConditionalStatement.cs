/*
 * Statement holder guarded by a condition; ConditionExpression returns the text of its
 * all_search_condition node.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class ConditionalStatement : StatementsHolder
    {
        protected ConditionalStatement(StatementBuilder builder) : base(builder)
        {
        }

        public string ConditionExpression => Stick.Text(".//all_search_condition");
    }
}
