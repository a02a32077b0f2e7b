/*
 * Checks that the table a columnstore index is built on exists. When an ON clause is present, it
 * also checks that the clause's target exists as a partition function, a partition scheme or a
 * filegroup. The table name is the first ObjectName symbol in the statement tree and is always
 * checked. The storage target is the first ObjectNamePart inside the OnTokens subtree. Both checks
 * reach the highlighter as ObjectNotExistCheck objects.
 */
using System;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SqlLanguage = SelsaRen.Common.Formatting.Sql.SqlLanguage;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.ObjectExistence.CreateStatements
{
    /// <summary>
    /// Metadata checker for create columnstore index
    /// </summary>
    internal class CreateColumnStoreIndexObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // Either null argument throws ArgumentNullException.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // The first ObjectName found in the statement is taken as the table; it is used
            // without a null test, so the table check always runs and needs that symbol to be
            // present.
            Token objectName = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.ObjectName);
            ObjectName obj = ObjectName.GetObjectName(objectName);
            context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                        SqlTypesHelper.ToString(SqlTypes.Table),
                                                                                        obj.ToString(), objectName),
                                                 context.Highlighter.ChangesTracker.BaseLocation,
                                                 obj,
                                                 SqlTypes.Table));
            // The ON clause is optional; when no OnTokens symbol exists, only the table check is
            // registered.
            Token onTokens = ParsedTreeHelper.FindToken(token.AsNonterminal, SqlLanguage.OnTokens);
            if (onTokens != null)
            {
                // Searching inside onTokens rather than the whole statement means the name found
                // belongs to the ON clause and is not picked up from elsewhere in the statement.
                Token fileGroup = ParsedTreeHelper.FindToken(onTokens.AsNonterminal, SqlLanguage.ObjectNamePart);
                ObjectName fileGroupObjectName = ObjectName.GetObjectName(fileGroup);
                // Unlike the other checks, the message text is first formatted with String.Format
                // using the target name. The same three-way combination of PartitionFunction,
                // PartitionScheme and Filegroup is passed to both the type string and the lookup.
                context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(
                    String.Format(Resource.ERRORPARTITIONSCHEMEORFUNCTION,
                                  fileGroupObjectName),
                    SqlTypesHelper.ToString(SqlTypes.PartitionFunction | SqlTypes.PartitionScheme | SqlTypes.Filegroup), fileGroupObjectName.ToString(),
                    fileGroup),
                                                     context.Highlighter.ChangesTracker.BaseLocation,
                                                     fileGroupObjectName,
                                                     SqlTypes.PartitionFunction | SqlTypes.PartitionScheme | SqlTypes.Filegroup));
            }
        }
    }
}
