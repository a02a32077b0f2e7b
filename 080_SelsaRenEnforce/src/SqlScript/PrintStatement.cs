/*
 * PRINT statement; PrintedExpression is the text of the all_expression node directly under the
 * statement.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class PrintStatement: Statement
    {
        public PrintStatement(StatementBuilder builder): base(builder) { }

        public string PrintedExpression => Stick.Text("./all_expression");
	} //class PrintStatement
} //namespace SelsaRen.Enforce.SqlScript
