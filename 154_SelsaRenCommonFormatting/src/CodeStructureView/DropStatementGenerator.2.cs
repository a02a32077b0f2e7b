/*
 * Turns a DROP statement token into a Statement entry for the code structure view. Check wraps the
 * token in a StatementBuilder and tries the trigger form first, then the general form. The general
 * form takes the object kind from a keyword token found under a name token, and
 * ProcessObjectNameList builds the comma-separated names. When neither form matches, the entry
 * becomes an Other statement labeled with the text of the leftmost non-comment terminal.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SelsaRen.Common.Formatting.CodeStructureView
{
    /// <summary>
    /// Class for generating statements for Drop statement 
    /// </summary>
    internal class DropStatementGenerator: Generator
    {
        /// <summary>
        /// The only token index this generator handles.
        /// </summary>
        private static readonly List<int> s_tokenIndexes = new List<int> { 2153 };

        /// <summary>
        /// Token indexes handled by this generator.
        /// </summary>
        public static List<int> TokenIndexes
        {
            get
            {
                return s_tokenIndexes;
            }
        }

        /// <summary>
        /// See <see cref="BaseChecker&lt;TContext&gt;.Check"/>.
        /// </summary>
        protected override void Check(Token token, GeneratorContext context)
        {
            if(token == null)
            {
                throw new ArgumentNullException("token");
            }
            if(context == null)
            {
                throw new ArgumentNullException("context");
            }

            var builder = new StatementBuilder(token);
            // A false result leaves context.Statement unset here, so the fallback entry is
            // assigned instead.
            if (!ProcessDropStatement(token, builder, context))
            {
                context.Statement = builder.BuildOther(token.AsNonterminal.LeftmostTerminalNonComment.Text);
            }
        }


        /// <summary>
        /// Joins names with ", " and then cuts off the last separator; for example, names a and b
        /// give "a, b, ", which is trimmed to "a, b".
        /// </summary>
        private static string ProcessObjectNameList(Token token)
        {
            var displayName = new StringBuilder();

            var names = token.AsNonterminal.FindTokens(new[] { 2398 }, new[] { 2402 });
            // When one of these children sits directly under the token, only the first matching
            // name is shown, even if more are found further down.
            if(token.AsNonterminal.FindTokenNonRecursive(new [] { 2139, 2140, 2148, 2154 }) != null)
            {
                var name = token.AsNonterminal.FindToken(new[] { 2402, 2399 });

                displayName.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}", name.Text, ", ");

                return displayName.ToString(0, displayName.Length - ", ".Length);
            }

            names.ForEach(name => displayName.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}", name.Text, ", "));

            return displayName.ToString(0, displayName.Length - ", ".Length);
        }

        private static bool ProcessDropTriggerStatement(Token token, StatementBuilder statementBuilder, GeneratorContext context)
        {
            // The trigger form is recognized by a direct child, and the names come from that child
            // rather than from the whole statement.
            var dmlToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2155 });
            if(dmlToken == null)
            {
                return false;
            }

            context.Statement = statementBuilder.BuildCreateAlterDrop(StatementType.Trigger, StatementBuilder.ActionType.Drop, ProcessObjectNameList(dmlToken));
            return true;
        }

        private static bool ProcessDropStatement(Token token, StatementBuilder statementBuilder, GeneratorContext context)
        {
            // The trigger form is tried first, and when it matches the general form is skipped.
            if(ProcessDropTriggerStatement(token, statementBuilder, context))
            {
                return true;
            }

            // A missing name token or an unrecognized kind returns false, so Check falls back to
            // an Other entry.
            var nameToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 2147, 2139, 2140, 2148, 2154 });
            if(nameToken == null)
            {
                return false;
            }

            var statementType = GetDropStatementType(nameToken);

            if (statementType == StatementType.Other)
            {
                return false;
            }

            // Names are collected from the whole statement token, not only from nameToken.
            context.Statement = statementBuilder.BuildCreateAlterDrop(statementType, StatementBuilder.ActionType.Drop, ProcessObjectNameList(token));

            return true;
        }

        /// <summary>
        /// Maps the first direct child of token that matches one of the listed indexes to a
        /// StatementType, and returns Other when none matches. Two indexes both map to Procedure.
        /// </summary>
        private static StatementType GetDropStatementType(Token token)
        {
            var createDropToken = token.AsNonterminal.FindTokenNonRecursive(new[] { 434, 1173, 1175, 782, 1576, 1470, 1465, 1318, 1552, 934,
                270, 340, 150, 158, 160, 415, 678, 781, 987, 1134, 1244, 1291, 1296, 1332, 1347, 1361, 1463, 1610 });
            if(createDropToken == null)
            {
                return StatementType.Other;
            }

            switch(createDropToken.Symbol.Index)
            {
                case 150:
                    return StatementType.ApplicationRole;
                case 158:
                    return StatementType.Assemblies;
                case 160:
                    return StatementType.AsymmetricKey;
                case 270:
                    return StatementType.Certificate;
                case 340:
                    return StatementType.Contract;
                case 415:
                    return StatementType.Credential;
                case 434:
                    return StatementType.Database;
                case 678:
                    return StatementType.Endpoint;
                case 782:
                    return StatementType.Function;
                case 781:
                    // This index covers two kinds, so the name token's text picks between them
                    // with an exact, case-sensitive comparison; any other text gives Other.
                    if(token.Text.Equals("FULLTEXTCATALOG"))
                    {
                        return StatementType.FullTextCatalog;
                    }
                    else if(token.Text.Equals("FULLTEXTSTOPLIST"))
                    {
                        return StatementType.FullTextStopList;
                    }
                    return StatementType.Other;
                case 987:
                    return StatementType.MessageType;
                case 934:
                    return StatementType.Login;
                case 1134:
                    // Same split by exact text as above, here between the two partition kinds.
                    if(token.Text.Equals("PARTITIONFUNCTION"))
                    {
                        return StatementType.PartitionFunction;
                    }

                    if(token.Text.Equals("PARTITIONSCHEME"))
                    {
                        return StatementType.PartitionSchema;
                    }

                    return StatementType.Other;
                case 1173:
                case 1175:
                    return StatementType.Procedure;
                case 1470:
                    return StatementType.Table;
                case 1465:
                    return StatementType.Synonym;
                case 1318:
                    return StatementType.Schema;
                case 1244:
                    return StatementType.RemoteServiceBindings;
                case 1291:
                    return StatementType.Role;
                case 1296:
                    return StatementType.Route;
                case 1332:
                    return StatementType.SearchPropertyList;
                case 1347:
                    return StatementType.Sequance;
                case 1361:
                    return StatementType.Service;
                case 1463:
                    return StatementType.SymmetricKey;
                case 1610:
                    return StatementType.XmlSchemaCollection;
                case 1552:
                    return StatementType.User;
                case 1576:
                    return StatementType.View;
                default:
                    return StatementType.Other;
            }
        }
    }
}
