/*
 * Maps a DROP statement's list token or name token to the kind of SQL object being dropped. A
 * static constructor fills two tables, one for DropList tokens and one for DropName tokens. Each
 * table pairs an exact sequence of child symbol indices with a SqlTypes value. GetSqlTypes picks
 * the table by the token's own symbol and returns the value of the first entry whose sequence
 * HasChilds finds equal to the token's children; anything else yields SqlTypes.None. The tables
 * are filled once and only read afterwards.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SqlLanguage = SelsaRen.Common.Formatting.Sql.SqlLanguage;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.DropStatements
{
    /// <summary>
    /// Is drop object exist in any checker
    /// </summary>
    internal static class DropObjectExistenceChecker
    {
        #region Fields

        /// <summary>
        /// The keys are int arrays, which compare by reference, so this dictionary is never used
        /// for a keyed lookup; it only serves as a collection of pairs that GetSqlTypes enumerates.
        /// </summary>
        static readonly Dictionary<int[], SqlTypes> s_dropListTokensToTypeMapping = new Dictionary<int[], SqlTypes>();
        /// <summary>
        /// Holds the entries for DropName tokens; they are kept apart so they are tried only when
        /// the token's symbol is DropName.
        /// </summary>
        static readonly Dictionary<int[], SqlTypes> s_dropNameTokensToTypeMapping = new Dictionary<int[], SqlTypes>();

        #endregion

        #region Constructor

        /// <summary>
        /// Runs once, before the class is first used. A token matches an entry only when its whole
        /// child sequence equals the key; for example, {Role} and {Application, Role} cannot both
        /// match one token because their lengths differ.
        /// </summary>
        static DropObjectExistenceChecker()
        {
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Function }, SqlTypes.Function);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.View }, SqlTypes.View);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Table }, SqlTypes.Table);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Procedure }, SqlTypes.Procedure);
            // Both Procedure and Proc keywords resolve to SqlTypes.Procedure.
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Proc }, SqlTypes.Procedure);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Role }, SqlTypes.Role);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Default }, SqlTypes.Default);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Rule }, SqlTypes.Rule);
            // For a token whose children are Application, Role, HasChilds rejects the single Role
            // entry on length, so only this two-symbol entry matches.
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Application, SqlLanguage.Role }, SqlTypes.AppRole);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Type }, SqlTypes.DataType);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.User }, SqlTypes.User);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Schema }, SqlTypes.Schema);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Synonym }, SqlTypes.Synonym);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Credential }, SqlTypes.Credential);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Service }, SqlTypes.Service);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Route }, SqlTypes.Route);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Queue }, SqlTypes.Queue);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Message, SqlLanguage.Type }, SqlTypes.MessageType);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Contract }, SqlTypes.Contract);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Certificate }, SqlTypes.Certificate);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Endpoint }, SqlTypes.Endpoint);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Xml, SqlLanguage.Schema, SqlLanguage.Collection }, SqlTypes.XmlSchemaCollection);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Fulltext, SqlLanguage.Catalog }, SqlTypes.FulltextCatalog);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Partition, SqlLanguage.Function }, SqlTypes.PartitionFunction);
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Partition, SqlLanguage.Scheme }, SqlTypes.PartitionScheme);
            // This three-symbol sequence resolves to Table rather than to an index type.
            s_dropListTokensToTypeMapping.Add(new int[] { SqlLanguage.Fulltext, SqlLanguage.Index, SqlLanguage.On }, SqlTypes.Table);

            s_dropNameTokensToTypeMapping.Add(new int[] { SqlLanguage.Fulltext, SqlLanguage.Stoplist }, SqlTypes.FulltextStoplist);
            s_dropNameTokensToTypeMapping.Add(new int[] { SqlLanguage.Search, SqlLanguage.Property, SqlLanguage.List }, SqlTypes.SearchPropertyList);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns the SQL objects types from the drop token
        /// </summary>
        /// <param name="token">Drop list token</param>
        /// <returns>SqlTypes from the drop token</returns>
        internal static SqlTypes GetSqlTypes(Token token)
        {
            // Only the DropList and DropName symbols are mapped; any other symbol falls through to
            // SqlTypes.None.
            switch (token.Symbol.Index)
            {
                // DropListToken
                case SqlLanguage.DropList:
                    // Example: a DropList whose children are Partition, Scheme fails every
                    // one-symbol key on length, then fails Partition, Function at the second
                    // position, and finally matches Partition, Scheme, returning PartitionScheme.
                    foreach (KeyValuePair<int[], SqlTypes> mapping in s_dropListTokensToTypeMapping)
                    {
                        if (HasChilds(token.AsNonterminal, mapping.Key))
                        {
                            return mapping.Value;
                        }
                    }

                    // Reached when no DropList entry matched, so the method returns None.
                    break;
                // DropNameToken
                case SqlLanguage.DropName:
                    foreach (KeyValuePair<int[], SqlTypes> mapping in s_dropNameTokensToTypeMapping)
                    {
                        if (HasChilds(token.AsNonterminal, mapping.Key))
                        {
                            return mapping.Value;
                        }
                    }

                    // Likewise, when no DropName entry matched, the result is None.
                    break;
            }

            return SqlTypes.None;
        }

        /// <summary>
        /// Has childs with ids
        /// </summary>
        /// <param name="root">Root token</param>
        /// <param name="tokenIds">Ids array</param>
        private static bool HasChilds(NonterminalToken root, int[] tokenIds)
        {
            // A length mismatch rejects at once, so a token with more children than the key, such
            // as a keyword followed by further tokens, never matches.
            if (root.Tokens.Length != tokenIds.Length)
            {
                return false;
            }

            // Children are compared position by position against the key, and the first difference
            // fails the match.
            for (int i = 0; i < tokenIds.Length; i++)
            {
                if (root.Tokens[i].Symbol.Index != tokenIds[i])
                {
                    return false;
                }
            }

            // Every child matched its key symbol in order, so the sequences are equal.
            return true;
        }

        #endregion
    }
}
