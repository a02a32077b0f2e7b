/*
 * Registers one existence check for the assembly named in the statement token it is given. It
 * finds grammar symbol 1019 in the statement tree and reads the next non-comment token as the
 * assembly name. It then hands the highlighter an ObjectNotExistCheck carrying a ready-built
 * error, the change tracker's base location, the parsed name and SqlTypes.Assembly.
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
    /// Metadata checker for create aggregate
    /// </summary>
    internal class CreateAggregateObjectExistenceChecker : Checker
    {
        /// <summary>
        /// Check method
        /// </summary>
        /// <param name="token">Token for check</param>
        /// <param name="context">Helper information</param>
        protected override void Check(Token token, CheckerContext context)
        {
            // Both arguments are required; a null token or context fails fast with
            // ArgumentNullException naming the parameter, before any tree search.
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // The result is used without a null test, so symbol 1019 must be present in the
            // statement tree for the following steps to run.
            Token assembly = ParsedTreeHelper.FindToken(token.AsNonterminal, 1019);

            // The name is the first non-comment token after the anchor symbol, so a comment
            // written between the keyword and the name does not shift it.
            Token assemblyName = assembly.NextNonComment();
            ObjectName objectName = ObjectName.GetObjectName(assemblyName);
            // The SyntaxError is built here from the object-not-exists resource text, the type's
            // display string, the name string and the name token that positions the error; the
            // check receives the same name and type for its lookup.
            context.Highlighter.AddMetadataCheck(new ObjectNotExistCheck(new SyntaxError(Resource.ERROR_OBJECT_DOESNT_EXIST,
                                                                                        SqlTypesHelper.ToString(SqlTypes.Assembly),
                                                                                        objectName.ToString(),
                                                                                        assemblyName),
                                                 context.Highlighter.ChangesTracker.BaseLocation,
                                                 objectName,
                                                 SqlTypes.Assembly));
        }
    }
}
