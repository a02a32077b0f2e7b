/*
 * Rebuilds the SQL text of a dynamic EXEC from its parsed argument and parses that text as a
 * script of its own. LoadObject joins the argument's string literals and the stored values of its
 * variables into one string. ProcessExecSql then records each parse error in the data-objects
 * store and hands every unknown EXEC statement in the new tree back to the source through
 * ReloadOperator.
 */
using System;
using System.Text;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    internal class ExecuteSqlLoader : ILoader
    {
        // Data
        private readonly MetadataSource m_source;

        // Constructor
        public ExecuteSqlLoader(MetadataSource source)
        {
            m_source = source;
        }

        /// <inheritdoc />
        public void LoadObject(NonterminalToken root)
        {
            // Only the direct children of root are searched, so an EXEC with no argument node
            // produces no text and nothing is parsed.
            Token nodeToken = root.FindTokenNonRecursive(SScriptConstants.Node);
            if (nodeToken == null)
                // EXEC sql without the parameter  - ignore that
                return;

            StringBuilder sb = new StringBuilder();
            // Terminals are read in source order, so 'SELECT * FROM ' + @t with @t stored as "T1"
            // builds the literal's extracted text followed by "T1". A variable missing from
            // Variables adds nothing and the loop goes on. Any terminal other than a comment, +,
            // string or variable ends the whole load, and nothing is parsed.
            foreach (TerminalToken token in nodeToken.AsNonterminal.FindTerminals())
            {
                if (token is CommentToken)
                {
                    continue;
                }
                else if (token.Symbol.Index == SScriptConstants.Plus)
                    continue;

                else if (token.Symbol.Index == SScriptConstants.String)
                {
                    sb.Append(StringHelper.ExtractQuoteString(token.Text));
                    continue;
                }
                else if (token.Symbol.Index == SScriptConstants.Variable)
                {
                    // Should know value from SQLVariable...                
                    string val;
                    if (m_source.DataObjectsStore.Variables.TryGetValue(token.Text, out val))
                        sb.Append(val);

                    continue;
                }

                // Unknown combination?
                return;
            }

            // We have string...
            ProcessExecSql(sb.ToString(), m_source);
        }

        internal static void ProcessExecSql(string sql, MetadataSource source)
        {
            // Errors are saved before the null check, so they are recorded even when parsing
            // yields no tree.
            var errors = ParserList.Instance.ParseFull(sql, out var tree);
            foreach (var error in errors)
            {
                source.DataObjectsStore.SaveError($"Parsing errors: {error}");
            }

            if (tree == null)
                return;

            // Each match is passed to the source's ReloadOperator as a nonterminal, so statements
            // inside the dynamic text get loaded too.
            foreach (var token in tree.FindTokens(
                new[] { SScriptConstants.ExecUnknown },
                new[] { SScriptConstants.ExecUnknownsOpts },
                null))
            {
                // Split remaining EXEC sqlString -> ReloadOperation
                source.ReloadOperator(token.AsNonterminal);
            }
        }
    }
}
