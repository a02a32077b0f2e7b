/*
 * EXEC of dynamic SQL; Expression returns the text under the
 * string_or_variable_or_identifier_plus_expession node found anywhere below the statement.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript { 
    public sealed class DynamicSQL: ExecStatement
    {
        public DynamicSQL(StatementBuilder builder): base(builder) { }

        public string Expression => Stick.Text(".//string_or_variable_or_identifier_plus_expession");
	} //class DynamicSQL: ExecStatement
} //namespace SelsaRen.Enforce.SqlScript
