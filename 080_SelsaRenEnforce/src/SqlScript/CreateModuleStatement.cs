/*
 * Shared base for CREATE statements of modules such as procedures and functions: it reads EXECUTE
 * AS and RECOMPILE from the option list whose element names are built from el_specific_part_name,
 * and wraps the body as a Module.
 */
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
    public abstract class CreateModuleStatement : DDLStatement
    {
        protected CreateModuleStatement(StatementBuilder builder) : base(builder)
        {
        }

        public string ExecuteAs => LazyLoadedExecuteAs();

        public bool HasExecuteAs => Stick.CheckClause(".//" + el_specific_part_name + "_with_option_list/"
                                                    + el_specific_part_name + "_with_option/execute_as_clause/execute_tag");

        public bool HasRecompileOption => LazyLoadedHasRecompileOption();

        /// <summary>
        /// Builds a Module-scoped builder over the first body node the union path yields, whether a
        /// procedure query list, a function implementation or a plain query list.
        /// </summary>
        public Module Module => new Module(new StatementBuilder(SqlScript.Server, SqlScript, Batch, this, SqlObjectTypeScope.Module,
                                                                // replacements for query_list in procedure and function
                                                                Stick.SingleStick(".//procedure_as_param_opt/query_list | .//function_implementation | .//query_list")));

        public override bool MustEndWithSemicolon => false;

        private string LazyLoadedExecuteAs()
        {
            if (HasExecuteAs)
            {
                // execute_as_clause: EXEC(UTE) AS (USER|CALLER|SELF|'' user_name '' | OWNER)
                var s = Stick.Text("./" + el_specific_part_name + "_with_option_list/"
                                 + el_specific_part_name + "_with_option/execute_as_clause")?.NormalizeSpaces();
                // Example: "EXECUTE  AS 'app_user'" normalizes to three words, EXECUTE then AS, so
                // the third word unquoted, app_user, is returned.
                if (s != null && s.WordCount() >= 3
                              && s.Word(1).IsEqual(new[] { "EXECUTE", "EXEC" })
                              && s.Word(2).IsEqual("AS"))
                    return s.Word(3).Unquoted();
            }

            // With no clause, or one that does not parse as shown, the result defaults to OWNER.
            return "OWNER";
        }

        private bool LazyLoadedHasRecompileOption()
        {
            // Any option whose text matches recompile sets the flag.
            foreach (var opt in Stick.TextArray(".//" + el_specific_part_name + "_with_option_list/"
                                                             + el_specific_part_name + "_with_option"))
                if (opt.IsEqual("recompile"))
                    return true;

            return false;
        }
    }
}
