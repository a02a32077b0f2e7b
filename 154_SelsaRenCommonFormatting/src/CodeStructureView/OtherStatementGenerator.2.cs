using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    /// <summary>
    /// Builds outline labels for statements that no more specific generator claims; the first
    /// Process method that succeeds sets context.Statement, and CreateStatement is the fallback.
    /// </summary>
    class OtherStatementGenerator : Generator
    {
        private static List<int> s_tokenIndexes;

        /// <summary>
        /// Filled lazily on first read and never refreshed. Two threads reading it at the same
        /// moment may each build the list, but they build the same contents.
        /// </summary>
        public static List<int> TokenIndexes
        {
            get { return s_tokenIndexes ?? (s_tokenIndexes = InitializeTokenIndexes()); }
        }

        protected override void Check(SelsaRen.Common.GrammarParser.Tokens.Token token, GeneratorContext context)
        {
            if (token == null)
                throw new System.ArgumentNullException("token");
            if (context == null)
                throw new System.ArgumentNullException("context");
            
            // A 2271 token that has no 247 or 338 child gets no statement at all, and every later
            // rule is skipped for it.
            if (token.Symbol.Index == 2271 && 
                token.AsNonterminal.FindTokenNonRecursive(247, 338) == null)
                return;
            if (token.Symbol.Index == 2203 && ProcessExecuteStatement(token, context))
                return;
            if (token.Symbol.Index == 2595 && ProcessSetStatement(token, context))
                return;
            if ((token.Symbol.Index == 2330 || 
                token.Symbol.Index == 2713 || 
                token.Symbol.Index == 2131) && ProcessInsertDeleteUpdateStatements(token, context))
                return;
            // These methods are called for every symbol, not only for one index. The order decides
            // which label wins when a token matches more than one rule.
            if (ProcessIfStatements(token, context))
                return;            
            // This returns true whenever a 1650 child exists, even if the rule is not 2460 and no
            // statement is set. That stops the remaining rules from running.
            if (ProcessPrintStatements(token, context))
                return;            
            if (ProcessDeclareStatements(token, context))
                return;            
            if (ProcessSelectStatements(token, context))
                return;   
            if (ProcessRestOfStatements(token, context))
                return;
            
            // Reached only when no rule matched. The label is then the first non-comment terminal,
            // or the whole text when that terminal is "(".
            context.Statement = CreateStatement(token);
        }
        #region Creating Other statements
        /// <summary>
        /// This method is used for getting data from execute statement
        /// </summary>
        /// <param name="token">Token that's being processed</param>
        /// <param name="context">Current context (stream and TreeView)</param>
        /// <returns>Returns true if token is set to TreeView</returns>
        private static bool ProcessExecuteStatement(SelsaRen.Common.GrammarParser.Tokens.Token token, GeneratorContext context)
        {
            Token statementToken = token.AsNonterminal.FindTokenNonRecursive(2205);
            if (statementToken == null)
                return false;

            Token exec = statementToken.AsNonterminal.FindTokenNonRecursive(2206);
            // FindTokenNonRecursive is given two indexes here; the name token can be either
            // symbol.
            Token execName = statementToken.AsNonterminal.FindTokenNonRecursive(2398, 1570);
            if (execName == null)
                return false;

            StatementBuilder statementBuilder = new StatementBuilder(token);

            if (exec != null)
                context.Statement = statementBuilder.BuildOther(exec.AsNonterminal.Text + " " + execName.Text);
            else
                context.Statement = statementBuilder.BuildOther(execName.Text);

            return true;
        }
        
        /// <summary>
        /// Always returns true, so every 2595 token is labelled by this method alone.
        /// </summary>
        private static bool ProcessSetStatement(SelsaRen.Common.GrammarParser.Tokens.Token token, GeneratorContext context)
        {
            StatementBuilder statementBuilder = new StatementBuilder(token);
            StringBuilder nameBuilder = new StringBuilder();

            for (int i = 0; i < token.AsNonterminal.Tokens.Length; i++)
            {
                // Comments are left out so they do not appear in the label. Each kept token adds a
                // trailing space.
                if (!token.AsNonterminal.Tokens[i].IsComment)
                    nameBuilder.Append(token.AsNonterminal.Tokens[i].Text + " ");
            }

            string name = nameBuilder.ToString();
            //remove last space
            name = name.Remove(name.Length - 1);
            context.Statement = statementBuilder.BuildOther(name);

            return true;
        }

        /// <summary>
        /// Builds OtherStatement with name build from all tokens that makes statement
        /// </summary>
        /// <param name="token">Token that's being processed</param>
        /// <param name="context">Current context (stream and TreeView)</param>
        /// <returns>Returns true if token is set to TreeView</returns>
        private static bool ProcessRestOfStatements(Token token, GeneratorContext context)
        {
            // Finds the first child that matches any of these indexes; the label is the text
            // before it plus the matched token.
            Token target = token.AsNonterminal.FindTokenNonRecursive(
                2398, 
                2399, 
                2402, 
                2400,
                2562,
                2047,
                2403);

            if (target == null)
                return false;

            var statementBuilder = new StatementBuilder(token);

            // Rule 1779 is labelled as a database backup statement instead of an other statement.
            if (token.AsNonterminal.Rule.Nonterminal.Index == 1779)
            {
                context.Statement = statementBuilder.BuildBackup(StatementType.Database, ReturnTextBeforeToken(token, target).ToString());
            }
            else
                context.Statement = statementBuilder.BuildOther(ReturnTextBeforeToken(token, target).ToString());

            return true;
        }       
        /// <summary>
        /// Builds OtherStatement with name build from all tokens that makes statement
        /// </summary>
        /// <param name="token">Token that's being processed</param>
        /// <param name="context">Current context (stream and TreeView)</param>
        /// <returns>Returns true if token is set to TreeView</returns>
        private static bool ProcessInsertDeleteUpdateStatements(Token token, GeneratorContext context)
        {
            // The label is the tokens before the 2328 child followed by that child, for example
            // "INSERT INTO" followed by the target.
            Token sourceToken = token.AsNonterminal.FindTokenNonRecursive(2328);
            
            if (sourceToken == null)
                return false;

            StatementBuilder statementBuilder = new StatementBuilder(token);
            context.Statement = statementBuilder.BuildOther(ReturnTextBeforeToken(token, sourceToken).ToString());
            return true;
        }

        /// <summary>
        /// Builds OtherStatement with name build from all tokens that makes statement
        /// </summary>
        /// <param name="token">Token that's being processed</param>
        /// <param name="context">Current context (stream and TreeView)</param>
        /// <returns>Returns true if token is set to TreeView</returns>
        private static bool ProcessIfStatements(Token token, GeneratorContext context)
        {
            Token sourceToken = token.AsNonterminal.FindTokenNonRecursive(1655);
            
            if (sourceToken == null)
                return false;

            StatementBuilder statementBuilder = new StatementBuilder(token);
            context.Statement = statementBuilder.BuildOther(ReturnTextBeforeToken(token, sourceToken).ToString());
            return true;
        }

        /// <summary>
        /// Builds OtherStatement with name build from all tokens that makes statement
        /// </summary>
        /// <param name="token">Token that's being processed</param>
        /// <param name="context">Current context (stream and TreeView)</param>
        /// <returns>Returns true if the searched token is found</returns>
        private static bool ProcessPrintStatements(Token token, GeneratorContext context)
        {
            Token sourceToken = token.AsNonterminal.FindTokenNonRecursive(1650);
            if (sourceToken == null)
                return false;

            StatementBuilder statementBuilder = new StatementBuilder(token);

            if (token.AsNonterminal.Rule.Nonterminal.Index == 2460)
                context.Statement = statementBuilder.BuildOther(ReturnTextBeforeToken(token, sourceToken).ToString());

            return true;
        }

        /// <summary>
        /// Builds DeclareStatement with name build from all tokens that makes statement
        /// </summary>
        /// <param name="token">Token that's being processed</param>
        /// <param name="context">Current context (stream and TreeView)</param>
        /// <returns>Returns true if valid token is passed, false otherwise</returns>
        private static bool ProcessDeclareStatements(Token token, GeneratorContext context)
        {
            Token sourceToken = token.AsNonterminal.FindTokenNonRecursive(2126);
            if (sourceToken == null)
                return false;

            StatementBuilder statementBuilder = new StatementBuilder(token);
            context.Statement = statementBuilder.BuildOther(ReturnTextBeforeToken(token, sourceToken).ToString());
            return true;
        }

        private static bool ProcessSelectStatements(Token token, GeneratorContext context)
        {
            // FindToken may search deeper than FindTokenNonRecursive. The 2253 token is the select
            // list used as the label's anchor.
            var targetToken = token.AsNonterminal.FindToken(2253);            
            var fromToken = token.AsNonterminal.FindToken(1341);
            // When any of these optional clauses is present and not empty, an ellipsis is added at
            // the end of the label.
            var list = token.AsNonterminal.FindTokensNonRecursive(             
                2431, 
                1893, 
                2242, 
                2429);
            // A missing or empty select list is handled only when an EXISTS form is present;
            // otherwise the token is left to the later rules.
            if (targetToken == null || targetToken.AsNonterminal.Empty)
            {
                var exists = token.AsNonterminal.FindToken(2569);
                //Catch exists operator e.g. "IF EXISTS (SELECT * FROM ...)"
                if (exists != null)
                {
                    StatementBuilder statementBuilder = new StatementBuilder(token);
                    // fromToken is passed as wholeToken and is dereferenced there. A null
                    // fromToken gives an empty label.
                    context.Statement = statementBuilder.BuildOther(ReturnTextBeforeTokenForSelectStatement(fromToken, exists, list).ToString());
                    return true;
                }
                    
                return false;
            }
           
            var statementBuild = new StatementBuilder(token);
            context.Statement = statementBuild.BuildOther(ReturnTextBeforeTokenForSelectStatement(fromToken, targetToken, list).ToString());
            return true;
        }
        #endregion

        private static Statement CreateStatement(SelsaRen.Common.GrammarParser.Tokens.Token token)
        {
            StatementBuilder statementBuilder = new StatementBuilder(token);

            string statementName;

            // A leading "(" would give a one-character label, so the full text is used instead.
            if (string.Equals(token.AsNonterminal.LeftmostTerminalNonComment.AsTerminal.Text, "("))
                statementName = token.AsNonterminal.Text;
            else
                statementName = token.AsNonterminal.LeftmostTerminalNonComment.AsTerminal.Text;

            return statementBuilder.BuildOther(statementName);
        }

        /// <summary>
        /// Collects every grammar symbol whose name ends in "_statement", except those in this list
        /// and those handled by the Drop and CreateAlter generators.
        /// </summary>
        private static List<int> InitializeTokenIndexes()
        {
            List<int> indexes = new List<int> {
                2278, 
                1647, 
                2155,
                2139,
                2146,
                2145, 
                2140,
                2154,
                2152};

            indexes.AddRange(DropStatementGenerator.TokenIndexes);
            indexes.AddRange(CreateAlterStatementGenerator.TokenIndexes);
            // Sorting is required because BinarySearch below only gives correct results on a
            // sorted list.
            indexes.Sort();

            List<int> returnList = new List<int>();
            SymbolTable symbolTable = Helpers.GrammarLoader.Grammar.GetSymbolTable();

            foreach (Symbol symbol in symbolTable)
            {
                if (!symbol.Name.EndsWith("_statement", System.StringComparison.Ordinal) ||
                    (indexes.BinarySearch(symbol.Index) >= 0))
                    continue;

                returnList.Add(symbol.Index);
            }

            return returnList;
        }

        /// <summary>
        /// This methos is used for search given token until given target token has reached
        ///  and it constructs other statement name by joining the tokens
        /// in large token into one string.
        /// </summary>
        /// <param name="wholeToken"></param>
        /// <param name="targetToken"></param>
        /// <returns></returns>
        private static StringBuilder ReturnTextBeforeToken(Token wholeToken, Token targetToken)
        {
            StringBuilder stringToken = new StringBuilder();

            for (int i = 0; i < wholeToken.AsNonterminal.Tokens.Length; i++)
            {
                // Comparison is by reference, so only this exact token instance ends the scan. If
                // it is never found, every child is appended.
                if (wholeToken.AsNonterminal.Tokens[i] == targetToken)
                    break;

                bool emptyOptional = false;

                //Empty optional token empty token created in parser with non terminal. We have to skip it.
                if (wholeToken.AsNonterminal.Tokens[i].AsNonterminal != null)
                {
                    // Optional parts the parser did not match are still present as empty
                    // nonterminals. Skipping them prevents double spaces in the label.
                    emptyOptional = wholeToken.AsNonterminal.Tokens[i].AsNonterminal.Empty;
                }

                if (!wholeToken.AsNonterminal.Tokens[i].IsComment && !emptyOptional)
                    stringToken.Append(wholeToken.AsNonterminal.Tokens[i].Text + " ");
            }

            // The trailing space is removed here. The target text is then appended directly, with
            // no separator.
            if (stringToken.ToString().EndsWith(" "))
                stringToken.Remove(stringToken.ToString().Length - 1, 1);

            return stringToken.Append(targetToken.TextWithGarbageNonComment);
        }

        /// <summary>
        /// Builds the other statement's name for the SELECT statement.
        /// </summary>
        /// <param name="wholeToken">The whole token.</param>
        /// <param name="targetToken">The target token.</param>
        /// <param name="optionalTokens">The optional tokens.</param>
        /// <returns></returns>
        private static StringBuilder ReturnTextBeforeTokenForSelectStatement(Token wholeToken, Token targetToken, ICollection optionalTokens)
        {
            StringBuilder stringToken = new StringBuilder();
            //since it can be a multiple SELECT lists in a subquery, find the last one
            Token expression = targetToken.AsNonterminal.FindToken(2674);
            while (expression != null)
            {
                Token tempToken = expression.AsNonterminal.FindToken(2674);
                
                if (tempToken == null)
                    break;

                expression = tempToken;
            }

            List<Token> tokens = new List<Token>();

            foreach (Token t in optionalTokens)
            {
                if (t.AsNonterminal != null && !t.AsNonterminal.Empty)
                    tokens.Add(t);
            }

            //if the select list is appearing after the FROM clause, or there is no FROM clause
            if (expression == null || wholeToken == null)
                return stringToken;

            //if it's not a nested query return the '... LIST FROM <table_name> ...', 
            //or if it is a nested query return'... LIST FROM <table_name> '
            if (tokens.Count == 0)
                stringToken.Append(wholeToken.Text + "... FROM" + expression.TextWithGarbageNonComment);
            else
                stringToken.Append(wholeToken.Text + "... FROM" + expression.TextWithGarbageNonComment + "...");

            return stringToken;
        }
    }
}
